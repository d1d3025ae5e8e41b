/*
 * Lets a user manage the sites shown as storage clients for one selected role. It loads all sites
 * sorted by name and splits them into those linked to the role and those still available, and it
 * handles creating, linking, unlinking and deleting sites. OnParametersSet uses hash codes to
 * notice new UserRoles or SelectedRole values and clears _isInitialized, and OnAfterRenderAsync
 * then reloads once while a role is selected. Linking and unlinking ask the parent to reload
 * roles, while creating and deleting reload the site list here directly. Remove and delete go
 * through a confirmation modal, and the target site is kept in _selectedSite until the modal
 * closes.
 */
using ErrorOr;
using Microsoft.AspNetCore.Components;
using LanriNor.Mobile.Client.Application.Features.RemoteApis;
using LanriNor.Mobile.Client.Application.Http.OData;
using LanriNor.Mobile.Client.Components.Modals;
using LanriNor.Mobile.Client.Domain.Localization;
using LanriNor.Mobile.Client.UI.Models;
using LanriNor.Mobile.Shared.Domain.Entities.Data;
using LanriNor.Mobile.Shared.Domain.Models;
 
namespace LanriNor.Mobile.Client.UI.Pages.Administration.Permissions;

/// <summary>
/// Tells why a role admin modal closed and, with the two-argument constructor, which role name it
/// returned; with the one-argument constructor RoleName stays null.
/// </summary>
public class RoleAdminModalCloseEventArgs : EventArgs
{
    public RoleAdminModalCloseEventArgs(
        RoleAdminModalCloseReason closeReason
    ) => CloseReason = closeReason;

    public RoleAdminModalCloseEventArgs(
        RoleAdminModalCloseReason closeReason,
        string roleName
    ) : this(closeReason) =>
        RoleName = roleName;

    public RoleAdminModalCloseReason CloseReason
    {
        get;
    }

    public string RoleName
    {
        get;
    }
}

public partial class StorageClients : WtComponentBase
{
    private List<Site> _storageClients = new();
    private List<Site> _availableStorageClients = new();
    private List<Site> _selectedStorageClients = new();

    /// <summary>
    /// Hash codes of the last seen SelectedRole and UserRoles, compared in OnParametersSet to
    /// detect a new parameter value; _isInitialized false means the lists must be reloaded after
    /// the next render.
    /// </summary>
    private int _selectedRoleHash;
    private int _userRoleParamHash;
    private bool _isInitialized;

    /// <summary>
    /// Site chosen for a pending remove or delete; the menu click handler sets it before the
    /// question modal opens, and the close handler reads it.
    /// </summary>
    private Site _selectedSite;

    private bool _isAddStorageClientModalVisible;
    private bool _isRemoveQuestionModalVisible;
    private bool _isDeleteQuestionModalVisible;

    [Parameter, EditorRequired]
    public List<AppUserRole> UserRoles { get; set; } = new();

    [Parameter, EditorRequired]
    public AppUserRole SelectedRole { get; set; }

    [Parameter, EditorRequired]
    public EventCallback<UserRoleLoadRequestEventArgs> OnRequestLoadUserRoles
    {
        get;
        set;
    }

    [Inject]
    IWtCoreApi WtCoreApi { get; set; }

    /// <summary>
    /// True when the current user lacks the storage client security right.
    /// </summary>
    bool DisabledBySecurity =>
        !ApplicationSecurity.OneOf(WtRight.SecurityPageStorageClients);

    /// <summary>
    /// A different hash for either parameter forces a reload. A null role resets the stored hash to
    /// 0, so selecting a role again gives a hash that differs from 0 in the usual case and clears
    /// _isInitialized again.
    /// </summary>
    protected override void OnParametersSet()
    {
        if (_userRoleParamHash != UserRoles.GetHashCode())
        {
            _userRoleParamHash = UserRoles.GetHashCode();
            _isInitialized = false;
        }

        if (SelectedRole != null &&
            _selectedRoleHash != SelectedRole.GetHashCode())
        {
            _selectedRoleHash = SelectedRole.GetHashCode();
            _isInitialized = false;
        }
        else if (SelectedRole == null)
        {
            _selectedRoleHash = 0;
        }

        base.OnParametersSet();
    }

