/*
 * Gives a filter a position for one user, joining AppUser and Filter by their ids.
 */
namespace LanriNor.Mobile.Shared.Domain.Entities.Data;

public class FiltersOrder : Entity
{
    public int AppUserId { get; set; }

    public int FilterId { get; set; }

    public int Pos { get; set; }

    public virtual AppUser? AppUser { get; set; }

    public virtual Filter? Filter { get; set; }
}
