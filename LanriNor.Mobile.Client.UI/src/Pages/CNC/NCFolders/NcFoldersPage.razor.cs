/*
 * Builds display data for revision states from an OData response and stores it by state id in a
 * dictionary shared with the page. It also finds the highest revision among NC folder files that
 * match a file name and object type. FetchRevisions returns Success, and LogFetchRevisionErrors
 * logs and returns the error list it was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Blazor;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using LanriNor.Mobile.Client.Application;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Domain;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;
using Path = System.IO.Path;
using Microsoft.AspNetCore.Components.Authorization;
using MudBlazor;

namespace LanriNor.Mobile.Client.UI.Pages.CNC.NCFolders;

public partial class NcFoldersPage : WtComponentBase
{
    [Parameter]
    public int? Id { get; set; } = null;

    /// <summary>
    /// Maps state ids 1 to 4 to one-letter labels, and any other id gets an empty label.
    /// </summary>
    private readonly Dictionary<int, string> _rcStatesShortChars = new()
    {
        {1, "C"}, {2, "P"}, {3, "F"}, {4, "U"}
    };

    private Success FetchRevisions(ODataResponse<Rcstate> revisionResultQuery)
    {
        foreach (var result in revisionResultQuery.Value)
        {
            // The switch disables any state id other than 1 to 4 and disables ids 1 to 4 when the
            // matching right is missing.
            var value = new RevisionData()
            {
                Id = result.Id,
                ShortChar = _rcStatesShortChars.GetValueOrDefault(result.Id, string.Empty),
                DivId = "select-rev-" + result.Id, 
                Description = result.Name,
                BackgroundColor = "background-color: yellow;",
                CurrentBackground = "",
                DisabledBySecurity = result.Id switch
                {
                    1 => !ApplicationSecurity.OneOf(WtRight.Revision_Circulate),
                    2 => !ApplicationSecurity.OneOf(WtRight.Revision_Promote),
                    3 => !ApplicationSecurity.OneOf(WtRight.Revision_Finish),
                    4 => !ApplicationSecurity.OneOf(WtRight.Revision_Unfinish),
                    _ => true
                }
            };

            // Ids 1 to 4 get their own color, and any other id keeps the yellow set above.
            value.BackgroundColor = result.Id switch
            {
                1 => "background-color: yellow;",
                2 => "background-color: green;",
                3 => "background-color: red;",
                4 => "background-color: blue;",
                _ => value.BackgroundColor
            };

            // Assigning by index means a repeated id replaces the earlier entry instead of
            // throwing.
            _revisionDataDictionary[result.Id] = value;
        }

        return Result.Success;
    }

    private List<Error> LogFetchRevisionErrors(List<Error> errors)
    {
        // Reads errors[0], so the list must hold at least one error, and only the first
        // description is logged.
        LogError("An error occured while loading RCStates: " + errors[0].Description);
        return errors;
    }

    private Dictionary<int, RevisionData> _revisionDataDictionary;

    /// <summary>
    /// Matching is a case-insensitive prefix on the name without its extension, so "part.nc"
    /// matches "PART_A" at revision 2 and "part" at revision 5 and returns 5. With no match it
    /// returns 0.
    /// </summary>
    private static int GetLatestRevision(string fileName, int ncObjectTypeNr, IEnumerable<NcfoldersObjectsFile> ncfolderObjectsFiles) =>
        ncfolderObjectsFiles
            .Where(x => x.NcobjectsFilesNrNavigation.FileName.StartsWith(Path.GetFileNameWithoutExtension(fileName), StringComparison.OrdinalIgnoreCase)
                        && x.NcobjectsFilesNrNavigation.NcobjectTypeNr == ncObjectTypeNr)
            .Select(x => x.NcobjectsFilesNrNavigation.Revision).DefaultIfEmpty(0).Max();
}
