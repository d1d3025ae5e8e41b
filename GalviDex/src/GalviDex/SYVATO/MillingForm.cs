/*
 * Collects the milling inputs (ap, ae, D, number of cutting edges z and the HSC flag) on top of
 * the shared controls of OperationBaseForm, which calls the overrides below. CheckDataFields
 * validates ap, ae and z before the base checks run. GetCuttingDataIn turns the text fields into a
 * MillingDataIn for the Milling operation. Calc adds a diameter marker after the base calculation,
 * and UpdateValuesForSave copies the three milling values into the CutData being saved.
 */
using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;

namespace GalviDex.SYVATO
{
    /// <summary>
    /// Calculation form for operation milling
    /// </summary>
    public class MillingForm : OperationBaseForm
    {
        #region Constructor, Destructor

        /// <summary>
        /// initializes component
        /// </summary>
        public static MillingForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<MillingForm>.GetInstance(cutting); }

        /// <summary>
        /// Private, so code outside the class cannot call new MillingForm() and has to use
        /// GetInstance.
        /// </summary>
        private MillingForm()
        {
            InitializeComponent();
        }

        #endregion

        #region CalcBase

        protected override CuttingOperation GetCuttingOperation(WTDataProvider wtdp)
        {
            return new Milling(wtdp);
        }

        protected override CuttingDataIn GetCuttingDataIn()
        {
            // Convert.ToSingle and Convert.ToInt32 parse with the current culture and throw on
            // text they cannot read. The argument order ap, ae, D, teeth, HSC must match the
            // MillingDataIn constructor.
            return new MillingDataIn(Convert.ToSingle(txt_ap.Text),
                                      Convert.ToSingle(txt_ae.Text),
                                      Convert.ToSingle(txt_D.Text),
                                      Convert.ToInt32(txt_teeth.Text),
                                      chk_HSC.Checked);
        }

        protected override void InitializeInputDataFields()
        {
            base.InitializeInputDataFields();
            // These defaults make sure the conversions in GetCuttingDataIn have a number to read
            // even before the user types anything.
            txt_ae.Text = "0";
            txt_ap.Text = "0";
            txt_teeth.Text = "1";
        }

        #region implements CalcForm

        protected override void UpdateTypeRelevantFields()
        {
            // A count of 0 is shown as "1". For example, Teeth 0 displays "1", while Teeth 4
            // displays "4".
            txt_teeth.Text = CutOperation.ToolOrPart.Teeth == 0 ? "1" : CutOperation.ToolOrPart.Teeth.ToString();
        }

