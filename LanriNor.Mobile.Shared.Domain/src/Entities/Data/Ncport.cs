/*
 * Describes one port record tied to a Workstation, an Ncmachine and an NcobjectType through
 * WorkstationId, NcmachineNr and NcobjectTypeNr, plus caption, command-line and flag settings.
 */
#nullable enable
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Ncport : Entity
{
    public int Nr { get; set; }

    public int WorkstationId { get; set; }

    public int NcmachineNr { get; set; }

    public int NcobjectTypeNr { get; set; }

    public string? Caption { get; set; }

    public string? Descript { get; set; }

    /// <summary>
    /// Raw bytes whose layout is neither read nor checked in this class; null is allowed.
    /// </summary>
    public byte[]? CommSettings { get; set; }

    public short CommHandling { get; set; }

    public bool UseCmdLineIn { get; set; }

    public bool UseCmdLineOut { get; set; }

    public string? CommandExeIn { get; set; }

    public string? CommandParamsIn { get; set; }

    public string? CommandExeOut { get; set; }

    public string? CommandParamsOut { get; set; }

    public DateTime? DummyTs { get; set; }

    /// <summary>
    /// These reference navigations are declared non-null but start as null through null! until they
    /// are set or loaded.
    /// </summary>
    public virtual Ncmachine NcmachineNrNavigation { get; set; } = null!;

    public virtual NcobjectType NcobjectTypeNrNavigation { get; set; } = null!;

    public virtual Workstation Workstation { get; set; } = null!;
}
