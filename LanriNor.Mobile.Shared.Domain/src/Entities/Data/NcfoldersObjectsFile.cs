/*
 * Link row with its own Nr that pairs one Ncfolder with one NcobjectsFile by their numbers.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcfoldersObjectsFile : Entity
{
    public int Nr { get; set; }

    public int NcfolderNr { get; set; }

    public int NcobjectsFilesNr { get; set; }

    public virtual Ncfolder NcfolderNrNavigation { get; set; }

    public virtual NcobjectsFile NcobjectsFilesNrNavigation { get; set; }
}
