/*
 * Maps a ToolLists entity to a ToollistsViewModel, sets Status to the ChangeToState of the last
 * RctoolLists record, and falls back to "1" when there is none.
 */
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Models.Toollists;

public static class ToollistsExtensions {
    public static ToollistsViewModel ToViewModel(this ToolLists toollist) => new() {
        Nr = toollist.Nr, Ident = toollist.Ident, Descript = toollist.Descript, Ncp = toollist.Ncp,
        Status = toollist.RctoolLists.Count > 0
            ? toollist.RctoolLists.Last()
                .ChangeToState.ToString()
            : "1", InfoLink = toollist.InfoLink
    };
}
