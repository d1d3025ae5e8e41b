/*
 * Adds creator and updater names and UTC timestamps to the integer-keyed base; each timestamp
 * defaults to the moment of construction.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web;

public abstract class AuditEntityBase : EntityBase, IAuditEntity
{
    public string? CreatedBy { get; set; }
    public DateTime CreatedTime { get; set; } = DateTime.UtcNow;

    public string? UpdatedBy { get; set; }
    public DateTime UpdatedTime { get; set; } = DateTime.UtcNow;
    protected AuditEntityBase()
    {
    }
}
