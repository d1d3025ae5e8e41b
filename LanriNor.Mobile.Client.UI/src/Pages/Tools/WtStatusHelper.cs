using LanriNor.Mobile.Client.Domain.Localization;

namespace LanriNor.Mobile.Client.UI.Pages.Tools;

/// <summary>
/// Helper pour les status WinTrans - status = ASCII chars
/// </summary>
internal static class WtStatusHelper
{
    /// <summary>
    /// Gets the text label for a status code
    /// </summary>
    public static string GetStatusLabel(string statusCode)
    {
        // Matching is exact and ordinal, so " 1", "01" or any code outside "1" to "4" (including
        // null and empty) falls to the default and is labeled editable.
        return statusCode switch
        {
            "1" => Translations.Status_Editable_Text,
            "2" => Translations.Status_Released_Text,
            "3" => Translations.Status_Locked_Text,
            "4" => Translations.Status_Archived_Text,
            _ => Translations.Status_Editable_Text
        };
    }
    /// <summary>
    /// Gets the letter symbol for a status code
    /// </summary>
    public static string GetStatusLetter(string statusCode)
    {
        // The default letter "E" keeps unknown codes consistent with GetStatusLabel and
        // GetStatusBadgeStyle, which also treat them as editable.
        return statusCode switch
        {
            "1" => "E", // Editable
            "2" => "R", // Released
            "3" => "L", // Locked
            "4" => "A", // Archived
            _ => "E"
        };
    }
    /// <summary>
    /// Gets the inline CSS style for the status badge
    /// </summary>
    public static string GetStatusBadgeStyle(string statusCode)
    {
        var color = statusCode switch
        {
            "1" => "#1890ff", // Editable - Blue
            "2" => "#52c41a", // Released - Green
            "3" => "#f5222d", // Locked - Red
            "4" => "#d9d9d9", // Archived - Gray
            _ => "#1890ff"
        };

        // Fixed 24px square sized for the single letter from GetStatusLetter; white text is used
        // on every color, including the light gray archived background.
        return $@"display:inline-flex;align-items:center;justify-content:center;width:24px;height:24px;border-radius:4px;background-color:{color};color:white;font-weight:600;font-size:0.75rem;";
    }
}
