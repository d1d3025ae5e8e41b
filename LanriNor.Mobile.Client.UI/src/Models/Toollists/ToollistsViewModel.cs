/*
 * Holds one tool list row: its number, Ident, description, Ncp, and an optional status and info
 * link.
 */
namespace LanriNor.Mobile.Client.UI.Models.Toollists;

    public class ToollistsViewModel
    {
        public int Nr { get; set; }
        public string Ident { get; set; } = string.Empty;
        public string Descript { get; set; } = string.Empty;
        public string Ncp { get; set; } = string.Empty;
        public string? Status { get; set; }
        public string? InfoLink { get; set; }
    }
