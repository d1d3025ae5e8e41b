/*
 * Backs the logistics settings page, which switches between four panels: cost centers, allowed
 * movements, suppliers and warehouse clients. Each list is loaded through LogisticsApi or
 * WtCoreApi into a private field and sorted. Detail forms copy a chosen entry into an editable
 * model, then send a create or update request and reload the list. All deletions share one
 * confirmation modal: a Show... method records the kind of entry and its number, and a Yes answer
 * makes HandleDeleteEntryAsync act on that record. Loaders use ErrorOr chaining, log the first
 * error's description and pass the errors on.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.Logistics;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Components.Modals;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.Domain.Models;
using CostCenter = LanriNor.Mobile.Client.Domain.Models.CostCenter;
using LanriNor.Mobile.Client.UI.Features;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using ErrorOr;

namespace LanriNor.Mobile.Client.UI.Pages.Logistics;

[Route("/logisticsettings")]
public partial class LogisticSettings : WtComponentBase
{
    [Inject] private PagePathService PagePathService { get; set; } = default!;
    [Inject] private ILogisticsApi LogisticsApi { get; set; } = default!;
    [Inject] private IWtCoreApi WtCoreApi { get; set; } = default!;

    //CostCenters
    private IEnumerable<Account> _costCenters = new List<Account>();
    /// <summary>
    /// Editable copy behind the cost center form. ShowCostCenterDetails fills or clears it and
    /// OnCostCenterFinishAsync sends it; a Nr of 0 means a new cost center.
    /// </summary>
    private CostCenterModel _costCenter = new CostCenterModel();
    private IEnumerable<Site> _sites = new List<Site>();
    /// <summary>
    /// Only the cost center panel starts visible. ShowSettingsAsync moves visibility between panels
    /// through HideAllSelections.
    /// </summary>
    private bool _showCostCenters = true;
    private bool _showCostCenterDetails = false;
    /// <summary>
    /// Starts true, and each of the three cost center change handlers sets it to false.
    /// </summary>
    private bool _saveCostCenterDisabled = true;

    //Suppliers
    private IEnumerable<Address> _suppliers = new List<Address>();
    /// <summary>
    /// Plays the same role for the supplier form, with Nr 0 meaning a new supplier.
    /// </summary>
    private SupplierModel _currentSupplier = new SupplierModel();
    private bool _showSuppliers = false;
    private bool _showSuppliersDetails = false;

    //AllowedMovements
    private IEnumerable<AccountType> _accountTypes = new List<AccountType>();
    private IEnumerable<RoleActionAccount> _roleActionAccounts = new List<RoleActionAccount>();
    /// <summary>
    /// Starts with ActionTypeNr 1, the same default CreateNewRoleActionAccount sets, so the from
    /// and to filters have an action type before any selection is made.
    /// </summary>
    private RoleActionAccount _roleActionAccount = new RoleActionAccount { ActionTypeNr = 1 };
    private bool _showAllowedMovements = false;
    private bool _showAssignedAllowedMovements = false;
    private bool _showAllowedMovementsDetails = false;

    /// <summary>
    /// Read from AppContext on every access, so it follows the current user rather than a copy held
    /// by the page.
    /// </summary>
    private IEnumerable<AppUserRole> CurrentUserRoles => AppContext.CurrentUser.Roles;

    // WarehouseClients
    private bool _showWarehouseClients = false;
    /// <summary>
    /// Set by SetAssignedWarehouseClients and cleared by HideAllSelections.
    /// </summary>
    private bool _showAssignedWarehouseClients = false;

    // Delete
    private string _currentSetting = string.Empty;
    /// <summary>
    /// Delete modal state. _currentSetting holds one of the four constants below and
    /// _currentSettingId the number to delete; HandleDeleteEntryAsync reads both and then resets
    /// them.
    /// </summary>
    private bool _deleteVisible = false;
    private int _currentSettingId = 0;
    private string _deleteModalTitle = string.Empty;
    private string _deleteModalText = string.Empty;

    /// <summary>
    /// These values are matched in the switch of HandleDeleteEntryAsync, so the Show... methods and
    /// that switch must use the same constants.
    /// </summary>
    private const string COSTCENTER = "costcenter";
    private const string SUPPLIER = "supplier";
    private const string WAREHOUSECLIENT = "warehouseclient";
    private const string ALLOWEDMOVEMENT = "allowedmovement";

    // Selected
    private int _selectedUserRoleId = 0;

    // Buttons
    private Dictionary<string, bool> _buttonColor = new Dictionary<string, bool>
    {
        { COSTCENTER, false },
        { "allowedmovements", false },
        { "suppliers", false },
        { "warehouseclients", false },
    };

    /// <summary>
    /// _actionTypes is filled by GetAllowedMovementsAsync. The two filtered lists are cleared and
    /// refilled in place by FilterFromCostCenters and FilterToCostCenters.
    /// </summary>
    private IEnumerable<ActionType> _actionTypes = new List<ActionType>();
    private List<Account> _filteredFromCostCenters = new List<Account>();
    private List<Account> _filteredToCostCenters = new List<Account>();
    /// <summary>
    /// Computed on each read. It stays true until a user role is selected, the caption is non-empty
    /// and both account numbers are positive. Example: role 3, caption "Move", from 12 and to 0
    /// gives true, because AccountNrTo is 0.
    /// </summary>
    private bool _saveAllowedMovementDetailsDisabled => _selectedUserRoleId <= 0 
                                                        || _roleActionAccount == null 
                                                        || string.IsNullOrEmpty(_roleActionAccount.Caption)
                                                        || _roleActionAccount.AccountNrFrom <= 0
                                                        || _roleActionAccount.AccountNrTo <= 0;

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // Work happens on the first render only; later renders pass straight through.
        if (firstRender)
        {
            //If we are returning to this page after a reset we need to set current site from local storage
            if (!await LoadCurrentSiteFromLocalStorageAsync())
                return;

            // Reached only when the current site was loaded. A false result from
            // LoadCurrentSiteFromLocalStorageAsync returns before the path data is set.
            PagePathService.SetPathData("Logistics / Settings /", "9d0fa45c3cde54f5540cb3e61c31ea73c7faa2cb");
        }
    }

    //  Methods

    //Initialization

    private async Task<ErrorOr<Success>> InitializePageAsync()
    {
        // The four steps run in order through ErrorOr chaining. The first failing step skips the
        // rest, and the cost center button is highlighted only when every load succeeds.
        return await LoadingState.DoExecuteAsync(async () =>
            await CheckIfCurrentSiteExistsAsync()
                    .ThenAsync(_ => GetCostCentersAsync())
                        .ThenAsync(_ => GetSitesAsync())
                        .ThenAsync(_ => GetAccountTypesAsync())
                        .Then(_ =>
                        {
                            _buttonColor[COSTCENTER] = true;

                            return Result.Success;
                        })
            )                        
            .Else(errors =>
            {
                // Logs one page-level message in addition to the message each loader already
                // logged. It then returns the errors, so the caller still sees the failure.
                LogError(Localize[Translations.Messages_PageFatalInitError]);

                return errors;
            });
    }

    private void InitButtonTypes()
    {
        // Resets all four highlight flags; ShowSettingsAsync calls this first and then sets one
        // flag back to true. Only the cost center key uses its constant, so the other three
        // literal keys must match the initializer's spelling exactly.
        _buttonColor[COSTCENTER] = false;
        _buttonColor["allowedmovements"] = false;
        _buttonColor["suppliers"] = false;
        _buttonColor["warehouseclients"] = false;
    }
    
    //Get data

    private async Task<ErrorOr<Success>> GetCostCentersAsync()
    {
        // AccountTypeNrNavigation is expanded because ShowCostCenterDetails reads
        // AccountTypeNrNavigation.Nr from each loaded cost center.
        var odataRequest = new ODataRequest
        {
            Expand = "AccountTypeNrNavigation",
            Count = true
        };

        return await LogisticsApi.GetCostCentersAsync(odataRequest, CancellationToken)
            .Then(queryResult =>
            {
                // OrderBy is deferred, so _costCenters is sorted again each time it is enumerated,
                // for example by the filter loops and the detail lookup.
                _costCenters = queryResult.Value.OrderBy(item => item.Caption);
                return Result.Success;
            })
            .Else(errors =>
            {
                // Only the first error's description is logged; the full error list is returned
                // unchanged.
                LogError($"An error occured while loading CostCenters: {errors[0].Description}");

                return errors;
            });
    }

    private async Task<ErrorOr<Success>> GetSitesAsync()
    {
        // SiteUserRoleLinks is expanded so each loaded site carries its role links. The warehouse
        // client add and remove handlers change those links and then reload the sites.
        var odataRequest = new ODataRequest
        {
            Expand = "SiteUserRoleLinks",
        };

        return await WtCoreApi.GetSitesAsync(odataRequest, CancellationToken)
            .Then(queryResult =>
            {
                // Sites are sorted by Name, while the other lists are sorted by Caption.
                _sites = queryResult.Value.OrderBy(item => item.Name);
                return Result.Success;
            })
            .Else(errors =>
            {
                LogError($"An error occured while loading Sites: {errors[0].Description}");

                return errors;
            });
    }

    private async Task<ErrorOr<Success>> GetAccountTypesAsync()
    {
        // Passes null instead of an ODataRequest, so no expand or filter is sent.
        return await LogisticsApi.GetCostCenterTypesAsync(null, CancellationToken)
            .Then(queryResult =>
            {
                _accountTypes = queryResult.Value.OrderBy(item => item.Caption);
                return Result.Success;
            })
            .Else(errors =>
            {
                LogError($"An error occured while loading AccountTypes: {errors[0].Description}");

                return errors;
            });
    }

    private async Task<ErrorOr<Success>> GetSuppliersAsync()
    {
        return await LogisticsApi.GetSuppliersAsync(null, CancellationToken)
            .Then(queryResult =>
            {
                // Reloaded after each supplier save, delete or refresh, and whenever panel 3 or 4
                // is opened.
                _suppliers = queryResult.Value.OrderBy(item => item.Caption);
                return Result.Success;
            })
            .Else(errors =>
            {
                LogError($"An error occured while loading Suppliers: {errors[0].Description}");

                return errors;
            });
    }

    //PageContent click functions

    private void ShowCostCenterDetails(int nr = 0)
    {
        // A positive nr edits an existing cost center; 0 or less clears the model for a new one.
        if (nr > 0)
        {
            foreach (var costCenter in _costCenters)
            {
                // A match needs both the number and the current site, so a cost center of another
                // site is not copied. If nothing matches, _costCenter keeps its previous values
                // and the form still opens.
                if (costCenter.Nr == nr && costCenter.SiteNr == AppContext.CurrentSite.Nr)
                {
                    _costCenter.Nr = nr;
                    _costCenter.Name = costCenter.Caption;
                    // Depends on the navigation property expanded in GetCostCentersAsync.
                    _costCenter.AccountTypeNr = costCenter.AccountTypeNrNavigation.Nr;
                    _costCenter.SiteNr = costCenter.SiteNr;
                    break;
                }
            }
        }
        else
        {
            // A Nr of 0 is what makes OnCostCenterFinishAsync create rather than update.
            _costCenter.Nr = 0;
            _costCenter.Name = string.Empty;
            _costCenter.AccountTypeNr = 0;
            _costCenter.SiteNr = 0;
        }

        _showCostCenterDetails = true;
    }

    private async Task RefreshCostCentersAsync()
    {
        await LoadingState.DoExecuteAsync(async () =>
        {
            // The cache is cleared before the reload so GetCostCentersAsync fetches again. Reload
            // errors are logged inside GetCostCentersAsync, but this lambda still returns success.
            LogisticsApi.InvalidateCostCenterCache();

            await GetCostCentersAsync();
                
            return Result.Success;
        });
    }

    private void ShowAllowedMovementDetails(int nr = 0)
    {
        // Starts from a fresh object so no field of a previously shown movement carries over. Its
        // UserRoleId comes from _selectedUserRoleId.
        CreateNewRoleActionAccount();

        if (nr > 0)
        {
            foreach (var roleActionAccount in _roleActionAccounts)
            {
                // Copies the fields into the new object instead of keeping the list item, so form
                // edits do not change _roleActionAccounts before saving.
                if (roleActionAccount.Nr == nr)
                {
                    _roleActionAccount.Nr = nr;
                    _roleActionAccount.Caption = roleActionAccount.Caption;
                    _roleActionAccount.ActionTypeNr = roleActionAccount.ActionTypeNr;
                    _roleActionAccount.AccountNrFrom = roleActionAccount.AccountNrFrom;
                    _roleActionAccount.AccountNrTo = roleActionAccount.AccountNrTo;
                    _roleActionAccount.UserRoleId = roleActionAccount.UserRoleId;

                    // The filters run after ActionTypeNr and AccountNrFrom are set, because both
                    // lists depend on those values.
                    FilterFromCostCenters();
                    FilterToCostCenters();

                    break;
                }
            }
        }
        else
        {
            // For a new entry ActionTypeNr is 1 and AccountNrFrom is 0, so the to list stays empty
            // unless some cost center has Nr 0.
            FilterFromCostCenters();
            FilterToCostCenters();
        }

        _showAllowedMovementsDetails = true;
    }

    private void CreateNewRoleActionAccount()
    {
        // ActionTypeNr 1 matches the field initializer's default.
        _roleActionAccount = new RoleActionAccount
        {
            ActionTypeNr = 1,
        };

        _roleActionAccount.Caption = string.Empty;
        _roleActionAccount.UserRoleId = _selectedUserRoleId;
    }

    private void FilterFromCostCenters()
    {
        // Cleared first so repeated calls, for example after the action type changes, don't stack
        // entries.
        _filteredFromCostCenters.Clear();

        // Verkrijg het actie type uit de geselecteerde role action account.
        var actionType = (CostCenter.ActionTypeEnum)_roleActionAccount.ActionTypeNr;

        // Loop door alle cost centers en kies de juiste op basis van ActionTypeNr.
        foreach (var costCenter in _costCenters)
        {
            bool match = false;

            // Each action type keeps cost centers of one AccountTypeNr, and several types share a
            // number. Example: Purchase, Extra and Scrap all keep AccountTypeNr 4, while only
            // Transfer keeps 5. The from list is not limited to one site, and a value matching no
            // case keeps nothing.
            switch (actionType)
            {
                case CostCenter.ActionTypeEnum.Issue:
                    match = costCenter.AccountTypeNr == 1;
                    break;
                case CostCenter.ActionTypeEnum.Return:
                    match = costCenter.AccountTypeNr == 1;
                    break;
                case CostCenter.ActionTypeEnum.Purchase:
                    match = costCenter.AccountTypeNr == 4;
                    break;
                case CostCenter.ActionTypeEnum.Receive:
                    match = costCenter.AccountTypeNr == 3;
                    break;
                case CostCenter.ActionTypeEnum.IncreaseInventory:
                    match = costCenter.AccountTypeNr == 2;
                    break;
                case CostCenter.ActionTypeEnum.ReduceInventory:
                    match = costCenter.AccountTypeNr == 3;
                    break;
                case CostCenter.ActionTypeEnum.Cancel:
                    match = costCenter.AccountTypeNr == 1;
                    break;
                case CostCenter.ActionTypeEnum.Extra:
                    match = costCenter.AccountTypeNr == 4;
                    break;
                case CostCenter.ActionTypeEnum.Transfer:
                    match = costCenter.AccountTypeNr == 5;
                    break;
                case CostCenter.ActionTypeEnum.Pass:
                    match = costCenter.AccountTypeNr == 2;
                    break;
                case CostCenter.ActionTypeEnum.Scrap:
                    match = costCenter.AccountTypeNr == 4;
                    break;
                case CostCenter.ActionTypeEnum.ExternalService:
                    match = costCenter.AccountTypeNr == 2;
                    break;
                default:
                    match = false;
                    break;
            }

            if (match)
            {
                _filteredFromCostCenters.Add(costCenter);
            }
        }
    }

    private void FilterToCostCenters()
    {
        // Cleared first, as the from list is.
        _filteredToCostCenters.Clear();

        var actionType = (CostCenter.ActionTypeEnum)_roleActionAccount.ActionTypeNr;
        // The to list depends on the chosen from cost center, so it must be refilled whenever
        // AccountNrFrom changes.
        var fromCostCenterNr = _roleActionAccount.AccountNrFrom;

        // The body runs once for each cost center whose Nr equals AccountNrFrom. With no match,
        // for example AccountNrFrom 0, the list stays empty; with two matches, the candidates are
        // added twice.
        _costCenters
        .Where(x => x.Nr == fromCostCenterNr)
        .ToList()
        .ForEach(fromCC =>
        {
            // Issue keeps every AccountTypeNr 1 cost center at any site, including the from one.
            // Every other type requires the from cost center's site. ExternalService then keeps
            // AccountTypeNr 2 and may include the from one, while the rest exclude the from number
            // and use the switch. Example: Return from Nr 7 at site 2 keeps site-2 cost centers
            // other than 7 with AccountTypeNr 2. Any action type outside the switch keeps types 5
            // or 2 only when the from cost center has AccountTypeNr 2.
            _filteredToCostCenters.AddRange(_costCenters.Where(toCostCenter =>
                (actionType == CostCenter.ActionTypeEnum.Issue ?
                    // Для этого типа действия выбираем тип аккаунта = 1
                    toCostCenter.AccountTypeNr == 1
                :
                    (
                        // Остальные условия: в том же филиале и не тот же номер
                        toCostCenter.SiteNr == fromCC.SiteNr && (
                            actionType == CostCenter.ActionTypeEnum.ExternalService ?
                            toCostCenter.AccountTypeNr == 2
                            :
                            toCostCenter.Nr != fromCostCenterNr && (
                                actionType switch
                                {
                                    CostCenter.ActionTypeEnum.Return => toCostCenter.AccountTypeNr == 2,
                                    CostCenter.ActionTypeEnum.Purchase => toCostCenter.AccountTypeNr == 3,
                                    CostCenter.ActionTypeEnum.Receive => toCostCenter.AccountTypeNr == 4,
                                    CostCenter.ActionTypeEnum.IncreaseInventory => toCostCenter.AccountTypeNr == 5,
                                    CostCenter.ActionTypeEnum.ReduceInventory => toCostCenter.AccountTypeNr == 1,
                                    CostCenter.ActionTypeEnum.Cancel => toCostCenter.AccountTypeNr == 5,
                                    CostCenter.ActionTypeEnum.Extra => toCostCenter.AccountTypeNr == 1,
                                    CostCenter.ActionTypeEnum.Transfer => toCostCenter.AccountTypeNr == 3,
                                    CostCenter.ActionTypeEnum.Pass => toCostCenter.AccountTypeNr == 1,
                                    CostCenter.ActionTypeEnum.Scrap => toCostCenter.AccountTypeNr == 1,
                                    _ => (fromCC.AccountTypeNr == 2 && toCostCenter.AccountTypeNr == 5) || (fromCC.AccountTypeNr == 2 && toCostCenter.AccountTypeNr == 2)
                                }
                            )
                        )
                    )
                )
            ));
        });
    }

    private void ShowSuppliersDetails(int nr = 0)
    {
        if (nr > 0)
        {
            // The loop has no break, so the whole list is scanned; if numbers repeat, the last
            // matching supplier's fields remain.
            foreach (var supplier in _suppliers)
            {
                if (supplier.Nr == nr)
                {
                    _currentSupplier.Nr = nr;
                    _currentSupplier.Caption = supplier.Caption;
                    _currentSupplier.Address1 = supplier.Address1;
                    _currentSupplier.Tel = supplier.Tel;
                    _currentSupplier.Fax = supplier.Fax;
                    _currentSupplier.Email = supplier.Email;
                    _currentSupplier.Text = supplier.Text;
                    _currentSupplier.Rem = supplier.Rem;
                }
            }
        }
        else
        {
            // Clears every field so the form opens empty for a new supplier.
            _currentSupplier.Nr = nr;
            _currentSupplier.Caption = string.Empty;
            _currentSupplier.Address1 = string.Empty;
            _currentSupplier.Tel = string.Empty;
            _currentSupplier.Fax = string.Empty;
            _currentSupplier.Email = string.Empty;
            _currentSupplier.Text = string.Empty;
            _currentSupplier.Rem = string.Empty;
        }

        _showSuppliersDetails = true;
    }

    private void HideSuppliersDetails()
    {
        _showSuppliersDetails = false;
    }

    private async Task RefreshSuppliersAsync()
    {
        await LoadingState.DoExecuteAsync(async () =>
        {
            // Same order as the cost center refresh: clear the cache, then reload. Reload errors
            // are logged, but success is returned.
            LogisticsApi.InvalidateSupplierCache();

            await GetSuppliersAsync();
            
            return Result.Success;
        });
    }

    private void SetAssignedWarehouseClients(int userRoleId = 0)
    {
        // Only records the role and sets the flag; no data is fetched here.
        _selectedUserRoleId = userRoleId;
        _showAssignedWarehouseClients = true;
    }

    //Button clicked

    private async Task GetAllowedMovementsAsync(int userRoleId = 0)
    {
        await LoadingState.DoExecuteAsync(async () =>
        {
            
            // Both role-specific panels are hidden before the load, so the previous role's entries
            // are not left open.
            _showAssignedAllowedMovements = false;
            _showAllowedMovementsDetails = false;

            _selectedUserRoleId = userRoleId;
            CreateNewRoleActionAccount(); //Wait till we get selected RoleUser before we create RoleActionAccount

            // A failure here is logged but does not stop the transaction list from loading, and
            // the lambda returns success either way.
            await LogisticsApi.GetActionTypesAsync(null, CancellationToken)
                .Then(queryResult =>
                {
                    _actionTypes = queryResult.Value.OrderBy(item => item.Caption);
                    return Result.Success;
                })
                .Else(errors =>
                {
                    LogError("An error occured while loading Suppliers: " + errors[0].Description);

                    return errors;
                });        

            await LoadTransactionListAsync();
                
            return Result.Success;
        });
    }

    private async Task<ErrorOr<Success>> LoadTransactionListAsync()
    {
        // The filter is built from _selectedUserRoleId, so role 5 gives UserRoleId eq 5. Callers
        // must set the role before calling.
        var odataRequest = new ODataRequest
        {
            Filter = $"UserRoleId eq {_selectedUserRoleId}",
        };

        return await LogisticsApi.GetTransactionsAsync(odataRequest, CancellationToken)
            .Then(queryResult =>
            {
                _roleActionAccounts = queryResult.Value.OrderBy(item => item.Caption);
                // The assigned list is made visible only after a successful load; on failure its
                // visibility stays as it was.
                _showAssignedAllowedMovements = true;
                return Result.Success;
            })
            .Else(errors =>
            {
                LogError($"An error occured while loading Transactions: {errors[0].Description}");

                return errors;
            });
    }

    //Shows the yes and no buttons on delete modal

    private void ShowDeleteCostCenter(int nr = 0)
    {
        // Records what the modal will delete. An nr of 0 makes HandleDeleteEntryAsync return
        // without deleting anything.
        _currentSetting = COSTCENTER;
        _currentSettingId = nr;
        _deleteVisible = true;
        _deleteModalTitle = Localize[Translations.Settings_CostCenter_Delete_Title];
        _deleteModalText = Localize[Translations.Settings_CostCenter_Delete_Text];

        // Asks Blazor to render so the modal's new visibility and texts take effect.
        StateHasChanged();
    }

    private void ShowDeleteSupplier(int nr = 0)
    {
        _currentSetting = SUPPLIER;
        _currentSettingId = nr;
        _deleteVisible = true;
        _deleteModalTitle = Localize[Translations.Settings_Supplier_Delete_Title];
        _deleteModalText = Localize[Translations.Settings_Supplier_Delete_Text];

        StateHasChanged();
    }

    private void ShowDeleteAllowedMovement(int nr = 0)
    {
        _currentSetting = ALLOWEDMOVEMENT;
        _currentSettingId = nr;
        _deleteVisible = true;
        _deleteModalTitle = Localize[Translations.Settings_AllowedMov_Delete_Title];
        _deleteModalText = Localize[Translations.Settings_AllowedMov_Delete_Text];

        StateHasChanged();
    }

    private void ShowRemoveAssignedWarehouseClient(int siteNr = 0)
    {
        _currentSetting = WAREHOUSECLIENT;
        // For warehouse clients the stored number is a site number. The removal also uses
        // _selectedUserRoleId, set earlier by SetAssignedWarehouseClients or
        // GetAllowedMovementsAsync.
        _currentSettingId = siteNr;
        _deleteVisible = true;
        _deleteModalTitle = Localize[Translations.Settings_WarehouseClient_Unassign_Title];
        _deleteModalText = Localize[Translations.Settings_WarehouseClient_Unassign_Text];

        StateHasChanged();
    }

    //Different content switches
    private async Task ShowSettingsAsync(int SettingNr = 0)
    {
        // All detail and assigned panels close before switching, so no form stays open across
        // panels.
        _showCostCenterDetails = false;
        _showSuppliersDetails = false;
        _showAssignedAllowedMovements = false;
        _showAllowedMovementsDetails = false;

        InitButtonTypes();

        // Values 1 to 4 pick a panel. Any other value leaves every highlight false and the panels
        // as they were, since HideAllSelections is not called.
        switch (SettingNr)
        {
            case 1: //CostCenters
                HideAllSelections();
                _showCostCenters = true;
                _buttonColor[COSTCENTER] = true;
                break;
            case 2: //Allowed Movements
                HideAllSelections();
                _showAllowedMovements = true;
                _buttonColor["allowedmovements"] = true;
                break;
            case 3: //Suppliers
                HideAllSelections();
                // The supplier list is fetched again each time this panel is opened.
                await GetSuppliersAsync();
                _showSuppliers = true;
                _buttonColor["suppliers"] = true;
                break;
            case 4: //Warehouse Clients
                HideAllSelections();
                // Panel 4 also loads suppliers before it is shown.
                await GetSuppliersAsync();
                _showWarehouseClients = true;
                _buttonColor["warehouseclients"] = true;
                break;
        }
    }
    
    //Men Details form submits

    private async Task<ErrorOr<Success>> OnCostCenterFinishAsync(EditContext editContext)
    {
        // A cost center with the same name and site but a different Nr is a conflict. Example:
        // renaming Nr 5 to "Dock" while Nr 8 at that site is "Dock" returns Conflict with no API
        // call. The same name at another site passes, as does Nr 5 keeping its own name. The
        // comparison is exact and case-sensitive.
        foreach (var costCenter in _costCenters)
        {
            if (_costCenter.Name == costCenter.Caption && costCenter.SiteNr == _costCenter.SiteNr && costCenter.Nr != _costCenter.Nr)
            {
                LogError("Cost center already exists");
                return Error.Conflict("General.Conflict", "Cost center already exists");
            }
        }

        var costCenterRequest = new CostCenterRequest(
            _costCenter.Nr,
            _costCenter.AccountTypeNr,
            _costCenter.Name,
            _costCenter.SiteNr
        );

        // Nr 0 creates; any other value updates the cost center with that number.
        if (_costCenter.Nr == 0)
        {
            var createResult = await LogisticsApi.CreateCostCenterAsync(costCenterRequest);
            if (createResult.IsError)
            {
                LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.CreateCostCenterAsync)}: {createResult.Errors[0].Description}");
                // Returns early, so the list is not reloaded after a failed save.
                return createResult.Errors;
            }
        }
        else
        {
            var updateResult = await LogisticsApi.UpdateCostCenterAsync(_costCenter.Nr, costCenterRequest); 
            if (updateResult.IsError)
            {
                LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.UpdateCostCenterAsync)}: {updateResult.Errors[0].Description}");
                return updateResult.Errors;
            }
        }

        // CreateCostCenterAsync and UpdateCostCenterAsync invalidate the cost-center cache
        // themselves, so this reload returns fresh data.
        await GetCostCentersAsync();
        // The details form stays open after a cost center save; only the list is reloaded.
        StateHasChanged();
        return Result.Success;
    }

    private async Task<ErrorOr<Success>> OnSupplierFinishAsync(EditContext editContext)
    {
        // Suppliers have no site, so a caption used by any other supplier is a conflict.
        foreach (var supplier in _suppliers)
        {
            if (supplier.Caption == _currentSupplier.Caption && supplier.Nr != _currentSupplier.Nr)
            {
                LogError("Supplier already exists");
                return Error.Conflict("General.Conflict", "Supplier already exists");
            }
        }

        var supplierRequest = new SupplierRequest(
            _currentSupplier.Nr,
            _currentSupplier.Caption,
            _currentSupplier.Address1,
            _currentSupplier.Tel,
            _currentSupplier.Fax,
            _currentSupplier.Email,
            _currentSupplier.Text,
            _currentSupplier.Rem
        );

        // Uses the same create-or-update choice as cost centers.
        if (_currentSupplier.Nr == 0)
        {
            var createResult = await LogisticsApi.CreateSupplierAsync(supplierRequest);
            if (createResult.IsError)
            {
                LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.CreateSupplierAsync)}: {createResult.Errors[0].Description}");
                return createResult.Errors;
            }
        }
        else
        {
            var updateResult = await LogisticsApi.UpdateSupplierAsync(_currentSupplier.Nr, supplierRequest);
            if (updateResult.IsError)
            {
                LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.UpdateSupplierAsync)}: {updateResult.Errors[0].Description}");
                return updateResult.Errors;
            }
        }

        await GetSuppliersAsync();
        // Unlike the cost center form, the supplier form closes after a successful save.
        _showSuppliersDetails = false;
        StateHasChanged();
        return Result.Success;
    }

    //Bottom Button functions

    private void HideAllSelections()
    {
        // Hides the four main panels and the assigned warehouse client panel. Detail flags are
        // reset separately in ShowSettingsAsync.
        _showCostCenters = false;
        _showAllowedMovements = false;
        _showSuppliers = false;
        _showWarehouseClients = false;
        _showAssignedWarehouseClients = false;
    }

    private void HideCostCenterDetails()
    {
        _showCostCenterDetails = false;
    }

    private void HideAllowedMovementDetails()
    {
        _showAllowedMovementsDetails = false;
    }

    // Settigs value changed

    private void OnNameChangedHandler()
    {
        // Each of the three change handlers only enables saving and does not check the new value.
        _saveCostCenterDisabled = false;
    }

    private void OnSiteSelectedChangedHandler()
    {
        _saveCostCenterDisabled = false;
    }

    private void OnAccountTypeSelectedChangedHandler()
    {
        _saveCostCenterDisabled = false;
    }

    // Settings warehouse client

    private async Task SiteAndUserRoleAddHandlerAsync(int siteNr)
    {
        await LoadingState.DoExecuteAsync(async () =>
        {
            // Links the site to the role in _selectedUserRoleId. On success the site cache is
            // cleared and sites are reloaded, so their SiteUserRoleLinks include the new link; on
            // failure it logs and returns the errors without a reload.
            return await WtCoreApi.CreateRoleSiteAsync(siteNr, _selectedUserRoleId)
                .ThenAsync(async _ =>
                {
                    WtCoreApi.InvalidateSitesCache();

                    await GetSitesAsync();

                    return Result.Success;
                })   
                .Else(errors =>
                {
                    LogError($"An error occured while creating role site: {errors[0].Description}");

                    return errors;
                });
        });
    }

    // Delete modal choice
    private async Task OnDeleteModalClosedAsync(QuestionModalCloseReason reason)
    {
        // Only Yes leads to a delete, after which HandleDeleteEntryAsync hides the modal. Any
        // other reason just hides it.
        if (reason == QuestionModalCloseReason.Yes)
        {
            await HandleDeleteEntryAsync();
        }
        else
        {
            _deleteVisible = false;
        }
    }

    private async Task HandleDeleteEntryAsync()
    {
        // With no number stored, it returns before _deleteVisible is cleared, so the modal stays
        // open.
        if (_currentSettingId == 0) { return; }

        await LoadingState.DoExecuteAsync(async () =>
        {
            // Dispatches on the constant stored by the Show... method. An unknown or empty value
            // matches no case but still reaches the reset below.
            switch (_currentSetting)
            {
                case COSTCENTER:
                    await LogisticsApi.DeleteCostCenterAsync(_currentSettingId)
                        .ThenAsync(async _ =>
                        {
                            // After a successful delete the cache is cleared and the list
                            // reloaded; a failed delete is only logged.
                            LogisticsApi.InvalidateCostCenterCache();

                            await GetCostCentersAsync();

                            return Result.Success;
                        })
                        .Else(errors =>
                        {
                            LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.DeleteCostCenterAsync)}: {errors[0].Description}");

                            return errors;
                        });
                    break;
                case SUPPLIER:
                    await LogisticsApi.DeleteSupplierAsync(_currentSettingId)
                        .ThenAsync(async _ =>
                        {
                            LogisticsApi.InvalidateSupplierCache();

                            await GetSuppliersAsync();

                            return Result.Success;
                        })
                        .Else(errors =>
                        {
                            LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.DeleteSupplierAsync)}: {errors[0].Description}");

                            return errors;
                        });
                    break;
                case WAREHOUSECLIENT:
                    // Removing the link needs both the stored site number and the selected role.
                    await WtCoreApi.DeleteRoleSiteAsync(_currentSettingId, _selectedUserRoleId)
                        .ThenAsync(async _ =>
                        {
                            WtCoreApi.InvalidateSitesCache();

                            await GetSitesAsync();

                            return Result.Success;
                        })
                        .Else(errors =>
                        {
                            LogError($"{nameof(WtCoreApi)}.{nameof(WtCoreApi.DeleteRoleSiteAsync)}: {errors[0].Description}");

                            return errors;
                        });
                    break;
                case ALLOWEDMOVEMENT:
                    // The transaction list is reloaded even if the delete failed, because
                    // DeleteAllowedMovementAsync only logs errors.
                    await DeleteAllowedMovementAsync(_currentSettingId);
                    await LoadTransactionListAsync();
                    break;
            }

            // The reset runs after every case, successful or not, so a later Yes cannot repeat the
            // same delete.
            _currentSettingId = 0;
            _currentSetting = string.Empty;
            _deleteVisible = false;
            
            return Result.Success;
        });
    }

    private async Task DeleteAllowedMovementAsync(int rNr)
    {
        // The result is not returned, so callers cannot tell success from failure.
        await LogisticsApi.DeleteTransactionAsync(rNr)
            .Else(errors =>
            {
                LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.DeleteTransactionAsync)}: {errors[0].Description}");

                return errors;
            });
    }

    private async Task OnAllowedMovementDetailsFinish(EditContext editContext)
    {
        // The loading state is set by hand here rather than through DoExecuteAsync, and both the
        // success and failure paths reach SetLoadingState(false) below.
        LoadingState.SetLoadingState(true);
        await Task.Delay(1); // Ensure loading state is reflected

        // AccountNrTo comes before AccountNrFrom in this argument order. The user role comes from
        // _selectedUserRoleId, not from the object's copied UserRoleId.
        var roleActionRequest = new TransactionRequest(
            _roleActionAccount.Nr,
            _roleActionAccount.ActionTypeNr,
            _selectedUserRoleId,
            _roleActionAccount.AccountNrTo,
            _roleActionAccount.AccountNrFrom,
            _roleActionAccount.Caption
        );

        // CreateTransactionAsync is called for new and existing entries alike, with the Nr carried
        // in the request.
        var transactionResult = await LogisticsApi.CreateTransactionAsync(roleActionRequest)
            .Else(errors =>
            {
                LogError($"{nameof(LogisticsApi)}.{nameof(LogisticsApi.CreateTransactionAsync)}: {errors[0].Description}");

                return errors;
            });

        // On failure the details stay open and the list is not reloaded.
        if (!transactionResult.IsError)
        {
            HideAllowedMovementDetails();
            await LoadTransactionListAsync();
        }

        LoadingState.SetLoadingState(false);
        StateHasChanged();
    }

    // Refresh page
    private void RefreshPage()
    {
        // Every cache this page uses is cleared before navigating, so the forced reload does not
        // reuse a cached list.
        WtCoreApi.InvalidateSitesCache();
        LogisticsApi.InvalidateCostCenterCache();
        LogisticsApi.InvalidateSupplierCache();
        LogisticsApi.InvalidateTransactionCache();
        LogisticsApi.InvalidateActionTypeCache();

        NavigationManager.NavigateTo("logisticsettings", true); // Full reload
    }
}
