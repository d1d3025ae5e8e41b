/*
 * Defines the boring ("Ausbohren") operation form, a subclass of OperationBaseForm that fills in
 * the base form's override points for this operation. It supplies a Drillout calculation object
 * and builds a DrilloutDataIn from ap, D, the teeth count and the long-tool checkbox. Its own
 * fields are validated before the base fields. After the base calculation runs, it shows the edge
 * radius from the output and a D marker. Callers get an instance through GetInstance, because the
 * constructor is private.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;

namespace GalviDex.SYVATO
{
    public class DrilloutForm : OperationBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_pic_ap;
        private System.Windows.Forms.Label lbl_pic_D;
        private System.Windows.Forms.Label lbl_ap;
        private GalviDex.Base.UI.Controls.BGFloatTextBox txt_ap;
        private System.Windows.Forms.TextBox txt_BisD;
        private System.Windows.Forms.Label lbl_teeth;
        private GalviDex.Base.UI.Controls.BGIntTextBox txt_teeth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txt_Schneidenradius;
        private System.Windows.Forms.CheckBox chk_IsLong;

        /// <summary>
        /// Hands the operation to SingletonOperationBaseForm, which creates or returns the form.
        /// The private constructor rules out `new` from outside.
        /// </summary>
        public static DrilloutForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<DrilloutForm>.GetInstance(cutting); }

        private DrilloutForm()
            : base()
        {
            InitializeComponent();
        }

        //
        // überschriebene Methoden
        //

        protected override GalviDex.CutCalc.CuttingOperation GetCuttingOperation( WTDataProvider wtdp )
        {
            CuttingOperation cuttingOper;

            cuttingOper = new CutCalc.Drillout(wtdp);

            return cuttingOper;
        }

        protected override CuttingDataIn GetCuttingDataIn()
        {
            CuttingDataIn cuttingDataIn;

            // Convert.ToSingle and Convert.ToInt32 parse with the current culture and throw
            // FormatException on text that is empty or not numeric.
            cuttingDataIn = new DrilloutDataIn( Convert.ToSingle( txt_ap.Text ),
                                                Convert.ToSingle( txt_D.Text ),
                                                Convert.ToInt32( txt_teeth.Text ),
                                                chk_IsLong.Checked);

            return cuttingDataIn;
        }

        protected override void InitializeInputDataFields()
        {
            // The base fields are prepared first, then only empty inputs get defaults: ap becomes
            // "0" and teeth becomes "1". Values already entered are kept.
            base.InitializeInputDataFields();

            if (txt_ap.Text == "")
            {
                txt_ap.Text = "0";
            }
            if (txt_teeth.Text == "")
            {
                txt_teeth.Text = "1";
            }
        }

        protected override void UpdateTypeRelevantFields()
        {
            // A tool with Teeth == 0 shows "1", so z never starts at zero. For example, Teeth = 3
            // shows "3".
            txt_teeth.Text = (CutOperation.ToolOrPart.Teeth == 0) ? "1" : CutOperation.ToolOrPart.Teeth.ToString();
        }

        protected override void CheckDataFields()
        {
            Exception valError;

            // validate data for this cutting process

            valError = txt_ap.Validate() as Exception;
            // Subclass fields are checked before base.CheckDataFields. The first failing field
            // throws a WTE0Exception that wraps the validation error, so later fields are not
            // checked.
            if (valError != null)
            {
                throw new WTE0Exception(String.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "L"), valError);
            }

            valError = txt_teeth.Validate() as Exception;
            if (valError != null)
            {
                throw new WTE0Exception(String.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "z"), valError);
            }

            base.CheckDataFields();
        }

        protected override void Calc()
        {
            base.Calc();

            // The cast expects base.Calc to have left a DrilloutDataOut in CutDataOut; any other
            // type throws InvalidCastException.
            txt_Schneidenradius.Text = ((DrilloutDataOut)CutDataOut).SchneidenRadius.ToString();
            // Only a D strictly above 100 shows "(100)". D = 120 gives "(100)", while D = 100
            // gives a single space that clears the box.
            txt_BisD.Text = CutDataIn.D > 100 ? "(100)" : " ";
        }

        protected override void UpdateValuesForSave(CutData cutData)
        {
            base.UpdateValuesForSave(cutData);
            
            // Adds ap to the values the base writes into cutData.
            cutData.ap= txt_ap.GetValue();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each SetChildIndex(…, 0) call moves a control to the front of the z-order. The control
        /// placed last, chk_IsLong, ends up on top.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrilloutForm));
            this.lbl_pic_ap = new System.Windows.Forms.Label();
            this.lbl_pic_D = new System.Windows.Forms.Label();
            this.lbl_ap = new System.Windows.Forms.Label();
            this.txt_ap = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            this.txt_BisD = new System.Windows.Forms.TextBox();
            this.lbl_teeth = new System.Windows.Forms.Label();
            this.txt_teeth = new GalviDex.Base.UI.Controls.BGIntTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txt_Schneidenradius = new System.Windows.Forms.TextBox();
            this.chk_IsLong = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            this.SuspendLayout();
            //
            // picbox_Operation
            //
            this.picbox_Operation.Image = ((System.Drawing.Image)(resources.GetObject("picbox_Operation.Image")));
            this.picbox_Operation.Size = new System.Drawing.Size(132, 113);
            this.picbox_Operation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            //
            // lblType
            //
            this.lblType.Size = new System.Drawing.Size(98, 22);
            this.lblType.Text = "Ausbohren";
            //
            // lbl_D
            //
            this.lbl_D.Location = new System.Drawing.Point(338, 245);
            //
            // txt_D
            //
            this.txt_D.Size = new System.Drawing.Size(64, 20);
            //
            // lbl_pic_ap
            //
            this.lbl_pic_ap.AutoSize = true;
            this.lbl_pic_ap.BackColor = System.Drawing.Color.Blue;
            this.lbl_pic_ap.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_ap.Location = new System.Drawing.Point(220, 322);
            this.lbl_pic_ap.Name = "lbl_pic_ap";
            this.lbl_pic_ap.Size = new System.Drawing.Size(19, 13);
            this.lbl_pic_ap.TabIndex = 56;
            this.lbl_pic_ap.Text = "ap";
            //
            // lbl_pic_D
            //
            this.lbl_pic_D.AutoSize = true;
            this.lbl_pic_D.BackColor = System.Drawing.Color.White;
            this.lbl_pic_D.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_D.Location = new System.Drawing.Point(191, 265);
            this.lbl_pic_D.Name = "lbl_pic_D";
            this.lbl_pic_D.Size = new System.Drawing.Size(15, 13);
            this.lbl_pic_D.TabIndex = 55;
            this.lbl_pic_D.Text = "D";
            //
            // lbl_ap
            //
            this.lbl_ap.AutoSize = true;
            this.lbl_ap.Location = new System.Drawing.Point(338, 270);
            this.lbl_ap.Name = "lbl_ap";
            this.lbl_ap.Size = new System.Drawing.Size(79, 13);
            this.lbl_ap.TabIndex = 54;
            this.lbl_ap.Tag = "/T";
            this.lbl_ap.Text = "Eingriffstiefe ap";
            //
            // txt_ap
            //
            this.txt_ap.Location = new System.Drawing.Point(268, 267);
            this.txt_ap.Name = "txt_ap";
            this.txt_ap.Size = new System.Drawing.Size(64, 20);
            this.txt_ap.TabIndex = 53;
            //
            // txt_BisD
            //
            this.txt_BisD.BackColor = System.Drawing.SystemColors.Control;
            this.txt_BisD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_BisD.Location = new System.Drawing.Point(424, 242);
            this.txt_BisD.Name = "txt_BisD";
            this.txt_BisD.ReadOnly = true;
            this.txt_BisD.Size = new System.Drawing.Size(64, 20);
            this.txt_BisD.TabIndex = 51;
            //
            // lbl_teeth
            //
            this.lbl_teeth.AutoSize = true;
            this.lbl_teeth.Location = new System.Drawing.Point(338, 295);
            this.lbl_teeth.Name = "lbl_teeth";
            this.lbl_teeth.Size = new System.Drawing.Size(90, 13);
            this.lbl_teeth.TabIndex = 58;
            this.lbl_teeth.Tag = "/T";
            this.lbl_teeth.Text = "Anz. Schneiden z";
            //
            // txt_teeth
            //
            this.txt_teeth.Location = new System.Drawing.Point(268, 292);
            this.txt_teeth.Name = "txt_teeth";
            this.txt_teeth.Size = new System.Drawing.Size(64, 20);
            this.txt_teeth.TabIndex = 57;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(477, 270);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(86, 13);
            this.label1.TabIndex = 60;
            this.label1.Tag = "/T";
            this.label1.Text = "Schneidenradius";
            //
            // txt_Schneidenradius
            //
            this.txt_Schneidenradius.BackColor = System.Drawing.SystemColors.Control;
            this.txt_Schneidenradius.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Schneidenradius.Location = new System.Drawing.Point(563, 267);
            this.txt_Schneidenradius.Name = "txt_Schneidenradius";
            this.txt_Schneidenradius.ReadOnly = true;
            this.txt_Schneidenradius.Size = new System.Drawing.Size(64, 20);
            this.txt_Schneidenradius.TabIndex = 59;
            //
            // chk_IsLong
            //
            this.chk_IsLong.AutoSize = true;
            this.chk_IsLong.Location = new System.Drawing.Point(319, 318);
            this.chk_IsLong.Name = "chk_IsLong";
            this.chk_IsLong.Size = new System.Drawing.Size(155, 17);
            this.chk_IsLong.TabIndex = 61;
            this.chk_IsLong.Tag = "/T";
            this.chk_IsLong.Text = "langes Werkzeug (L/D > 4)";
            this.chk_IsLong.UseVisualStyleBackColor = true;
            //
            // DrilloutForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 485);
            this.Controls.Add(this.chk_IsLong);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Schneidenradius);
            this.Controls.Add(this.lbl_teeth);
            this.Controls.Add(this.txt_teeth);
            this.Controls.Add(this.lbl_pic_ap);
            this.Controls.Add(this.lbl_pic_D);
            this.Controls.Add(this.lbl_ap);
            this.Controls.Add(this.txt_ap);
            this.Controls.Add(this.txt_BisD);
            this.Name = "DrilloutForm";
            this.Text = "Ausbohren";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.txt_Sort, 0);
            this.Controls.SetChildIndex(this.txt_D, 0);
            this.Controls.SetChildIndex(this.lbl_D, 0);
            this.Controls.SetChildIndex(this.txt_Quality, 0);
            this.Controls.SetChildIndex(this.lblSchneidstoff, 0);
            this.Controls.SetChildIndex(this.txt_Bemerkung, 0);
            this.Controls.SetChildIndex(this.lbl_S_Units, 0);
            this.Controls.SetChildIndex(this.txt_Descript, 0);
            this.Controls.SetChildIndex(this.txt_Design, 0);
            this.Controls.SetChildIndex(this.btnChangeMat, 0);
            this.Controls.SetChildIndex(this.txt_Description, 0);
            this.Controls.SetChildIndex(this.txt_Nr, 0);
            this.Controls.SetChildIndex(this.cbo_Schneidstoff, 0);
            this.Controls.SetChildIndex(this.lbl_Vc_Units, 0);
            this.Controls.SetChildIndex(this.txt_Beschreibung, 0);
            this.Controls.SetChildIndex(this.lbl_fz_Units, 0);
            this.Controls.SetChildIndex(this.lbl_F_Units, 0);
            this.Controls.SetChildIndex(this.txt_fz, 0);
            this.Controls.SetChildIndex(this.txt_Smax, 0);
            this.Controls.SetChildIndex(this.txt_S, 0);
            this.Controls.SetChildIndex(this.txt_F, 0);
            this.Controls.SetChildIndex(this.txt_Vc, 0);
            this.Controls.SetChildIndex(this.btnCalc, 0);
            this.Controls.SetChildIndex(this.picbox_Operation, 0);
            this.Controls.SetChildIndex(this.lblType, 0);
            this.Controls.SetChildIndex(this.wtMasterDataFooter, 0);
            this.Controls.SetChildIndex(this.wtMasterDataHeader, 0);
            this.Controls.SetChildIndex(this.txt_BisD, 0);
            this.Controls.SetChildIndex(this.txt_ap, 0);
            this.Controls.SetChildIndex(this.lbl_ap, 0);
            this.Controls.SetChildIndex(this.lbl_pic_D, 0);
            this.Controls.SetChildIndex(this.lbl_pic_ap, 0);
            this.Controls.SetChildIndex(this.txt_teeth, 0);
            this.Controls.SetChildIndex(this.lbl_teeth, 0);
            this.Controls.SetChildIndex(this.txt_Schneidenradius, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.chk_IsLong, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
