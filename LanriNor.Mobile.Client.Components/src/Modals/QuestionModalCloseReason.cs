/*
 * Lists four close outcomes, Yes, No, Ok and Cancel, fixed at values 0 to 3.
 */
namespace LanriNor.Mobile.Client.Components.Modals;

public enum QuestionModalCloseReason
{
    Yes = 0,
    No = 1,
    Ok = 2,
    Cancel = 3,
}
