/*
 * Close reasons for the role admin modal, and event args saying whether to reset the selection.
 */
namespace LanriNor.Mobile.Client.UI.Pages.Administration.Permissions;

public enum RoleAdminModalCloseReason
{
    OK = 0,
    Cancel = 1,
}

public class UserRoleLoadRequestEventArgs(bool resetSelection) : EventArgs
{
    public bool ResetSelection { get; } = resetSelection;
}