    /// <summary>
    /// The flag is set before the await, so a render that happens during loading does not start a
    /// second load; StateHasChanged is needed because finishing this method does not re-render by
    /// itself.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (SelectedRole != null && !_isInitialized)
        {
            _isInitialized = true;

            await LoadStorageClientsAsync();

            FillStorageClientLists();
            StateHasChanged();
        }
    }

    async Task LoadStorageClientsAsync()
    {
        LoadingState.SetLoadingState(true);

        // Yields once, giving the renderer a chance to show the loading state before the request
        // starts.
        await Task.Delay(1);

        var request = new ODataRequest()
        {
            OrderBy = nameof(Site.Name),
            OrderByEnum = OrderByEnum.Asc
        };

        var sitesResult = await WtCoreApi.GetSitesAsync(
            request,
            default
        );
        // On error _storageClients keeps its previous content; both branches clear the loading
        // state.
        sitesResult.Switch(
            onValue =>
            {
                _storageClients = onValue
                    .Value
                    .ToList();
                LoadingState.SetLoadingState(false);
            },
            onError =>
            {
                LoadingState.SetLoadingState(false);
                LogError(
                    Localize[Translations.Security_Messages_ErrorGetStorageClients]
                        .ToString()
                );
            }
        );
    }

    /// <summary>
    /// Matches sites to the role by number: with links to SiteNr 2 and 5 and loaded sites 1, 2 and
    /// 5, sites 2 and 5 are selected and site 1 is available. Links to sites missing from the
    /// loaded list are not shown.
    /// </summary>
    void FillStorageClientLists()
    {
        var selectedSiteNrs = SelectedRole
            .SiteUserRoleLinks
            .Select(x => x.SiteNr)
            .ToList();

        _selectedStorageClients = _storageClients
            .Where(x => selectedSiteNrs.Contains(x.Nr))
            .ToList();

        _availableStorageClients = _storageClients
            .Where(x => !_selectedStorageClients.Contains(x))
            .ToList();
    }

    void OnAddStorageClientClickHandler()
    {
        _isAddStorageClientModalVisible = true;
    }

    /// <summary>
    /// A cancelled modal or a blank name closes the modal without a request. A new site is not
    /// linked to any role, so after a successful create it shows up under available sites.
    /// </summary>
    async Task OnAddStorageClientModalClosedHandlerAsync(TextModalCloseEventArgs e)
    {
        _isAddStorageClientModalVisible = false;

        if (e.CloseReason == TextModalCloseReason.Cancel ||
            string.IsNullOrWhiteSpace(e.Text))
        {
            return;
        }

        LoadingState.SetLoadingState(true);

        await Task.Delay(1);
        
        var createResult = await WtCoreApi.CreateSiteAsync(
            new Site
            {
                Name = e.Text
            },
            CancellationToken
        );
        
        await createResult.SwitchAsync(
            async onValue =>
            {
                await LoadStorageClientsAsync();
                FillStorageClientLists();
                
                LoadingState.SetLoadingState(false);
            },
            onError =>
            {
                LogError(
                    Localize[Translations.Security_Messages_ErrorCreatingStorageClients]
                        .ToString()
                );

                LoadingState.SetLoadingState(false);
                
                return Task.CompletedTask;
            }
        );
    }

    /// <summary>
    /// Links the site to the role on the server; on success it asks the parent to reload roles,
    /// passing false. The lists here are only rebuilt when that results in UserRoles or
    /// SelectedRole parameters with a different hash.
    /// </summary>
    async Task OnAddToMenuItemClickHandlerAsync(
        Site site
    )
    {
        LoadingState.SetLoadingState(true);

        await Task.Delay(1);
        
        var createResult = await WtCoreApi.CreateRoleSiteAsync(
            site.Nr,
            SelectedRole.UserRoleId,
            CancellationToken
        );
        
        await createResult.SwitchAsync(
            async onValue =>
            {
                await OnRequestLoadUserRoles.InvokeAsync(
                    new UserRoleLoadRequestEventArgs(
                        false
                    )
                );
                
                LoadingState.SetLoadingState(false);
            },
            onError =>
            {
                LogError(
                    Localize[Translations.Security_Messages_ErrorAssigningStorageClient]
                        .ToString()
                );

                LoadingState.SetLoadingState(false);
                
                return Task.CompletedTask;
            }
        );
    }

    void OnRemoveMenuItemClickHandler(
        Site site
    )
    {
        _isRemoveQuestionModalVisible = true;
        _selectedSite = site;
    }

    /// <summary>
    /// Any close reason other than No goes on and unlinks _selectedSite from the role; a success
    /// refreshes through the parent the same way as linking.
    /// </summary>
    async Task OnRemoveQuestionModalClosedHandlerAsync(
        QuestionModalCloseReason e
    )
    {
        _isRemoveQuestionModalVisible = false;

        if (e == QuestionModalCloseReason.No)
        {
            return;
        }

        LoadingState.SetLoadingState(true);

        await Task.Delay(1);
        
        var deleteResult = await WtCoreApi.DeleteRoleSiteAsync(
            _selectedSite.Nr,
            SelectedRole.UserRoleId,
            CancellationToken
        );
        
        await deleteResult.SwitchAsync(
            async onValue =>
            {
                await OnRequestLoadUserRoles.InvokeAsync(
                    new UserRoleLoadRequestEventArgs(
                        false
                    )
                );
                
                LoadingState.SetLoadingState(false);
            },
            onError =>
            {
                LogError(
                    Localize[Translations.Security_Messages_ErrorRemovingStorageClient]
                        .ToString()
                );

                LoadingState.SetLoadingState(false);
                
                return Task.CompletedTask;
            }
        );
    }

    void OnDeleteMenuItemClickHandler(
        Site site
    )
    {
        _isDeleteQuestionModalVisible = true;
        _selectedSite = site;
    }

    /// <summary>
    /// Deletes the site itself rather than only its link; on success it reloads all sites and
    /// splits them again using the current SelectedRole links.
    /// </summary>
    async Task OnDeleteQuestionModalClosedHandlerAsync(
        QuestionModalCloseReason e
    )
    {
        _isDeleteQuestionModalVisible = false;

        if (e == QuestionModalCloseReason.No)
        {
            return;
        }

        LoadingState.SetLoadingState(true);

        await Task.Delay(1);
        
        var deleteResult = await WtCoreApi.DeleteSiteAsync(
            _selectedSite.Nr,
            CancellationToken
        );
        
        await deleteResult.SwitchAsync(
            async onValue =>
            {
                await LoadStorageClientsAsync();
                FillStorageClientLists();
                
                LoadingState.SetLoadingState(false);
            },
            onError =>
            {
                LogError(
                    Localize[Translations.Security_Messages_ErrorDeletingStorageClient]
                        .ToString()
                );

                LoadingState.SetLoadingState(false);
                
                return Task.CompletedTask;
            }
        );
    }
}
