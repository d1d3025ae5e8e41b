/*
 * Thread-cutting input form built on OperationBaseForm: it adds pitch p and thread count g boxes
 * and two check boxes below the base form's D field. GetCuttingDataIn packs D, p, g and both
 * checks into ScrewDataIn; CheckDataFields validates p and g before the base checks; Calc writes
 * the values it completed back into the boxes. Instances are obtained through the shared singleton
 * helper, not the private constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.CutCalc;

namespace GalviDex.SYVATO
{
    /// <summary>
    /// Gewinden: pitch p or threads g, internal cooling and thread former.
    /// </summary>
    public class ScrewForm : OperationBaseForm
    {
        private BGFloatTextBox txt_p;
        private BGFloatTextBox txt_g;
        private Label lbl_p;
        private Label lbl_g;
        private CheckBox chk_Cooling;
        private CheckBox chk_Former;

        public static ScrewForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<ScrewForm>.GetInstance(cutting); }

        private ScrewForm()
        {
            InitializeComponent();
        }

        protected override CuttingOperation GetCuttingOperation(WTDataProvider wtdp)
        {
            return new Screw(wtdp);
        }

        protected override CuttingDataIn GetCuttingDataIn()
        {
            // Convert.ToSingle uses the current culture and throws FormatException on text that is
            // not a number, including an empty string.
            return new ScrewDataIn(Convert.ToSingle(txt_D.Text), chk_Cooling.Checked,
                Convert.ToSingle(txt_p.Text), Convert.ToSingle(txt_g.Text), chk_Former.Checked);
        }

        protected override void InitializeInputDataFields()
        {
            base.InitializeInputDataFields();
            // Empty boxes become "0" so the later conversion does not throw on them.
            if (txt_p.Text == "")
                txt_p.Text = "0";
            if (txt_g.Text == "")
                txt_g.Text = "0";
        }

        protected override void CheckDataFields()
        {
            // Only a Validate result that is an Exception counts as a failure; it becomes the
            // inner exception, with a message such as "Value is not set: p" when no translation
            // exists.
            Exception validationError = txt_p.Validate() as Exception;
            if (validationError != null)
                throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(OperationMessageKeys.T01_FieldNotSet, "Value is not set: {0}"), "p"), validationError);

            validationError = txt_g.Validate() as Exception;
            if (validationError != null)
                throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(OperationMessageKeys.T01_FieldNotSet, "Value is not set: {0}"), "g"), validationError);

            // Base checks run only after p and g have both passed.
            base.CheckDataFields();
        }

        protected override void Calc()
        {
            base.Calc();
            // Calc completes the missing one of p and g.
            ScrewDataIn dataIn = (ScrewDataIn)CutDataIn;
            // The values are read back after base.Calc so the boxes show the completed p and g,
            // formatted in the current culture.
            txt_p.Text = dataIn.p.ToString();
            txt_g.Text = dataIn.g.ToString();
        }

        /// <summary>
        /// Rows are spaced by D's height plus 6 pixels: p one row below D, g two, both check boxes
        /// three, each label 3 pixels lower than its box.
        /// </summary>
        private void InitializeComponent()
        {
            // Below D, in the base form's already scaled layout.
            int row = txt_D.Height + 6;
            txt_p = new BGFloatTextBox { Name = "txt_p", Location = new Point(txt_D.Left, txt_D.Top + row), Size = txt_D.Size };
            txt_g = new BGFloatTextBox { Name = "txt_g", Location = new Point(txt_D.Left, txt_D.Top + 2 * row), Size = txt_D.Size };
            lbl_p = new Label { Name = "lbl_p", AutoSize = true, Location = new Point(lbl_D.Left, txt_p.Top + 3), Tag = "/T", Text = "Steigung p" };
            lbl_g = new Label { Name = "lbl_g", AutoSize = true, Location = new Point(lbl_D.Left, txt_g.Top + 3), Tag = "/T", Text = "Gänge g" };
            chk_Cooling = new CheckBox { Name = "chk_Cooling", AutoSize = true, Location = new Point(txt_D.Left, txt_D.Top + 3 * row), Tag = "/T", Text = "i.K." };
            chk_Former = new CheckBox { Name = "chk_Former", AutoSize = true, Location = new Point(lbl_D.Left, txt_D.Top + 3 * row), Tag = "/T", Text = "Former" };
            lblType.Text = "Gewinden";
            Text = "Gewinden";
            Name = "ScrewForm";
            Controls.AddRange(new Control[] { txt_p, txt_g, lbl_p, lbl_g, chk_Cooling, chk_Former });
        }
    }
}
