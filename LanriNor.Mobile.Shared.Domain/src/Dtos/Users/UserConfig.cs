/*
 * Three on/off user preferences, each false on a new instance.
 */
namespace LanriNor.Mobile.Shared.Domain.Dtos.Users;

public class UserConfig
{
    public bool OnlyCurrentSite { get; set; }

    public bool IncludeCatalogData { get; set; }

    public bool ShowStandardReport { get; set; }
}
