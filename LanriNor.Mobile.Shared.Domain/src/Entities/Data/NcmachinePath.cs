/*
 * Gives a file path, a path group and a template name for one NcobjectType on one Ncmachine, with
 * its own Nr besides that pair.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcmachinePath : Entity
{
    public int Nr { get; set; }

    public int NcmachineNr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public string FilePath { get; set; }

    public string FilePathGroup { get; set; }

    public string TemplateName { get; set; }

    public virtual Ncmachine NcmachineNrNavigation { get; set; }

    public virtual NcobjectType NcobjectTypeNrNavigation { get; set; }
}
