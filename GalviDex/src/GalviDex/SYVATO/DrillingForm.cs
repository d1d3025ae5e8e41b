/*
 * Provides a drilling operation form and a generic per-type cache that keeps one live instance of
 * such a form. GetInstance creates the form through its private constructor, calls Initialize with
 * the cutting operation, and reuses that form until it is disposed. The form supplies a Drilling
 * calculator and builds DrillingDataIn from txt_ap, txt_D and the cooling checkbox. It also
 * validates and saves txt_ap, and marks diameters above 80 after each calculation.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base.UI.Controls;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;

namespace GalviDex.SYVATO
{
    public static class SingletonOperationBaseForm<T> where T : OperationBaseForm
    {
        static SingletonOperationBaseForm()
        {
        }

        private static T Instance;

        /// <summary>
        /// The cutting argument is used only when a new form is created. Later calls return the
        /// existing form as it is, even if a different operation is passed.
        /// </summary>
        public static T GetInstance(CuttingOperation cutting)
        {
            if (Instance == null || Instance.IsDisposed)
            {
                // CreateInstance with NonPublic reaches a private parameterless constructor, such
                // as the one DrillingForm declares.
                Instance = typeof(T).InvokeMember(typeof(T).Name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.CreateInstance, null, null, null) as T;
                Instance.Initialize(cutting);
            }

            return Instance;
        }
    }

    public class DrillingForm : OperationBaseForm
    {
        private IContainer components;
        private BGFloatTextBox txt_ap;
        private Label lbl_ap;
        private PictureBox picbox_IK;
        private CheckBox chk_Cooling;
        private Label lbl_pic_D;
        private Label lbl_pic_L;
        protected TextBox txt_BisD;

        public static DrillingForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<DrillingForm>.GetInstance(cutting); }

        private DrillingForm()
        {
            InitializeComponent();
        }

        protected override CuttingOperation GetCuttingOperation(GalviDex.Base.WTDataProvider wtdp)
        {
            return new Drilling(wtdp);
        }

        protected override CuttingDataIn GetCuttingDataIn()
        {

            // Convert.ToSingle throws on text that is not a number. An empty txt_ap would throw
            // here, which InitializeInputDataFields avoids by writing "0" into it.
            return new DrillingDataIn(Convert.ToSingle(this.txt_ap.Text), Convert.ToSingle(txt_D.Text), chk_Cooling.Checked);
        }

        protected override void InitializeInputDataFields()
        {
            base.InitializeInputDataFields();

            if (txt_ap.Text == "")
            {
                txt_ap.Text = "0";
            }
        }

        protected override void CheckDataFields()
        {
            // txt_ap is checked before the base checks, so its error, labelled "L", is reported
            // first.
            Exception validationError = txt_ap.Validate() as Exception;
            if (validationError != null)
            {
                throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(8, "Value is not set properly: {0}"), "L"), validationError);
            }

            base.CheckDataFields();
        }

        protected override void Calc()
        {
            base.Calc();

            // For example, D = 100 shows "(80)", while D = 80 or less writes a single space.
            if (this.CutDataIn.D > 80)
                this.txt_BisD.Text = "(80)";
            else
                this.txt_BisD.Text = " ";
        }

        protected override void UpdateValuesForSave(CutData cutData)
        {
            base.UpdateValuesForSave(cutData);
            cutData.ap = this.txt_ap.GetValue();
        }

        #region Windows Form Designer generated

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       
        /// <summary>
        /// SetChildIndex(..., 0) moves each control to the front in turn, so the control listed
        /// last ends up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DrillingForm));
            this.txt_ap = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            this.lbl_ap = new System.Windows.Forms.Label();
            this.picbox_IK = new System.Windows.Forms.PictureBox();
            this.chk_Cooling = new System.Windows.Forms.CheckBox();
            this.lbl_pic_D = new System.Windows.Forms.Label();
            this.lbl_pic_L = new System.Windows.Forms.Label();
            this.txt_BisD = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_IK)).BeginInit();
            this.SuspendLayout();
            // 
            // txt_Nr
            // 
            this.txt_Nr.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Description
            // 
            this.txt_Description.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Quality
            // 
            this.txt_Quality.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Bemerkung
            // 
            this.txt_Bemerkung.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Descript
            // 
            this.txt_Descript.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Design
            // 
            this.txt_Design.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Beschreibung
            // 
            this.txt_Beschreibung.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.txt_Beschreibung.Size = new System.Drawing.Size(311, 86);
            // 
            // picbox_Operation
            // 
            this.picbox_Operation.Image = ((System.Drawing.Image)(resources.GetObject("picbox_Operation.Image")));
            this.picbox_Operation.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.picbox_Operation.Size = new System.Drawing.Size(144, 120);
            // 
            // cbo_Schneidstoff
            // 
            this.cbo_Schneidstoff.Location = new System.Drawing.Point(355, 251);
            this.cbo_Schneidstoff.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            // 
            // lblType
            // 
            this.lblType.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.lblType.Size = new System.Drawing.Size(80, 26);
            this.lblType.Text = "Bohren";
            // 
            // txt_Vc
            // 
            this.txt_Vc.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_fz
            // 
            this.txt_fz.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_S
            // 
            this.txt_S.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_F
            // 
            this.txt_F.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Smax
            // 
            this.txt_Smax.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // btnCalc
            // 
            this.btnCalc.Location = new System.Drawing.Point(355, 481);
            this.btnCalc.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            // 
            // lbl_D
            // 
            this.lbl_D.Location = new System.Drawing.Point(481, 302);
            this.lbl_D.Margin = new System.Windows.Forms.Padding(7, 0, 7, 0);
            // 
            // txt_D
            // 
            this.txt_D.Location = new System.Drawing.Point(355, 298);
            this.txt_D.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // txt_Sort
            // 
            this.txt_Sort.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            // 
            // wtMasterDataFooter
            // 
            this.wtMasterDataFooter.Location = new System.Drawing.Point(0, 672);
            this.wtMasterDataFooter.Size = new System.Drawing.Size(1119, 37);
            // 
            // wtMasterDataHeader
            // 
            this.wtMasterDataHeader.Size = new System.Drawing.Size(1119, 91);
            // 
            // txt_ap
            // 
            this.txt_ap.Location = new System.Drawing.Point(355, 342);
            this.txt_ap.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txt_ap.Name = "txt_ap";
            this.txt_ap.TabIndex = 26;
            this.txt_ap.Size = new System.Drawing.Size(99, 22);
            this.txt_ap.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbl_ap
            // 
            this.lbl_ap.AutoSize = true;
            this.lbl_ap.Location = new System.Drawing.Point(481, 346);
            this.lbl_ap.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_ap.Name = "lbl_ap";
            this.lbl_ap.Size = new System.Drawing.Size(109, 16);
            this.lbl_ap.TabIndex = 27;
            this.lbl_ap.Tag = "/T";
            this.lbl_ap.Text = "Bohrungslange L";
            // 
            // picbox_IK
            // 
            this.picbox_IK.Image = ((System.Drawing.Image)(resources.GetObject("picbox_IK.Image")));
            this.picbox_IK.Location = new System.Drawing.Point(355, 402);
            this.picbox_IK.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.picbox_IK.Name = "picbox_IK";
            this.picbox_IK.Size = new System.Drawing.Size(31, 36);
            this.picbox_IK.TabIndex = 28;
            this.picbox_IK.TabStop = false;
            // 
            // chk_Cooling
            // 
            this.chk_Cooling.AutoSize = true;
            this.chk_Cooling.Location = new System.Drawing.Point(396, 412);
            this.chk_Cooling.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.chk_Cooling.Name = "chk_Cooling";
            this.chk_Cooling.Size = new System.Drawing.Size(44, 20);
            this.chk_Cooling.TabIndex = 29;
            this.chk_Cooling.Tag = "/T";
            this.chk_Cooling.Text = "i.K.";
            this.chk_Cooling.UseVisualStyleBackColor = true;
            // 
            // lbl_pic_D
            // 
            this.lbl_pic_D.AutoSize = true;
            this.lbl_pic_D.BackColor = System.Drawing.Color.White;
            this.lbl_pic_D.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_D.Location = new System.Drawing.Point(255, 326);
            this.lbl_pic_D.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_pic_D.Name = "lbl_pic_D";
            this.lbl_pic_D.Size = new System.Drawing.Size(18, 16);
            this.lbl_pic_D.TabIndex = 45;
            this.lbl_pic_D.Text = "D";
            // 
            // lbl_pic_L
            // 
            this.lbl_pic_L.AutoSize = true;
            this.lbl_pic_L.BackColor = System.Drawing.Color.Teal;
            this.lbl_pic_L.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_L.Location = new System.Drawing.Point(291, 386);
            this.lbl_pic_L.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbl_pic_L.Name = "lbl_pic_L";
            this.lbl_pic_L.Size = new System.Drawing.Size(15, 16);
            this.lbl_pic_L.TabIndex = 46;
            this.lbl_pic_L.Text = "L";
            // 
            // txt_BisD
            // 
            this.txt_BisD.BackColor = System.Drawing.SystemColors.Control;
            this.txt_BisD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_BisD.Enabled = false;
            this.txt_BisD.Location = new System.Drawing.Point(657, 298);
            this.txt_BisD.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.txt_BisD.Name = "txt_BisD";
            this.txt_BisD.Size = new System.Drawing.Size(133, 22);
            this.txt_BisD.TabIndex = 47;
            // 
            // DrillingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1119, 709);
            this.Controls.Add(this.txt_BisD);
            this.Controls.Add(this.lbl_pic_L);
            this.Controls.Add(this.lbl_pic_D);
            this.Controls.Add(this.lbl_ap);
            this.Controls.Add(this.txt_ap);
            this.Controls.Add(this.chk_Cooling);
            this.Controls.Add(this.picbox_IK);
            this.Margin = new System.Windows.Forms.Padding(7, 6, 7, 6);
            this.MaximumSize = new System.Drawing.Size(1137, 753);
            this.MinimumSize = new System.Drawing.Size(1137, 753);
            this.Name = "DrillingForm";
            this.Text = "Bohren";
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.txt_Sort, 0);
            this.Controls.SetChildIndex(this.txt_D, 0);
            this.Controls.SetChildIndex(this.lbl_D, 0);
            this.Controls.SetChildIndex(this.txt_Quality, 0);
            this.Controls.SetChildIndex(this.lblSchneidstoff, 0);
            this.Controls.SetChildIndex(this.txt_Bemerkung, 0);
            this.Controls.SetChildIndex(this.txt_Descript, 0);
            this.Controls.SetChildIndex(this.txt_Design, 0);
            this.Controls.SetChildIndex(this.btnChangeMat, 0);
            this.Controls.SetChildIndex(this.txt_Description, 0);
            this.Controls.SetChildIndex(this.txt_Nr, 0);
            this.Controls.SetChildIndex(this.lbl_S_Units, 0);
            this.Controls.SetChildIndex(this.cbo_Schneidstoff, 0);
            this.Controls.SetChildIndex(this.txt_Beschreibung, 0);
            this.Controls.SetChildIndex(this.lbl_Vc_Units, 0);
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
            this.Controls.SetChildIndex(this.picbox_IK, 0);
            this.Controls.SetChildIndex(this.chk_Cooling, 0);
            this.Controls.SetChildIndex(this.txt_ap, 0);
            this.Controls.SetChildIndex(this.lbl_ap, 0);
            this.Controls.SetChildIndex(this.lbl_pic_D, 0);
            this.Controls.SetChildIndex(this.wtMasterDataFooter, 0);
            this.Controls.SetChildIndex(this.wtMasterDataHeader, 0);
            this.Controls.SetChildIndex(this.lbl_pic_L, 0);
            this.Controls.SetChildIndex(this.txt_BisD, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_IK)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
