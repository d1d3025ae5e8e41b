namespace LanriNor.Mobile.Shared.Domain.Models;

/// <summary>
/// The legacy application rights: a name is an AppUserRight.Name (the "Rights" claim), a value
/// its AppRightId.
/// </summary>
public enum WtRight
{
    WtAdmin = 1,
    VIEW_ADMIN_MENU,
    AllowEditRoles,
    AllowEditTools,
    SettingsCompanyEdit,
    SecurityPageStorageClients,
    ARTICLES,
    Components,
    Tools,
    ToolRead,
    ToolsView,
    ToolsEdit,
    T1_Grids_Tools,
    HeadOpRead,
    CreateTransactions,
    Location,
    Location_Edit,
    Job,
    Job_Add,
    Job_Delete,
    Mobile_ToolListHeaders_Read,
    Mobile_ToolListHeaders_Write,
    Mobile_ToolLists_Read,
    Mobile_ToolPartList_Read,
    Revision_Circulate,
    Revision_Promote,
    Revision_Finish,
    Revision_Unfinish,
    PCS_JC00_W,
    PCS_JC10_W,
    PCS_JC20_W,
    PCS_JC30_W,
    PCS_JC40_W,
    PCS_JC50_W,
    PCS_JC60_W,
    PCS_JC70_W,
    PCS_JC80_W
}
