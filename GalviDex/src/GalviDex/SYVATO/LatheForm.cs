/*
 * Defines the turning ("Drehen") form, built on OperationBaseForm like the other operation forms.
 * It supplies a Lathe calculation and builds a LatheDataIn from ae and D. It shows the tool's
 * CLength and CRadius read-only and, after the base calculation, a marker based on D. Instances
 * come only from GetInstance, which goes through SingletonOperationBaseForm.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.Base.UI.Controls;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;
using System.Windows.Forms.VisualStyles;

namespace GalviDex.SYVATO
{
    public class LatheForm : OperationBaseForm
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lbl_CLen;
        private GalviDex.Base.UI.Controls.BGFloatTextBox txt_ae;
        private System.Windows.Forms.Label lbl_CRad;
        private System.Windows.Forms.TextBox txt_CLen;
        private System.Windows.Forms.TextBox txt_CRad;
        private System.Windows.Forms.Label lbl_CLen_Units;
        private System.Windows.Forms.Label lbl_CRad_Units;
        private System.Windows.Forms.TextBox txt_BisD;

        public static LatheForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<LatheForm>.GetInstance(cutting); }

        private LatheForm()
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

            cuttingOper = new Lathe(wtdp);

            return cuttingOper;
        }

        protected override CuttingDataIn GetCuttingDataIn()
        {
            
            CuttingDataIn cuttingDataIn;

            // Both values are parsed with the current culture, so an empty or non-numeric ae or D
            // throws FormatException.
            cuttingDataIn = new LatheDataIn( Convert.ToSingle( txt_ae.Text ),
                                             Convert.ToSingle( txt_D.Text )
                                            );
            return cuttingDataIn;
        }

        protected override void InitializeInputDataFields()
        {
            // The base fields are prepared first, then an empty ae defaults to "0".
            base.InitializeInputDataFields();
            
            if (txt_ae.Text == "")
            {
                txt_ae.Text = "0";
            }
        }

        protected override void UpdateTypeRelevantFields()
        {
            // CLength and CRadius are formatted with the current culture so they match how the
            // input boxes are read. Both are refreshed from the current tool on each call.
            txt_CLen.Text = CutOperation.ToolOrPart.CLength.ToString( CultureInfo.CurrentCulture );
            txt_CRad.Text = CutOperation.ToolOrPart.CRadius.ToString( CultureInfo.CurrentCulture );
        }

        protected override void CheckDataFields()
        {
            Exception valError;

            // validate data for this cutting process

            valError = txt_ae.Validate() as Exception;
            // ae is checked before the base fields. A failure throws a WTE0Exception that wraps
            // the validation error.
            if (valError != null)
            {
                throw new WTE0Exception(String.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "b"), valError);
            }

            base.CheckDataFields();
        }

        protected override void Calc()
        {
            base.Calc();
            // Only a D strictly above 150 shows "(150)". D = 200 gives "(150)", and D = 150 gives
            // a single space.
            txt_BisD.Text = CutDataIn.D > 150 ? "(150)" : " ";
        }
        protected override void UpdateValuesForSave(CutData cutData)
        {
            base.UpdateValuesForSave(cutData);

            // Adds ae to the values the base writes into cutData.
            cutData.ae = txt_ae.GetValue();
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
        /// The added controls are pushed to the front of the z-order in the order of the
        /// SetChildIndex calls, so txt_BisD ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LatheForm));
            this.lbl_CLen = new System.Windows.Forms.Label();
            this.txt_ae = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            this.lbl_CRad = new System.Windows.Forms.Label();
            this.txt_CLen = new System.Windows.Forms.TextBox();
            this.txt_CRad = new System.Windows.Forms.TextBox();
            this.lbl_CLen_Units = new System.Windows.Forms.Label();
            this.lbl_CRad_Units = new System.Windows.Forms.Label();
            this.txt_BisD = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            this.SuspendLayout();
            //
            // picbox_Operation
            //
            this.picbox_Operation.Image = ((System.Drawing.Image)(resources.GetObject("picbox_Operation.Image")));
            this.picbox_Operation.Size = new System.Drawing.Size(126, 112);
            this.picbox_Operation.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            //
            // lblType
            //
            this.lblType.Size = new System.Drawing.Size(70, 22);
            this.lblType.Text = "Drehen";
            //
            // lbl_D
            //
            this.lbl_D.Location = new System.Drawing.Point(361, 242);
            //
            // txt_D
            //
            this.txt_D.Location = new System.Drawing.Point(268, 239);
            //
            // lbl_CLen
            //
            this.lbl_CLen.AutoSize = true;
            this.lbl_CLen.Location = new System.Drawing.Point(361, 271);
            this.lbl_CLen.Name = "lbl_CLen";
            this.lbl_CLen.Size = new System.Drawing.Size(84, 13);
            this.lbl_CLen.TabIndex = 54;
            this.lbl_CLen.Tag = "/T";
            this.lbl_CLen.Text = "Schnittbreite b <";
            //
            // txt_ae
            //
            this.txt_ae.Location = new System.Drawing.Point(268, 268);
            this.txt_ae.Name = "txt_ae";
            this.txt_ae.Size = new System.Drawing.Size(75, 20);
            this.txt_ae.TabIndex = 53;
            //
            // lbl_CRad
            //
            this.lbl_CRad.AutoSize = true;
            this.lbl_CRad.Location = new System.Drawing.Point(361, 293);
            this.lbl_CRad.Name = "lbl_CRad";
            this.lbl_CRad.Size = new System.Drawing.Size(89, 13);
            this.lbl_CRad.TabIndex = 57;
            this.lbl_CRad.Tag = "/T";
            this.lbl_CRad.Text = "Schneidenradius:";
            //
            // txt_CLen
            //
            this.txt_CLen.BackColor = System.Drawing.SystemColors.Control;
            this.txt_CLen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_CLen.Location = new System.Drawing.Point(452, 268);
            this.txt_CLen.Name = "txt_CLen";
            this.txt_CLen.ReadOnly = true;
            this.txt_CLen.Size = new System.Drawing.Size(72, 20);
            this.txt_CLen.TabIndex = 58;
            //
            // txt_CRad
            //
            this.txt_CRad.BackColor = System.Drawing.SystemColors.Control;
            this.txt_CRad.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_CRad.Location = new System.Drawing.Point(452, 290);
            this.txt_CRad.Name = "txt_CRad";
            this.txt_CRad.ReadOnly = true;
            this.txt_CRad.Size = new System.Drawing.Size(72, 20);
            this.txt_CRad.TabIndex = 59;
            //
            // lbl_CLen_Units
            //
            this.lbl_CLen_Units.AutoSize = true;
            this.lbl_CLen_Units.Location = new System.Drawing.Point(527, 271);
            this.lbl_CLen_Units.Name = "lbl_CLen_Units";
            this.lbl_CLen_Units.Size = new System.Drawing.Size(23, 13);
            this.lbl_CLen_Units.TabIndex = 60;
            this.lbl_CLen_Units.Text = "mm";
            //
            // lbl_CRad_Units
            //
            this.lbl_CRad_Units.AutoSize = true;
            this.lbl_CRad_Units.Location = new System.Drawing.Point(527, 293);
            this.lbl_CRad_Units.Name = "lbl_CRad_Units";
            this.lbl_CRad_Units.Size = new System.Drawing.Size(23, 13);
            this.lbl_CRad_Units.TabIndex = 61;
            this.lbl_CRad_Units.Text = "mm";
            //
            // txt_BisD
            //
            this.txt_BisD.BackColor = System.Drawing.SystemColors.Control;
            this.txt_BisD.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_BisD.Location = new System.Drawing.Point(452, 240);
            this.txt_BisD.Name = "txt_BisD";
            this.txt_BisD.ReadOnly = true;
            this.txt_BisD.Size = new System.Drawing.Size(72, 20);
            this.txt_BisD.TabIndex = 62;
            //
            // LatheForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 485);
            this.Controls.Add(this.txt_BisD);
            this.Controls.Add(this.lbl_CRad_Units);
            this.Controls.Add(this.lbl_CLen_Units);
            this.Controls.Add(this.txt_CRad);
            this.Controls.Add(this.txt_CLen);
            this.Controls.Add(this.lbl_CRad);
            this.Controls.Add(this.lbl_CLen);
            this.Controls.Add(this.txt_ae);
            this.Name = "LatheForm";
            this.Text = "Drehen";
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
            this.Controls.SetChildIndex(this.txt_ae, 0);
            this.Controls.SetChildIndex(this.lbl_CLen, 0);
            this.Controls.SetChildIndex(this.lbl_CRad, 0);
            this.Controls.SetChildIndex(this.txt_CLen, 0);
            this.Controls.SetChildIndex(this.txt_CRad, 0);
            this.Controls.SetChildIndex(this.lbl_CLen_Units, 0);
            this.Controls.SetChildIndex(this.lbl_CRad_Units, 0);
            this.Controls.SetChildIndex(this.txt_BisD, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
