/*
 * Audited record pairing a user id and label with stored data and its content type.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Web;
public class UserData : AuditEntityBase
{
    public string? Label { get; set; }
    public string? UserId { get; set; }
    public string? Data { get; set; }
    public string? ContentType { get; set; }
}
