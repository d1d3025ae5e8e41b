/*
 * Starts the SYVATO module: takes the entity from the /entity: argument, creates the shared data
 * provider and runs MainMenuForm, showing a WTEntityException from the form's constructor in a
 * message box and then exiting. Also holds the module's exception type, a message key, the lookup
 * of translated messages in the Translations table, and user32 wrappers for a registered broadcast
 * message that turn into no-ops off Windows.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GalviDex.Base;

namespace GalviDex.SYVATO
{
    /// <summary>
    /// Expert module 0: started with /entity:&lt;Tool|Part&gt;, opens MainMenuForm on the active tool
    /// or part of TempSettings.
    /// </summary>
    public static class SYVATO_App
    {
        public static WTDataProvider WTE0DP;

        public static void Main(string[] args)
        {
            // The prefix matches case-insensitively and the first match wins: "/ENTITY:Part" gives
            // "Part"; with no such argument entity is null and passed on as null.
            string entity = args.Where(a => a.StartsWith("/entity:", StringComparison.OrdinalIgnoreCase))
                .Select(a => a.Substring("/entity:".Length)).FirstOrDefault();
            // Assigned before MainMenuForm is constructed, so the static provider is in place when
            // the form is built.
            WTE0DP = WTDataProvider.GetInstance();
            Application.EnableVisualStyles();
            MainMenuForm form;
            try
            {
                // Only WTEntityException is caught here; any other exception from the constructor
                // leaves Main unhandled.
                form = new MainMenuForm(entity);
            }
            catch (Platform.WTEntities.WTEntityException ex)
            {
                MessageBox.Show(ex.Message, "SYVATO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(form);
        }
    }

    public class WTE0Exception : Exception
    {
        /// <summary>
        /// Not set by the constructor; it stays 0 unless assigned afterwards.
        /// </summary>
        public int MsgNo;

        public WTE0Exception(string message, Exception innerException) : base(message, innerException) { }
    }

    public static class OperationMessageKeys
    {
        /// <summary>
        /// Looked up as the Translations Name "8".
        /// </summary>
        public const int T01_FieldNotSet = 8;
    }

    /// <summary>
    /// The SYVATO messages: Translations rows of Application "SYVATO", Object "Msg", Name = number.
    /// </summary>
    public static class WTLang
    {
        public static string GetMsg(int msgNo)
        {
            // Without a translation row the text is "Msg " plus the number, e.g. "Msg 8".
            return GetMsgSafe(msgNo, "Msg " + msgNo);
        }

        public static string GetMsgSafe(int msgNo, string defaultText)
        {
            // The number is sent as a string parameter; an empty result gives defaultText,
            // otherwise the Caption of the row read.
            using (WTDataSet ds = WTDataProvider.GetInstance().OpenDataset(
                "SELECT Caption FROM Translations WHERE Application='SYVATO' AND Object='Msg' AND Name=@Name;",
                new[] { new QueryParametersDefinition("@Name", null, System.Data.DbType.String, 50, msgNo.ToString(), false) }))
                return ds.IsEmpty() ? defaultText : ds.GetFieldValue<string>("Caption");
        }
    }

    internal static class NativeMethods
    {
        /// <summary>
        /// 0xffff is the Win32 broadcast handle, which addresses all top-level windows.
        /// </summary>
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xffff);
        /// <summary>
        /// Registered once when the class initializes; off Windows it stays 0.
        /// </summary>
        public static readonly uint WM_RELOADCUTDATA = RegisterWindowMessage("WM_RELOADCUTDATA");

        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        private static extern bool PostMessageW32(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Unicode)]
        private static extern uint RegisterWindowMessageW32(string name);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        private static uint RegisterWindowMessage(string name)
        {
            return IsWindows ? RegisterWindowMessageW32(name) : 0;
        }

        /// <summary>Windows only; elsewhere no window listens for the broadcast.</summary>
        public static bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam)
        {
            // The && short-circuits, so off Windows user32 is never called and the result is
            // false.
            return IsWindows && PostMessageW32(hWnd, msg, wParam, lParam);
        }
    }
}
