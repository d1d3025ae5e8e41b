/*
 * Holds one add-on row tied to a Job and a Part through JobId and ApartId, and optionally to a
 * JobDuplo through the nullable JobDuploId.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class JobAddOn : Entity
{
    public int Nr { get; set; }

    public int JobId { get; set; }

    public int ApartId { get; set; }

    public int? JobDuploId { get; set; }

    public short Pos { get; set; }

    public short Nbr { get; set; }

    public string Rem { get; set; }

    public string How { get; set; }

    public virtual Part Apart { get; set; }

    public virtual Job Job { get; set; }

    public virtual JobDuplo JobDuplo { get; set; }
}
