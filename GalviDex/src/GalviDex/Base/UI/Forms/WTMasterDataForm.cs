/*
 * Builds the shared frame of the record-editing dialogs: a header control with a row of six record
 * buttons and a search label, a footer with previous and next buttons, and a base form that hosts
 * both. The header turns clicks on Close, Print and Save into its own events, while the other
 * buttons are public for derived forms to wire. The base form scales its children itself. It
 * remembers each child's bounds after a pass, so later passes rescale only what changed since
 * then. It also sends each message box through one helper that disposes owned forms afterwards. A
 * separate menu form base supplies close, help and user-info controls.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Forms
{
    public class WTMasterDataHeader : UserControl
    {
        public Button btnNew, btnCopy, btnDelete, btnSave, btnPrint, btnClose;
        public Label lblSearchBy;

        public event EventHandler CloseButtonClick;
        public event EventHandler PrintButtonClick;
        public event EventHandler SaveButtonClick;

        public WTMasterDataHeader()
        {
            Size = new Size(639, 91);
            btnNew = AddButton("Neu", 0);
            btnCopy = AddButton("Kopieren", 1);
            btnDelete = AddButton("Löschen", 2);
            btnSave = AddButton("Speichern", 3);
            btnPrint = AddButton("Drucken", 4);
            btnClose = AddButton("Schliessen", 5);
            lblSearchBy = new Label { Location = new Point(8, 50), AutoSize = true, Text = "Suchen nach" };
            Controls.Add(lblSearchBy);
            // The lambdas read the event fields when the click happens, so handlers added after
            // construction are still called.
            btnClose.Click += (s, e) => Raise(CloseButtonClick, e);
            btnPrint.Click += (s, e) => Raise(PrintButtonClick, e);
            btnSave.Click += (s, e) => Raise(SaveButtonClick, e);
        }

        private Button AddButton(string text, int pos)
        {
            // Buttons sit 82 pixels apart and are 78 pixels wide, leaving a 4-pixel gap: pos 3
            // gives x = 8 + 246 = 254, and pos 5 ends at 418 + 78 = 496, inside the 639-wide
            // header.
            Button b = new Button { Text = text, Location = new Point(8 + pos * 82, 12), Size = new Size(78, 25) };
            Controls.Add(b);
            return b;
        }

        private void Raise(EventHandler handler, EventArgs e)
        {
            // Nothing is raised when no handler is attached, since the event field is null then.
            if (handler != null) handler(this, e);
        }
    }

    public class WTMasterDataFooter : UserControl
    {
        public Button btnPrev, btnNext;

        public WTMasterDataFooter()
        {
            Size = new Size(639, 30);
            btnPrev = new Button { Text = "<", Location = new Point(8, 3), Size = new Size(40, 23) };
            btnNext = new Button { Text = ">", Location = new Point(52, 3), Size = new Size(40, 23) };
            Controls.Add(btnPrev);
            Controls.Add(btnNext);
        }
    }

    /// <summary>
    /// Base of the master-data dialogs: header with record buttons, footer with navigation, and
    /// the message boxes.
    /// </summary>
    public class WTMasterDataForm : Form
    {
        /// <summary>
        /// GetInstance returns one shared provider per database path, so every form using the
        /// default path shares this object.
        /// </summary>
        public WTDataProvider WTDP = WTDataProvider.GetInstance();
        protected WTMasterDataHeader wtMasterDataHeader = new WTMasterDataHeader();
        protected WTMasterDataFooter wtMasterDataFooter = new WTMasterDataFooter();

        public virtual string StorablePosAndSizeID
        {
            // The runtime type's name, so each derived form gets its own ID unless it overrides
            // this.
            get { return GetType().Name; }
        }

        public WTMasterDataForm()
        {
            Controls.Add(wtMasterDataHeader);
            Controls.Add(wtMasterDataFooter);
        }

        /// <summary>
        /// Each child's bounds as left by the last ScaleControl pass; a child found here was
        /// already scaled once.
        /// </summary>
        private readonly Dictionary<Control, Rectangle> scaledBounds = new Dictionary<Control, Rectangle>();

        /// <summary>
        /// Mono scales every child again when a derived form's InitializeComponent sets
        /// AutoScaleDimensions; like .NET, a child's location or size is scaled again only when set since.
        /// </summary>
        protected override bool ScaleChildren
        {
            // False keeps the framework from scaling the child controls, so the loop in
            // ScaleControl is the only place they are scaled.
            get { return false; }
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Scales the form's own bounds; the children are handled below.
            base.ScaleControl(factor, specified);
            foreach (Control c in Controls)
            {
                Rectangle bounds;
                // A child seen for the first time is scaled fully by Control.Scale, which also
                // scales its own children.
                if (!scaledBounds.TryGetValue(c, out bounds))
                    c.Scale(factor);
                else
                {
                    // Only coordinates changed since the last pass are scaled: with factor 1.25, a
                    // child recorded at (100, 40) and still there keeps its place, but one moved
                    // to (80, 40) goes to (100, 50).
                    if (c.Location != bounds.Location)
                        c.Location = new Point((int)Math.Round(c.Left * factor.Width), (int)Math.Round(c.Top * factor.Height));
                    if (c.Size != bounds.Size)
                        c.Size = new Size((int)Math.Round(c.Width * factor.Width), (int)Math.Round(c.Height * factor.Height));
                }
                // Recording the new bounds is what lets the next pass tell a fresh change from one
                // already scaled.
                scaledBounds[c] = c.Bounds;
            }
        }

        public void ShowErrorMessageBox(string message)
        {
            ShowMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void ShowErrorMessageBox(int msgNo, object args, string msgObject)
        {
            // The text is looked up by number in the language table; args is passed as a single
            // object, so it fills placeholder {0} only, e.g. '{0} not found' with 12 gives '12 not
            // found'.
            ShowErrorMessageBox(string.Format(SYVATO.WTLang.GetMsg(msgNo), args));
        }

        public DialogResult ShowResultMessageBox(string message)
        {
            // Returns OK or Cancel, whichever the user picked.
            return ShowMessageBox(message, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }

        public void ShowInfoMessageBox(string message)
        {
            ShowMessageBox(message, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Mono's message box is a form owned by this one that nothing disposes; finalized at exit, it
        /// would lay this form out after its fonts are gone. So it is disposed once it is closed.
        /// </summary>
        private DialogResult ShowMessageBox(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The form's caption becomes the box title, and this form is the owner, which is how
            // the box appears in OwnedForms.
            DialogResult result = MessageBox.Show(this, message, Text, buttons, icon);
            // Disposes each form this one owns at that moment, which includes the box just closed.
            foreach (Form box in OwnedForms)
                box.Dispose();
            return result;
        }
    }

    public class WTMenuForm : Form
    {
        /// <summary>
        /// The same shared provider as in the master-data form.
        /// </summary>
        public WTDataProvider WTDP = WTDataProvider.GetInstance();
        protected Button btnClose = new Button { Text = "Schliessen", Location = new Point(488, 324), Size = new Size(75, 23) };
        protected Button btnHelp = new Button { Text = "?", Location = new Point(569, 324), Size = new Size(25, 23) };
        protected GroupBox gbxUserInfo = new GroupBox { Text = "Benutzer", Location = new Point(12, 296), Size = new Size(220, 50) };
        protected Label lblAppName = new Label { Location = new Point(12, 12), AutoSize = true, Font = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold) };
        protected Label lblDBUser = new Label { Text = "DB:", Location = new Point(8, 22), AutoSize = true };
        protected Label lblDBUser2 = new Label { Location = new Point(40, 22), AutoSize = true };

        public WTMenuForm()
        {
            gbxUserInfo.Controls.Add(lblDBUser);
            gbxUserInfo.Controls.Add(lblDBUser2);
            Controls.Add(gbxUserInfo);
            Controls.Add(lblAppName);
            Controls.Add(btnClose);
            Controls.Add(btnHelp);
            btnClose.Click += (s, e) => Close();
        }

        public void ShowHelp()
        {
            // The help file is named after the app label: a label text of 'Tools' opens Tools.chm
            // in the program's folder, so the label must hold the file's base name before help is
            // asked for.
            Help.ShowHelp(this, System.IO.Path.Combine(WTIO.WTApplicationRootDirectory, lblAppName.Text + ".chm"));
        }
    }
}
