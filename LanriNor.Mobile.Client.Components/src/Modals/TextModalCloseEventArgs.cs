/*
 * Carries why a text modal closed and the text it held at that moment, both fixed when the object
 * is constructed.
 */
namespace LanriNor.Mobile.Client.Components.Modals
{
    public class TextModalCloseEventArgs : EventArgs
    {
        public TextModalCloseEventArgs(TextModalCloseReason closeReason, string text)
        {
            CloseReason = closeReason;
            Text = text;
        }

        public TextModalCloseReason CloseReason { get; }

        public string Text { get; }
    }
}
