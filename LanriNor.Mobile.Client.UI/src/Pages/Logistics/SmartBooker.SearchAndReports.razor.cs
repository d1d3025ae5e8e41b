/*
 * Handles the SmartBooker search box. A few fixed command words start booking, logout, cancel or a
 * timer restart. Any other text becomes an OData part query, and the first part found is either
 * added to the booking list or counted up there. The same file also builds stock PDF reports,
 * which open in a new tab, and Excel transaction exports, which are downloaded through JS interop.
 * Errors from the remote APIs are logged and passed on as ErrorOr results.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.JSInterop;
using MudBlazor;
using System;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Tools;
using LanriNor.Mobile.Client.Application.Pocos.Reporting;
using LanriNor.Mobile.Client.Application.Pocos.SmartBooker;
using LanriNor.Mobile.Client.Domain.Models.CostCenter;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Shared.Domain.Dtos.Reporting;
using LanriNor.Mobile.Shared.Domain.Entities.Data;

using Part = LanriNor.Mobile.Shared.Domain.Entities.Data.Part;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

public partial class SmartBooker : WtComponentBase, IAsyncDisposable
{
    private List<string> _systemReportsList = [];
    private List<string> _userReportsList = [];
    private IEnumerable<Account> _costCenters = [];
    private Dictionary<CostCenterTypeEnum, List<Account>> _costCenterTable = [];
    private List<Account> _costCentersFiltered = [];
    private List<Account> _costCentersTo = [];
    private List<string> _reasonsList = [];
    private List<SmartBookerEntry> _smartBookerList = [];

    /// <summary>
    /// The page index is 1-based; the Skip calculation in the part search relies on that.
    /// </summary>
    private int _pageIndex = 1;
    private int _pageSize = 10;
    private string _selectedUser = "Admin";

    private string _costCenterFrom = string.Empty;
    private string _costCenterTo = string.Empty;
    private bool _costCenterToDisabled = true;
    private bool _reasonDisabled = true;
    private string _selectedReason = string.Empty;
    private string _reasonToAdd = string.Empty;
    private string _actionDescription = string.Empty;

    private IEnumerable<Site> _sites = [];
    private CostCenterConfig _selectedCostCenterConfig = new();
    private bool _isCostCenterConfigurationValid = true;

    private GeneralConfiguration _config = new();
    private SmartbookerUserConfig _userConfig = new();

    private List<string> _soundFiles = [];
    private string _searchTextValue = string.Empty;
    /// <summary>
    /// Commands are matched after ToUpper, so "book" or "Book" starts a booking instead of a search
    /// for parts containing that text.
    /// </summary>
    private async Task OnSearchTextValueChanged(string searchTextCopy)
    {
        _searchTextValue = searchTextCopy;
        if (_searchTextValue.ToUpper() == "BOOK")
        {
            await HandleBooking();
        }
        else if (_searchTextValue.ToUpper() == "LOGOUT")
        {
            await InvokeAsync(OnLogoutHandlerAsync);
        }
        else if (_searchTextValue.ToUpper() == "CANCEL")
        {
            HandleCancelBooking();
        }
        else if (_searchTextValue.ToUpper() == "RESTART")
        {
            RestartTimer();
        }
        else
        {
            var filter = "";
            // An empty search sends no request, since a request with no condition would return
            // the first page of all parts.
            if (string.IsNullOrEmpty(_searchTextValue))
            {
                return;
            }
            if (_searchTextValue != null && _searchTextValue.Length > 0)
            {
                // Single quotes are doubled, which is the OData string-literal escape, so O'Brien
                // becomes 'O''Brien' and does not end the literal early.
                var searchText = _searchTextValue.Replace("'", "''");
                // The text is matched against four fields joined by "or", so a hit in any one of
                // them is enough.
                filter = "(" + $"contains(descript, '{searchText}') or " + $"contains(uid, '{searchText}') or " + $"contains(mid, '{searchText}') or " + $"contains(design, '{searchText}'))";
            }

            ODataRequest partRequest = new ODataRequest
            {
                Filter = filter,
                Expand = "siteParts, wearPartNavigation",
                Skip = (_pageIndex * _pageSize) - _pageSize,
                Top = _pageSize,
                Count = true
            };

            // On success the ErrorOr result goes to HandlePartsResponseAsync; on failure it goes
            // to HandlePartsSearchErrors.
            await (await ToolsApi.GetPartsAsync(partRequest, CancellationToken))
            .ThenAsync(HandlePartsResponseAsync)
            .Else(HandlePartsSearchErrors);
        }
    }

    private string _currentSiteName = string.Empty;
    private List<int> _componentNrs = [];
    private List<int> _assemblyNrs = [];

    private System.Timers.Timer _logoutTimer = new();

    private List<SmartBookerDraftsEntry> _draftsTable = [];

    private List<Part> _partsList = [];
    private List<Tool> _toolsList = [];

    private async Task<Success> HandlePartsResponseAsync(ODataResponse<Part> response)
    {
        // Only the first returned part is booked, and an empty result changes nothing.
        var part = response.Value.FirstOrDefault();
        if (part != null)
        {
            var found = false;
            // The loop does not break, so every entry whose ArticleNr equals the part's Mid is
            // incremented.
            foreach (var partFromBookingList in _smartBookerList)
            {
                if (part.Mid == partFromBookingList.ArticleNr)
                {
                    partFromBookingList.BookingCount++;
                    found = true;
                }
            }
            if (!found)
            {
                var newBooking = new SmartBookerEntry();
                newBooking.Nr = part.Nr;
                newBooking.ArticleNr = part.Mid;
                newBooking.EDVNr = part.Uid;
                newBooking.BookingCount = 1;
                // Stock, minimum and storage place come from the first site part only; First
                // throws if the part has no site parts.
                var siteParts = part.SiteParts.First();
                newBooking.Available = siteParts.Available;
                newBooking.Stored = siteParts.Stock;
                newBooking.Min = siteParts.OrderMin;
                newBooking.BookingType = part.WearPartNavigation.Caption;
                newBooking.Assemblies = "";
                newBooking.ToolLists = "";
                newBooking.Name = part.Descript;
                newBooking.StorageLocation = siteParts.Place;
                await ToolsApi.GetPartPicAsync(part.Id, null, CancellationToken).ThenDo((ppResult) =>
                {
                    newBooking.Image = $"data:image/jpeg;base64,{ppResult}";
                }).Else(errors =>
                {
                    // A NotFound error is not logged, so a part without a picture stays silent and
                    // only other failures are warned about.
                    if (errors[0].Type != ErrorType.NotFound)
                    {
                        LogWarning("An error occured while reading Part image: " +
                                        errors[0].Description);
                    }

                    return errors;
                });
                // The entry is added whether or not the image could be loaded.
                _smartBookerList.Add(newBooking);
            }
        }

        // Always reports success, even when no part was found or the image failed.
        return Result.Success;
    }

    /// <summary>
    /// Only the first error is logged, and the list is returned unchanged so the chain stays in its
    /// error state.
    /// </summary>
    private List<Error> HandlePartsSearchErrors(List<Error> errors)
    {
        LogError("An error occured while searching for Parts: " + errors[0].Description);
        return errors;
    }

    /// <summary>
    /// Builds the template path as SystemReport:, then the stock category name, a backslash and the
    /// report name with .mrt, and asks for a PDF.
    /// </summary>
    private async Task<ErrorOr<Success>> RunReport(List<int> ids, int siteNr, string report)
    {
        return await (await ReportApi.GenerateReportAsync(new ReportQuery
        {
            Ids = ids.ToArray(),
            SiteNr = siteNr,
            ReportType = ReportFileType.Pdf,
            Template = $"SystemReport:{ReportsCategory.GetCategoryName(ReportsCategoryTypes.Stock)}\\{report}.mrt",
        }, CancellationToken)).ThenAsync(async (report) =>
                {
            // The generated report is handed to the JS openInNewTab function, which runs before
            // Success is returned.
            await _openInNewTabModule.InvokeVoidAsync("openInNewTab", report);
                    return Result.Success;
        }).Else((errors) =>
        {
            LogError($"Failed to generate report: {errors.First().Description}");
            return errors;
        });
    }

    private async Task<ErrorOr.ErrorOr<byte[]>> OpenTransactionExcelReport(byte[] xlsFile)
    {
        // The logo is prepared first because it is sent with the workbook to the report server.
        var imageBase64String = await ImageProcessingService.PrepareLogoImageForExcelReport(CancellationToken);

        return await (await ReportingApi.GenerateExcelWithReportServerAsync(new ExcelGenerationModel
        {
            Document = xlsFile,
            ImageBase64String = imageBase64String
        }, false, CancellationToken))
            .ThenAsync(async r =>
            {
                // The file name is built from today's date in dd_MM_yyyy form with a Buchungen_
                // prefix, and .xlsx is appended in the download call.
                string fileName = $"Buchungen_{DateTime.Now.Date.ToString("dd_MM_yyyy")}";

                await JsModule.InvokeVoidAsync("downloadBase64EncodedExcelFile",
                    r,
                    $"{fileName}.xlsx"
                );

                // The server's returned bytes become the method's result after the download has
                // been triggered.
                return r;
            })
             .Else((errors) =>
             {
                 LogError($"Failed to generate transaction excel report file: {errors.First().Description}");
                 return errors;
             });
    }
}
