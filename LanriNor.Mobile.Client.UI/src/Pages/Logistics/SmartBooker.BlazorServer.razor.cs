/*
 * Runs a booking page that loads material reservations for the selected site into a list that the
 * user adjusts and books between cost centers. After sign-in, OnSuccessfulInitializationAsync
 * reads the config cookies, loads the from-account cost centers and calls
 * SetCostCenterDefaultValuesAsync. That method picks the default from/to cost centers and reason,
 * then either shows site configuration or hides step 1 and prompts for the first locked field.
 * Once step 1 is hidden, a one-second timer counts down to _endTimer; when the deadline passes,
 * step 1 is shown again. Reservations are either replaced (filter mode 0, through ShowGrid) or
 * merged into the existing draft list (SetDraftValues), and every entry is stamped with the
 * current step-1 selections.
 */
using System.Collections;
using System.Net.Http.Json;
using System.Text;
using System.Linq.Expressions;
using System.Timers;
using DevExpress.Blazor;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using ErrorOr;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Http;
using System.Text.Json;
using LanriNor.Mobile.Client.Domain.Helper;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Domain.Models;
using LanriNor.Mobile.Client.Domain.Models.Reporting;
using LanriNor.Mobile.Client.Domain.Models.CostCenter;
using LanriNor.Mobile.Client.Domain.Models.CostCenter.SearchRequests;
using LanriNor.Mobile.Client.UI.Models.Logistics;
using LanriNor.Mobile.Client.UI.Service;
using LanriNor.Mobile.Client.Application.Constants;
using LanriNor.Mobile.Client.Components.Core;
using LanriNor.Mobile.Client.Infrastructure.Logger;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain;
using MudBlazor;
using DevExpress.Blazor.Base;
using DevExpress.Blazor.Grid;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics
{
    [Route("/smartbooker")]
    public partial class SmartBooker : WtComponentBase
    {
        private enum CostCenterFilterType { Main, From, To, InspectionCC, NotBookable, Spent, Scrap, ToolStore, RackStore, FromIFH, ToIFH }

        /// <summary>
        /// Replaced by the SmartBookerConfig cookie in OnSuccessfulInitializationAsync, with this
        /// instance passed as the fallback; Timeout, Increase, Output and
        /// EnableOneAssemblyOrToolListTransact drive timing, merging and loading.
        /// </summary>
        private SmartBookerConfigEntry _config = new();
        /// <summary>
        /// Per-user defaults from the SmartBookerUserConfig cookie; its DefaultFromCostCenter,
        /// DefaultToCostCenter and DefaultReason are read before the session values, and each is
        /// compared with _unwriteable to decide which step-1 prompts appear.
        /// </summary>
        private SmartBookerUserConfigEntry _userConfig = new();
        private string _currentSiteName = string.Empty;

        /// <summary>
        /// While true, InitializeGridAsync and the timer start in OnAfterRenderAsync are skipped;
        /// it is cleared when defaults skip step 1 and set again when the timer deadline passes.
        /// </summary>
        private bool _step1Visible = true;

        // Step 1 defaults
        private string? _selectedUser;
        /// <summary>
        /// Holds a cost center caption, or the placeholder "0" set in
        /// SetCostCenterDefaultValuesAsync when no cookie or session value matched a loaded cost
        /// center; OnLogoutAsync sets it to null.
        /// </summary>
        private string? _costCenterFrom;
        private string? _costCenterTo;
        private string? _selectedReason;

        private bool _showFromCostCenterModal;
        private bool _costCenterToDisabled;
        private bool _reasonDisabled;

        /// <summary>
        /// Set to the inverse of _isCostCenterConfigurationValid when step 1 is skipped, so it is
        /// visible only when no cost centers were loaded.
        /// </summary>
        private bool _step2Visible;
        private string _matSearchTextValue = string.Empty;
        /// <summary>
        /// Cleared only when the cost center call succeeds with an empty list; while false, the
        /// timer no longer refreshes following reservation entries at the ten-second mark.
        /// </summary>
        private bool _isCostCenterConfigurationValid = true;
        private bool _isCostCenterAlreadyAsked;

        private string _noFunction =LocalizationService.GetString(Translations.SmartBooker_Functionless);
        private string _action = LocalizationService.GetString(Translations.Label_Locator_Text);
        /// <summary>
        /// Starts as an empty list so the lookups in SetCostCenterDefaultValuesAsync have a list to
        /// search; it is replaced by the from-account cost centers once initialization runs.
        /// </summary>
        private ApiResult<List<Account>> _apiCostCenters = new ApiResult<List<Account>>([]);

        /// <summary>
        /// Shared by every entry as its CostCenterError, so all entries reference this same
        /// one-element list holding an account with Nr 0.
        /// </summary>
        private static readonly List<Account> _unknownCostCenter = [new(){Nr = 0, Caption = LocalizationService.GetString(Translations.SmartBooker_Unknown_CostCenter_Label) }];

        //NEW MudBlazor variables
        private string _userAttendance = string.Empty;
        private string _searchTextValue = string.Empty;
        private string _searchParameterToModify = string.Empty;
        /// <summary>
        /// Absolute deadline for the module; while null, StartTimer derives it from
        /// EndModuleTimeOut, and CloseConnection logs out only when it is still set.
        /// </summary>
        private DateTime? _endTimer = null;
        protected override async Task<List<string>> GetAllowedActionsAsync()
        {
            return await TryGetAllowedActionsAsync(new()
            {
                Sites = true,
                UserRoles = true
            });
        }
        protected override void ShouldLoginPersistent(HttpContext httpContext)
        {
            // Login even if employee is not in user list.
            return;
        }
        /// <summary>
        /// The cookies are read before the API call because SetCostCenterDefaultValuesAsync depends
        /// on _userConfig; if the call fails, no defaults are set and step 1 stays visible.
        /// </summary>
        protected override async Task OnSuccessfulInitializationAsync()
        {
            _config = ReadCookieFromJson<SmartBookerConfigEntry>(
                CookieNames.SmartBookerConfig, _config);
            _userConfig = ReadCookieFromJson<SmartBookerUserConfigEntry>(
                CookieNames.SmartBookerUserConfig, _userConfig);

            _apiCostCenters = await ApiService.GetCostCentersAsync(
                new(CostCenter.GetAnyByName(Account.EnumType.from_account)));
            if (_apiCostCenters.IsError)
                return;

            // A null Value makes the comparison false, so only an explicit empty list marks the
            // configuration invalid; setting defaults still continues.
            if (_apiCostCenters.Value?.Count == 0)
                _isCostCenterConfigurationValid = false;

            await SetCostCenterDefaultValuesAsync();
        }
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            await base.OnAfterRenderAsync(firstRender);

            // This runs after every render, not only the first, and starts the timer when step 1
            // is hidden and no timer is running.
            if (_step1Visible || _timer is not null)
                return;
            // After page refresh
            StartTimer();
        }
        #region Axial
        protected override async Task DisposeAsyncCore()
        {
            // The timer is stopped before logging out so that its Elapsed handler is not raised
            // again during teardown.
            _timer?.Dispose();
            _timer = null;
            await CloseConnection();
            await base.DisposeAsyncCore();
        }
        private async Task CloseConnection()
        {// Set all timers to null, otherwise, DELETED exception ...
            // Clearing the deadline first means a second CloseConnection call does not repeat this
            // logout.
            if (_endTimer != null)
            {
                _endTimer = null;
                await OnLogoutAsync();
            }
            try
            {
                // Without an HttpContext, the session keys are kept and the second logout is
                // skipped.
                if (HttpContextAccessor.HttpContext is null)
                    return;

                HttpContextAccessor.HttpContext.Session.RemoveDefaultStoreAccount();
                HttpContextAccessor.HttpContext.Session.RemoveCostCenterFrom();
                await OnLogoutAsync();
            }
            catch (Exception ex)
            {
                // Failures here are logged and swallowed, so DisposeAsyncCore still reaches
                // base.DisposeAsyncCore.
                Logger.LogException<SmartBooker>(ex.ToString());
            }
        }
        private async Task OnLogoutHandlerAsync()
        {
            // Clearing the deadline makes the next StartTimer compute a fresh one from
            // EndModuleTimeOut.
            _endTimer = null;
            await OnLogoutAsync();
        }
        protected override async Task OnLogoutAsync()
        {
            // The base logout runs first; the selections are then set to null rather than to the
            // "0" placeholders that SetCostCenterDefaultValuesAsync uses.
            await base.OnLogoutAsync();
            _selectedUser = null;
            _costCenterFrom = null;
            _costCenterFromToolStore = null;
            _costCenterFromRackStore = null;
            _costCenterTo = null;
            _costCenterToToolStore = null;
            _costCenterToRackStore = null;
            StateHasChanged();
        }
        #endregion

        #region Events
        async void HandleIncreaseAmount()
        {
            // The row is captured before the amount changes so the same entry is shown afterwards;
            // with no single row but a multi-selection, the grid path is taken instead, and
            // ShowGrid reloads only if the list is empty.
            Reservation selected = _selectedRow;
            await IncreaseSelectedAmountAsync();
            // See if action concerns one row or all
            if (selected is null && _selectedRows.Any())
            {
                await ShowGrid(this);
                return;
            }
            else
            {
                await ShowEntry(selected);
            }
        }

        async void HandleDecreaseAmount()
        {
            // Same flow as HandleIncreaseAmount, with the amount subtracted instead.
            Reservation selected = _selectedRow;
            await DecreaseSelectedAmountAsync();
            // See if action concerns one row or all
            if (selected is null && _selectedRows.Any())
            {
                await ShowGrid(this);
                return;
            }
            else
            {
                await ShowEntry(selected);
            }
        }
        #endregion
        private async Task ShowEditAmountPopup(Reservation selectedReservation)
        {
            await ShowEntry(selectedReservation);
        }

        public async void Refresh()
        {
            // Forces a full garbage collection before the grid call; ShowGrid reloads reservations
            // only when the list is empty.
            GC.Collect();
            await ShowGrid(this);
        }
        private async Task InitializeGridAsync()
        {
            // Runs once per component and never while step 1 is visible.
            if (_isGridInitialized || _step1Visible)
                return;

            _isGridInitialized = true;
            // These assignments override whatever the cookie held, so the Click check below
            // depends only on Output.
            _config.Filter = new(true);
            _config.FilterNotBookable = new(false);

            if (_config.Filter && _config.Output == (int)OutputTypeEnum.Click)
            {
                // Filter mode 1 merges the loaded reservations into the existing list through
                // SetDraftValues instead of replacing it.
                await InitializeMaterialsAsync(1);
            }
            // Extract static grid configuration from the code-behind to help reading.
            _gridOptions = GetGridOptions();

            ShowFollowingReservationEntries();
        }

        private void StartTimer()
        {
            // Without a positive config Timeout and a signed-in, non-anonymous user, no timer is
            // created and _endTimer stays as it is.
            if (!ShouldStartTimer)
                return;

            // Default set to 0:30 on page refresh
            if (!_endTimer.HasValue)
                _endTimer = DateTime.Now.Add(new TimeSpan(0, 0, AppContext?.OptionValues.UserControl.EndModuleTimeOut ?? 0));

            _searchTextValue = string.Empty;
            _remainingTimerDurationInSec = 0;
            // Any previous timer is disposed so that only one Elapsed handler ticks at a time.
            _timer?.Dispose();
            _timer = new System.Timers.Timer(1000);// Interval in ms
            _timer.Elapsed += OnTimerElapsedAsync;
            _timer.Start();
        }

        private bool ShouldStartTimer => _config.Timeout > 0
            && AppContext is not null
            && AppContext.User is not null
            && AppContext.User.AuthenticationType != PortalConstants.AuthenticationTypeAnonymous;
        #region Grids

        /// <summary>
        /// Only called at program start and if user is changed. Once per timer start.
        /// </summary>
        /// <param name="filterMode"></param>
        private async Task InitializeMaterialsAsync(int filterMode)
        {
            // Without an AppContext, an empty Site is used, and a site with Id 0 or a null result
            // stops the load with the list unchanged.
            Site? site = AppContext is not null 
                ?await ApiService.GetSiteAsync(AppContext.SelectedSiteId)
                : new();
            if (site?.Id == 0 || site is null)
            {
                return;
            }

            // The config flag chooses the document-based or stock-based reservation call; both
            // results are copied into a new list.
            IEnumerable<Reservation> result = _config.EnableOneAssemblyOrToolListTransact
                ? new List<Reservation>(await ApiService.GetMatReservationsBuildADocumentAsync(site.Id))
                : new List<Reservation>(await ApiService.GetMatReservationsBuildAStockAsync(site.Id));

            // Mode 0 replaces the list and clears both selections; any other mode merges into the
            // current list.
            if (filterMode== 0)
            {
                _smartBookerList = [];
                _selectedRow = null;
                _selectedRows = [];
                 
                foreach (var entry in result)
                {
                    SetSmartBookerEntry(entry);
                    _smartBookerList.Add(entry);
                }
                return;
            }
            SetDraftValues(result);
        }
        private void SetDraftValues(IEnumerable<Reservation> result)
        {
            // Merging happens only when both the user's MergeDuplicateParts and the config's
            // Increase flag are set.
            var mergeDuplicates = _userConfig.MergeDuplicateParts;
            foreach (var entry in result)
            {
                // Complete empties if part of the group
                if (entry.Part.StoreLocator is null || entry.Part.StoreLocator.Caption == "{empty}")
                {
                    // Takes the locator of the first list entry whose fragment is related to this
                    // one; the culture-sensitive string.Compare decides which side's HasFragment
                    // is called, and entries that themselves lack a locator or show "{empty}" are
                    // not used.
                    var existing = _smartBookerList
                        .Where(e => (string.Compare(e.Part.Fragment, entry.Part.Fragment) > 0 ? e.Part.HasFragment(entry.Part.Fragment) : entry.Part.HasFragment(e.Part.Fragment))
                        && e.Part.StoreLocator is not null
                        && e.Part.StoreLocator.Caption != "{empty}")
                        .FirstOrDefault();
                    if (existing is not null)
                        entry.Part.StoreLocator = existing.Part.StoreLocator;

                }
                // The entry is normalized before matching, so duplicates are compared with their
                // resolved accounts and current step-1 values.
                SetSmartBookerEntry(entry);
                var existingEntry = _smartBookerList.Where(e => e.Part.Caption == entry.Part.Caption && e.SameEntryAttributes(entry, false)).FirstOrDefault();
                
                
                if (_config.Increase && mergeDuplicates && existingEntry is not null)
                {
                    // Example: an existing quantity of 2 plus a scanned quantity of 3 gives 5, and
                    // the scanned entry is not added as a new row.
                    existingEntry.Part.Quantity.Value += entry.Part.Quantity.Value;
                    if(entry.Part.HasFragment())
                        existingEntry.Part.AddFragment(entry.Part.Fragment, entry.Part.Quantity);
                    // Refresh value in grid
                    _gridSmartBooker.DataBind();
                    continue;
                }

                _smartBookerList.Add(entry);
            }
        }
        private void SetSmartBookerEntry(Reservation entry)
        {
            // Required if scanned multiple times
            entry.Part.IsModify = false;

            // Errors
            entry.Part.CostCenterError = _unknownCostCenter;
            // SetAccountFromName resolves the name to an account; Nr 0 is treated as not found.
            SetAccountFromName(entry.Part.StoreLocator, Account.EnumType.store_place);
            // The locator check applies only when the runtime type is exactly Account, and a
            // missing project below overwrites this Error text.
            if (entry.Part.StoreLocator?.GetType() == typeof(Account) && entry.Part.StoreLocator.Nr == 0)
                entry.Part.Error = string.Concat(
                    LocalizationService.GetString(Translations.Error_NotFound),
                    LocalizationService.GetString(Translations.Reservation_PartRacklabel_Text));
            SetAccountFromName(entry.Part.Project, Account.EnumType.project);
            if (entry.Part.Project?.Nr == 0)
                entry.Part.Error = string.Concat(
                    LocalizationService.GetString(Translations.Error_NotFound),
                    LocalizationService.GetString(Translations.Reservation_Project_Text));

            // Defaults
            entry.Part.OriginalAmount = entry.Part.Quantity.Value;
            // Each entry takes the step-1 selections as they are when it is loaded; later changes
            // to those fields do not update entries already in the list.
            entry.Part.CostCenterTo = _costCenterTo!;
            entry.Part.CostCenterFrom = _costCenterFrom!;

            entry.Part.Reason = _selectedReason!;


            SetAccountFromName(entry.Part.CostCenterTo, Account.EnumType.to_account);
            SetAccountFromName(entry.Part.CostCenterFrom, Account.EnumType.from_account);

            // Set part description specifically here. Not available in error list
            if (entry.UsedPart is not null)
            {
                // A blank description falls back to the part caption.
                entry.Part.Erp.Description = !string.IsNullOrWhiteSpace(entry.UsedPart.Description)
                    ? entry.UsedPart.Description
                    : entry.UsedPart.Caption;

                entry.UsedPart = null; // No longer required as Erp.Description persists text and reduce payload
            }
        }
        /// <summary>
        /// Increase amount of selected. Only show amount of selected.
        /// </summary>
        /// <returns></returns>
        private Task IncreaseSelectedAmountAsync()
        {
            Logger.LogDebug<SmartBooker>($"SmartBooker.IncreaseAmount > Start");
            if (_walkInCard)
            {
                // For walk-in cards _selectedRow must be non-null.
                _selectedRow!.Part.Quantity.Value = _selectedRow.Part.Quantity.Value + _actAmount;
            }
            // Check for walk in cards where incresement is no use because we receive single parts no document.
            else if (_selectedRow?.Order is not null)
            {
                _selectedRow.Part.Quantity.Value = _selectedRow.Part.Quantity.Value + _actAmount;
            }
            // A new collection with the same rows is assigned so that bound components see a
            // changed reference.
            _selectedRows = [.. _selectedRows];
            Logger.LogDebug<SmartBooker>($"SmartBooker.IncreaseAmount > Finish");
            return Task.CompletedTask;
        }
        private Task DecreaseSelectedAmountAsync()
        {
            if (_walkInCard)
            {
                // With _actAmount 1, a quantity of 4 becomes 3; the value is set directly, with no
                // lower limit checked here.
                _selectedRow!.Part.Quantity.Value = _selectedRow.Part.Quantity.Value - _actAmount;
            }
            // Check for walk in cards where incresement is no use because we receive single parts no document.
            else if (_selectedRow?.Order is not null)
            {
                _selectedRow.Part.Quantity.Value = _selectedRow.Part.Quantity.Value - _actAmount;
            }
            _selectedRows = [.. _selectedRows];
            return Task.CompletedTask;
        }
        private async Task ReportSelectedAsync(string report)
        {
            // The report's HTML and CSS are built first, then sent to the browser's print call.
            await JsRuntime.Print(await GetHtmlAndCssContentAsync(report), false);
        }
        private async Task DeleteListAsync()
        {
            _selectedRow = null;
            _selectedRows = [];
            // The list stays empty until ShowGrid sees it empty and reloads from the API in
            // replace mode.
            _smartBookerList = [];
        }
        /// <summary>
        /// Deeleet selected Part from List. If Rows selected
        /// </summary>
        /// <returns></returns>
        private Task DeletePartAsync()
        {
            // A multi-selection takes precedence over the single row; because Except is a set
            // operation, any duplicate entries left in the list are also reduced to one.
            if (_selectedRows.Count() > 0)
                _smartBookerList = _smartBookerList.Except(_selectedRows).ToList();
            else if (_selectedRow != null)
                _smartBookerList = _smartBookerList.Except([_selectedRow]).ToList();

            _selectedRow = null;
            _selectedRows = [];

            return Task.CompletedTask;
        }

        #endregion

        /// <summary>
        /// Show the Cost Center on the and to step-parameter
        /// </summary>
        /// throws Exception
        /// <returns></returns>
        private async Task SetCostCenterDefaultValuesAsync()
        {
            // Placeholder values apply until a cookie or session value is found among the loaded
            // cost centers.
            _costCenterFrom = "0";
            _costCenterFromToolStore = "0";
            _costCenterFromRackStore = "0";
            _costCenterTo = "0";
            _costCenterToToolStore = "0";
            _costCenterToRackStore = "0";
            _costCenterInspection = "0";
            _costCenterNotBookable = "0";
            _costCenterSpent = "0000";
            _costCenterScrap = "9000";

            _selectedUser = "1";
            _selectedReason = _noFunction;

            _currentSiteName = AppContext!.SelectedSiteAlias ?? string.Empty;

            // IGNORING Shell.SCRAP_POINT IN ORD -> TO WORK WITH A FROM

            // Cookie first, then Session, for redundancy.
            var defaultFromCookie = _userConfig.DefaultFromCostCenter;
            // A non-blank cookie value that matches no loaded caption leaves "0" in place; the
            // session is consulted only when the cookie is blank.
            if (!string.IsNullOrWhiteSpace(defaultFromCookie))
            {
                // Check existence
                if (_apiCostCenters.Value!.FirstOrDefault(c => c.Caption == defaultFromCookie) != null)
                    _costCenterFrom = defaultFromCookie;
            }
            else
            {
                // Check existence
                string? caller = HttpContextAccessor.HttpContext!.Session.GetCostCenterFrom();
                if (!string.IsNullOrEmpty(caller))
                {
                    if (_apiCostCenters.Value?.FirstOrDefault(c => c.Caption == caller) is not null)
                        _costCenterFrom = caller;
                }
            }

            // Cookie first, then Session, for redundancy.
            var defaultToCookie = _userConfig.DefaultToCostCenter;
            if (!string.IsNullOrWhiteSpace(defaultToCookie))
            {
                // Check existence
                if (_apiCostCenters.Value!.Where(x => x.Caption == defaultToCookie).FirstOrDefault() != null)
                    _costCenterTo = defaultToCookie;
            }
            else
            {
                // Check existence
                string? callee = HttpContextAccessor.HttpContext!.Session.GetCostCenterTo();
                if (!string.IsNullOrEmpty(callee))
                {
                    if (_apiCostCenters.Value?.Where(x => x.Caption == callee).FirstOrDefault() != null)
                        _costCenterTo = callee;
                }
            }

            // Cookie first, then Session, for redundancy.
            var defaultReasonCookie = _userConfig.DefaultReason;
            if (!string.IsNullOrWhiteSpace(defaultReasonCookie))
            {
                // Check existence
                // Leave if invalid
                if (_defaultReasonsList.Where(x => x.Caption == defaultReasonCookie).FirstOrDefault() != null)
                    _selectedReason = defaultReasonCookie;
            }
            else
            {
                // Check existence
                string? reason = HttpContextAccessor.HttpContext!.Session.GetCostCenterSpent();
                if (!string.IsNullOrEmpty(reason))
                {
                    if (_defaultReasonsList.Where(x => x.Caption == reason).FirstOrDefault() != null)
                        _selectedReason = reason;
                }
            }

            _costCenterToDisabled = false;
            _reasonDisabled = false;
            // Deactivate cost center and reason when modification
            if (_userConfig.DefaultFromCostCenter != _unwriteable
                && _userConfig.DefaultToCostCenter != _unwriteable
                && _userConfig.DefaultReason != _unwriteable)
            {
                //User can configure config
                await SiteDefaultsAsync();
                return;
            }

            // From here, the first locked field in the order from, to, reason opens its prompt and
            // stops the sequence; each set call runs only after the field before it was not
            // locked.
            _step1Visible = false;
            _step2Visible = !_isCostCenterConfigurationValid;
            if (_userConfig.DefaultFromCostCenter == _unwriteable)
            {
                ShowFromCostCenter();
                return;
            }
            SetCallee();
            if (_userConfig.DefaultToCostCenter == _unwriteable)
            {
                ShowToCostCenter();
                return;
            }
            SetCaller();
            if (_userConfig.DefaultReason == _unwriteable)
            {
                ShowReason();
                return;
            }
            SetReason();
            // The timer restarts only when none of the three fields needed a prompt.
            RestartTimer();
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so changes to UI state are
        /// marshalled through InvokeAsync.
        /// </summary>
        private async void OnTimerElapsedAsync(object? source, ElapsedEventArgs e)
        {
            if (_timer is null)
                return;

            // Once the deadline passes, the timer is destroyed and step 1 is shown again;
            // OnAfterRenderAsync starts a new timer only after step 1 is hidden once more.
            if (_endTimer.HasValue && DateTime.Now >= _endTimer)
            {
                _timer.Dispose();
                _timer = null;
                await InvokeAsync(() =>
                {
                    _step1Visible = true;
                    StateHasChanged();
                });
                return;
            }
            // TimeSpan.Seconds is only the seconds component (0 to 59), so 1 minute 10 seconds
            // remaining gives 10, and a null deadline gives 0.
            _remainingTimerDurationInSec = (_endTimer - DateTime.Now)?.Seconds ?? 0;

            // At the ten-second mark, the following reservation entries are shown on the render
            // thread, but only when the cost center configuration is valid.
            if (_remainingTimerDurationInSec == 10)
            { //Gets the first following bookings where the leafpicker might be empty
                if (_isCostCenterConfigurationValid)
                {
                    await InvokeAsync(() =>
                    {
                        ShowFollowingReservationEntries();
                        StateHasChanged();
                    });
                }
            }
            else if (_remainingTimerDurationInSec == 0)
            {
                return;
            }
        }
        private async Task ShowDrafts() { await ShowGrid(this); }
        private async Task ShowGrid(object sender)
        {
            // Reservations are loaded in replace mode only when the list is null or empty;
            // otherwise the current list is kept unchanged.
            if (_smartBookerList is null || _smartBookerList.Count == 0)
                await InitializeMaterialsAsync(0);
    }

    }
}
