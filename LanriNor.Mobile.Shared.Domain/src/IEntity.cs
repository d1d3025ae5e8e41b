/*
 * Contracts for entities keyed by an int Id, optionally with creation and update stamps.
 */
namespace LanriNor.Mobile.Shared.Domain;

public interface IEntity
{
    int Id { get; set; }
}

public interface IAuditEntity : IEntity
{
    string? CreatedBy { get; set; }
    DateTime CreatedTime { get; set; }
    string? UpdatedBy { get; set; }
    DateTime UpdatedTime { get; set; }
}
