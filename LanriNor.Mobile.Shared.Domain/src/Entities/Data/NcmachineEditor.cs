/*
 * Stores editor settings as bytes for one pair of Ncmachine and NcobjectType, identified by those
 * two numbers.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class NcmachineEditor : Entity
{
    public int NcmachineNr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public byte[] EditorSettings { get; set; }

    public virtual Ncmachine NcmachineNrNavigation { get; set; }

    public virtual NcobjectType NcobjectTypeNrNavigation { get; set; }
}
