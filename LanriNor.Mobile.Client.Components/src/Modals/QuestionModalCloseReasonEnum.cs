 /*
  * Lists the four ways a question modal can be closed, numbered 0 to 3.
  */
 namespace LanriNor.Mobile.Client.Components.Modals;

public enum QuestionModalCloseReasonEnum : int
{
  Yes = 0,
  No = 1,
  Ok = 2,
  Cancel = 3
}
