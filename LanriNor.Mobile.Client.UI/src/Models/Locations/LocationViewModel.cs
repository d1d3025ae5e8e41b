/*
 * View models for a location tree and for a single storage place with its display name.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Locations;

public class LocationViewModel
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
    public List<LocationViewModel> Children { get; set; } = [];
}

public class LocationPlaceDetailsViewModel
{
    public int Id { get; set; }
    public string Name { get; set; } = string.Empty;
}

public static class LocationExtensions
{
    /// <summary>
    /// The parent location's name is put in front when Location is loaded: location "Hall A" and
    /// place "Shelf 3" give "Hall A / Shelf 3", and with no Location just "Shelf 3".
    /// </summary>
    public static LocationPlaceDetailsViewModel ToDetailsViewModel(this LocationPlace place) => new()
    {
        Id = place.Id,
        Name = place.Location is null ? place.Name : $"{place.Location.Name} / {place.Name}"
    };
}