        protected override void CheckDataFields()
        {
            // The first field that fails throws, so later fields are not checked. Message 8 falls
            // back to the English text, and the teeth field is reported as "z".
            Exception ex = txt_ap.Validate() as Exception;
            if (ex != null) throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "ap"), ex);

            ex = txt_ae.Validate() as Exception;
            if (ex != null) throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "ae"), ex);

            ex = txt_teeth.Validate() as Exception;
            if (ex != null) throw new WTE0Exception(String.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "z"), ex);

            base.CheckDataFields();
        }

        protected override void Calc()
        {
            base.Calc();
            // This runs after base.Calc. For example, D = 160 shows "(150)", while D = 150 shows a
            // single space, which clears any earlier marker.
            txt_BisD.Text = (CutDataIn.D > 150) ? "(150)" : " ";
        }

        protected override void UpdateValuesForSave(CutData cutData)
        {
            base.UpdateValuesForSave(cutData);
            cutData.ap = txt_ap.GetValue();
            cutData.ae = txt_ae.GetValue();
            cutData.Teeth = txt_teeth.GetValue();
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// initializes components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MillingForm));
            this.chk_HSC = new System.Windows.Forms.CheckBox();
            this.lbl_teeth = new System.Windows.Forms.Label();
            this.txt_teeth = new GalviDex.Base.UI.Controls.BGIntTextBox();
            this.lbl_pic_ae = new System.Windows.Forms.Label();
            this.lbl_pic_D = new System.Windows.Forms.Label();
            this.lbl_ap = new System.Windows.Forms.Label();
            this.txt_ap = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            this.txt_BisD = new System.Windows.Forms.TextBox();
            this.lbl_ae = new System.Windows.Forms.Label();
            this.txt_ae = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            this.SuspendLayout();
            this.picbox_Operation.Image = ((System.Drawing.Image)(resources.GetObject("picbox_Operation.Image")));
            this.lblType.Size = new System.Drawing.Size(67, 22);
            this.lblType.Text = "Fräsen";
            this.lbl_D.Location = new System.Drawing.Point(338, 246);
            this.txt_D.Location = new System.Drawing.Point(268, 241);
            this.txt_D.Size = new System.Drawing.Size(64, 20);
            // 
            // chk_HSC
            // 
            this.chk_HSC.AutoSize = true;
            this.chk_HSC.Location = new System.Drawing.Point(319, 324);
            this.chk_HSC.Name = "chk_HSC";
            this.chk_HSC.Size = new System.Drawing.Size(48, 17);
            this.chk_HSC.TabIndex = 71;
            this.chk_HSC.Text = "HSC";
            this.chk_HSC.UseVisualStyleBackColor = true;
            // 
            // lbl_teeth
            // 
            this.lbl_teeth.AutoSize = true;
            this.lbl_teeth.Location = new System.Drawing.Point(338, 307);
            this.lbl_teeth.Name = "lbl_teeth";
            this.lbl_teeth.Size = new System.Drawing.Size(90, 13);
            this.lbl_teeth.TabIndex = 70;
            this.lbl_teeth.Tag = "/T";
            this.lbl_teeth.Text = "Anz. Schneiden z";
            // 
            // txt_teeth
            // 
            this.txt_teeth.Location = new System.Drawing.Point(268, 304);
            this.txt_teeth.Name = "txt_teeth";
            this.txt_teeth.Size = new System.Drawing.Size(64, 20);
            this.txt_teeth.TabIndex = 53;
            // 
            // lbl_pic_ae
            // 
            this.lbl_pic_ae.AutoSize = true;
            this.lbl_pic_ae.BackColor = System.Drawing.Color.Teal;
            this.lbl_pic_ae.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_ae.Location = new System.Drawing.Point(188, 331);
            this.lbl_pic_ae.Name = "lbl_pic_ae";
            this.lbl_pic_ae.Size = new System.Drawing.Size(19, 13);
            this.lbl_pic_ae.TabIndex = 68;
            this.lbl_pic_ae.Text = "ae";
            // 
            // lbl_pic_D
            // 
            this.lbl_pic_D.AutoSize = true;
            this.lbl_pic_D.BackColor = System.Drawing.Color.Silver;
            this.lbl_pic_D.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_D.Location = new System.Drawing.Point(188, 249);
            this.lbl_pic_D.Name = "lbl_pic_D";
            this.lbl_pic_D.Size = new System.Drawing.Size(15, 13);
            this.lbl_pic_D.TabIndex = 67;
            this.lbl_pic_D.Text = "D";
            // 
            // lbl_ap
            // 
            this.lbl_ap.AutoSize = true;
            this.lbl_ap.Location = new System.Drawing.Point(338, 286);
            this.lbl_ap.Name = "lbl_ap";
            this.lbl_ap.Size = new System.Drawing.Size(79, 13);
            this.lbl_ap.TabIndex = 66;
            this.lbl_ap.Tag = "/T";
            this.lbl_ap.Text = "Eingriffstiefe ap";
            // 
            // txt_ap
            // 
            this.txt_ap.Location = new System.Drawing.Point(268, 283);
            this.txt_ap.Name = "txt_ap";
            this.txt_ap.Size = new System.Drawing.Size(64, 20);
            this.txt_ap.TabIndex = 52;
            // 
            // txt_BisD
            // 
            this.txt_BisD.BackColor = System.Drawing.SystemColors.Control;
            this.txt_BisD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_BisD.Location = new System.Drawing.Point(429, 242);
            this.txt_BisD.Name = "txt_BisD";
            this.txt_BisD.ReadOnly = true;
            this.txt_BisD.Size = new System.Drawing.Size(64, 20);
            this.txt_BisD.TabIndex = 63;
            // 
            // lbl_ae
            // 
            this.lbl_ae.AutoSize = true;
            this.lbl_ae.Location = new System.Drawing.Point(338, 265);
            this.lbl_ae.Name = "lbl_ae";
            this.lbl_ae.Size = new System.Drawing.Size(85, 13);
            this.lbl_ae.TabIndex = 73;
            this.lbl_ae.Tag = "/T";
            this.lbl_ae.Text = "Eingriffsbreite ae";
            // 
            // txt_ae
            // 
            this.txt_ae.Location = new System.Drawing.Point(268, 262);
            this.txt_ae.Name = "txt_ae";
            this.txt_ae.Size = new System.Drawing.Size(64, 20);
            this.txt_ae.TabIndex = 51;
            // 
            // MillingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 485);
            this.Controls.Add(this.lbl_ae);
            this.Controls.Add(this.txt_ae);
            this.Controls.Add(this.chk_HSC);
            this.Controls.Add(this.lbl_teeth);
            this.Controls.Add(this.txt_teeth);
            this.Controls.Add(this.lbl_pic_ae);
            this.Controls.Add(this.lbl_pic_D);
            this.Controls.Add(this.lbl_ap);
            this.Controls.Add(this.txt_ap);
            this.Controls.Add(this.txt_BisD);
            this.Name = "MillingForm";
            this.Text = "Fräsen";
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
            this.Controls.SetChildIndex(this.lbl_pic_ae, 0);
            this.Controls.SetChildIndex(this.txt_teeth, 0);
            this.Controls.SetChildIndex(this.lbl_teeth, 0);
            this.Controls.SetChildIndex(this.chk_HSC, 0);
            this.Controls.SetChildIndex(this.txt_ae, 0);
            this.Controls.SetChildIndex(this.lbl_ae, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox chk_HSC;
        private System.Windows.Forms.Label lbl_teeth;
        private GalviDex.Base.UI.Controls.BGIntTextBox txt_teeth;
        private System.Windows.Forms.Label lbl_pic_ae;
        private System.Windows.Forms.Label lbl_pic_D;
        private System.Windows.Forms.Label lbl_ap;
        private GalviDex.Base.UI.Controls.BGFloatTextBox txt_ap;
        private System.Windows.Forms.TextBox txt_BisD;
        private System.Windows.Forms.Label lbl_ae;
        private GalviDex.Base.UI.Controls.BGFloatTextBox txt_ae;

        #endregion
    }
}
