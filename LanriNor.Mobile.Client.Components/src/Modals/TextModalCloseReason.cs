/*
 * Lists the two outcomes a text-entry dialog reports: OK as 0, Cancel as 1.
 */
namespace LanriNor.Mobile.Client.Components.Modals;

public enum TextModalCloseReason
{
    OK = 0,
    Cancel = 1,
}
