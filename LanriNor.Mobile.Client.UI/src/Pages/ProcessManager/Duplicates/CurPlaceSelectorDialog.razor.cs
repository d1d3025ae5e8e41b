/*
 * A dialog for choosing one location place through an autocomplete search. Typed text is turned
 * into an OData filter and sent to the process API, and each result is mapped to a details view
 * model. Picking an item sets the selected place id, and that id enables or disables saving.
 * Closing the dialog also notifies the parent through the OnClose callback when one is bound.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Client.UI.Models.Locations;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

namespace LanriNor.Mobile.Client.UI.Pages.ProcessManager.Duplicates
{
    public partial class CurPlaceSelectorDialog : WtComponentBase
    {
        public CurPlaceSelectorDialog()
        {
        }

        #region Fields ///////////////////////////////////////////////////////////////////

        private MudDialog? _dialog = null!;

        /// <summary>
        /// Id of the chosen place, where 0 means nothing is chosen.
        /// </summary>
        private int _selectedLocationPlaceForDuploDetails = 0;

        private LocationPlaceDetailsViewModel? _selectedLocationPlaceItem = null;

        /// <summary>
        /// Starts as true, so saving stays disabled until a place with a nonzero id is picked.
        /// </summary>
        private bool _detailsSaveDisabled = true;

        #endregion

        #region Properties & Indexers ////////////////////////////////////////////////////

        [Parameter, EditorRequired]
        public required EventCallback<int> OnOk { get; set; }

        [Parameter, EditorRequired]
        public required EventCallback OnClose { get; set; }

        [Inject]
        private IProcessApi ProcessApi { get; set; } = null!;

        private LocationPlaceDetailsViewModel? SelectedLocationPlaceItem
        {
            get => _selectedLocationPlaceItem;
            // Setting the item also sets the id through its property setter, which in turn updates
            // the save flag. An item with Id 7 enables saving, and null resets the id to 0 and
            // disables it again.
            set
            {
                _selectedLocationPlaceItem = value;
                SelectedLocationPlaceForDuploDetails = value?.Id ?? 0;
            }
        }

        private int SelectedLocationPlaceForDuploDetails
        {
            get => _selectedLocationPlaceForDuploDetails;
            set 
            { 
                _selectedLocationPlaceForDuploDetails = value;
                _detailsSaveDisabled = value == 0;
            }
        }

        #endregion

        #region Methods //////////////////////////////////////////////////////////////////

        /// <summary>
        /// Autocomplete search callback: fetches matching location places from the API.
        /// </summary>
        private async Task<IEnumerable<LocationPlaceDetailsViewModel>> SearchLocationPlacesAsync(string searchText, CancellationToken ct)
        {
            // Each result includes its related Location, and no more than 100 places are returned
            // for one search.
            var request = new ODataRequest { Expand = nameof(LocationPlace.Location), Top = 100 };

            // With empty text no filter is set, so the request returns up to 100 places
            // unfiltered.
            if (!string.IsNullOrEmpty(searchText))
            {
                var filter = new StringBuilder();
                // The place's own name and its location's name are both matched with Contains,
                // joined by or.
                filter.Append(LoadDataArgsExtensions.GetFilterOperator(Radzen.FilterOperator.Contains, nameof(LocationPlace.Name), searchText, true));
                filter.Append(" or ");
                filter.Append(LoadDataArgsExtensions.GetFilterOperator(Radzen.FilterOperator.Contains, $"{nameof(LocationPlace.Location)}/{nameof(Location.Name)}", searchText, true));

                // Numeric text such as "12" adds three more clauses, each matching Dim1, Dim2 or
                // Dim3 exactly.
                if (int.TryParse(searchText, out int parsedNumber))
                {
                    filter.Append($" or ({LoadDataArgsExtensions.GetFilterOperator(Radzen.FilterOperator.Equals, nameof(LocationPlace.Dim1), searchText, false)})");
                    filter.Append($" or ({LoadDataArgsExtensions.GetFilterOperator(Radzen.FilterOperator.Equals, nameof(LocationPlace.Dim2), searchText, false)})");
                    filter.Append($" or ({LoadDataArgsExtensions.GetFilterOperator(Radzen.FilterOperator.Equals, nameof(LocationPlace.Dim3), searchText, false)})");
                }

                request.Filter = filter.ToString();
            }

            var response = await ProcessApi.GetLocationPlacesAsync(request, ct);

            List<LocationPlaceDetailsViewModel> items = [];

            // On success the results are mapped to view models. On failure the error is logged and
            // the empty list is returned.
            response.SwitchFirst(
                result => items = result.Value.Select(x => x.ToDetailsViewModel()).ToList(),
                _ => LogError("An error occured while loading location places")
            );

            return items;
        }

        private void CloseDialog()
        {
            // Neither the close call nor the callback is awaited, so this method returns before
            // either one finishes.
            _dialog?.CloseAsync();

            if (OnClose.HasDelegate)
            {
                _ = OnClose.InvokeAsync();
            }
        }

        #endregion
    }
}
