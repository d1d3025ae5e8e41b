/*
 * Pairs a Cam with a tool through two nullable ids, so either side may be absent, and adds
 * Transferred and UserModel flags.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class Camtool : Entity
{
    public int Id { get; set; }

    public int? CamId { get; set; }

    public int? ToolNr { get; set; }

    public bool Transferred { get; set; }

    public bool UserModel { get; set; }

    public string? UserModelName { get; set; }

    public virtual Cam? Cam { get; set; }

    public virtual Tool? ToolNrNavigation { get; set; }
}
