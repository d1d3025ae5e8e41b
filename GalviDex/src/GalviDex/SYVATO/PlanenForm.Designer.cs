using GalviDex.Base.UI;
using GalviDex.Base.UI.Controls;

namespace GalviDex.SYVATO
{
    partial class PlanenForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lbl_CLength;
        private System.Windows.Forms.TextBox txt_CLength;
        private System.Windows.Forms.Label lbl_teeth;
        private BGIntTextBox txt_teeth;
        private System.Windows.Forms.Label lbl_pic_ap;
        private System.Windows.Forms.Label lbl_pic_D;
        private System.Windows.Forms.Label lbl_ap;
        private BGFloatTextBox txt_ae;
        private System.Windows.Forms.Label lbl_pic_fz;

        /// <summary>
        /// Initializes the form's components.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanenForm));
            this.lbl_CLength = new System.Windows.Forms.Label();
            this.txt_CLength = new System.Windows.Forms.TextBox();
            this.lbl_teeth = new System.Windows.Forms.Label();
            this.txt_teeth = new BGIntTextBox();
            this.lbl_pic_ap = new System.Windows.Forms.Label();
            this.lbl_pic_D = new System.Windows.Forms.Label();
            this.lbl_ap = new System.Windows.Forms.Label();
            this.txt_ae = new BGFloatTextBox();
            this.lbl_pic_fz = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            this.SuspendLayout();
            // 
            // picbox_Operation
            // 
            this.picbox_Operation.BackColor = System.Drawing.Color.Transparent;
            this.picbox_Operation.Image = (System.Drawing.Image)(resources.GetObject("picbox_Operation.Image"));
            // 
            // lblType
            // 
            this.lblType.Size = new System.Drawing.Size(66, 22);
            this.lblType.Text = "Planen";
            // 
            // lbl_D
            // 
            this.lbl_D.Location = new System.Drawing.Point(338, 242);
            // 
            // txt_D
            // 
            this.txt_D.Location = new System.Drawing.Point(268, 239);
            this.txt_D.Size = new System.Drawing.Size(64, 20);
            // 
            // lbl_CLength
            // 
            this.lbl_CLength.AutoSize = true;
            this.lbl_CLength.Location = new System.Drawing.Point(467, 270);
            this.lbl_CLength.Name = "lbl_CLength";
            this.lbl_CLength.Size = new System.Drawing.Size(90, 13);
            this.lbl_CLength.TabIndex = 70;
            this.lbl_CLength.Tag = "/T";
            this.lbl_CLength.Text = "Max. Eingriffstiefe";
            // 
            // txt_CLength
            // 
            this.txt_CLength.BackColor = System.Drawing.SystemColors.Control;
            this.txt_CLength.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_CLength.Location = new System.Drawing.Point(563, 267);
            this.txt_CLength.Name = "txt_CLength";
            this.txt_CLength.ReadOnly = true;
            this.txt_CLength.Size = new System.Drawing.Size(64, 20);
            this.txt_CLength.TabIndex = 69;
            // 
            // lbl_teeth
            // 
            this.lbl_teeth.AutoSize = true;
            this.lbl_teeth.Location = new System.Drawing.Point(338, 295);
            this.lbl_teeth.Name = "lbl_teeth";
            this.lbl_teeth.Size = new System.Drawing.Size(90, 13);
            this.lbl_teeth.TabIndex = 68;
            this.lbl_teeth.Tag = "/T";
            this.lbl_teeth.Text = "Anz. Schneiden z";
            // 
            // txt_teeth
            // 
            this.txt_teeth.Location = new System.Drawing.Point(268, 292);
            this.txt_teeth.Name = "txt_teeth";
            this.txt_teeth.Size = new System.Drawing.Size(64, 20);
            this.txt_teeth.TabIndex = 67;
            // 
            // lbl_pic_ap
            // 
            this.lbl_pic_ap.AutoSize = true;
            this.lbl_pic_ap.BackColor = System.Drawing.Color.White;
            this.lbl_pic_ap.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_ap.Location = new System.Drawing.Point(221, 315);
            this.lbl_pic_ap.Name = "lbl_pic_ap";
            this.lbl_pic_ap.Size = new System.Drawing.Size(19, 13);
            this.lbl_pic_ap.TabIndex = 66;
            this.lbl_pic_ap.Text = "ap";
            // 
            // lbl_pic_D
            // 
            this.lbl_pic_D.AutoSize = true;
            this.lbl_pic_D.BackColor = System.Drawing.Color.White;
            this.lbl_pic_D.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_D.Location = new System.Drawing.Point(202, 253);
            this.lbl_pic_D.Name = "lbl_pic_D";
            this.lbl_pic_D.Size = new System.Drawing.Size(15, 13);
            this.lbl_pic_D.TabIndex = 65;
            this.lbl_pic_D.Text = "D";
            // 
            // lbl_ap
            // 
            this.lbl_ap.AutoSize = true;
            this.lbl_ap.Location = new System.Drawing.Point(338, 270);
            this.lbl_ap.Name = "lbl_ap";
            this.lbl_ap.Size = new System.Drawing.Size(82, 13);
            this.lbl_ap.TabIndex = 64;
            this.lbl_ap.Tag = "/T";
            this.lbl_ap.Text = "Vorschub fz mm";
            this.lbl_ap.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // txt_ae
            // 
            this.txt_ae.Location = new System.Drawing.Point(268, 267);
            this.txt_ae.Name = "txt_ae";
            this.txt_ae.Size = new System.Drawing.Size(64, 20);
            this.txt_ae.TabIndex = 63;
            // 
            // lbl_pic_fz
            // 
            this.lbl_pic_fz.AutoSize = true;
            this.lbl_pic_fz.BackColor = System.Drawing.Color.White;
            this.lbl_pic_fz.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_fz.Location = new System.Drawing.Point(171, 282);
            this.lbl_pic_fz.Name = "lbl_pic_fz";
            this.lbl_pic_fz.Size = new System.Drawing.Size(15, 13);
            this.lbl_pic_fz.TabIndex = 71;
            this.lbl_pic_fz.Text = "fz";
            // 
            // PlanenForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 485);
            this.Controls.Add(this.lbl_pic_fz);
            this.Controls.Add(this.lbl_CLength);
            this.Controls.Add(this.txt_CLength);
            this.Controls.Add(this.lbl_teeth);
            this.Controls.Add(this.txt_teeth);
            this.Controls.Add(this.lbl_pic_ap);
            this.Controls.Add(this.lbl_pic_D);
            this.Controls.Add(this.lbl_ap);
            this.Controls.Add(this.txt_ae);
            this.Name = "PlanenForm";
            this.Text = "Planen";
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
            this.Controls.SetChildIndex(this.lbl_ap, 0);
            this.Controls.SetChildIndex(this.lbl_pic_D, 0);
            this.Controls.SetChildIndex(this.lbl_pic_ap, 0);
            this.Controls.SetChildIndex(this.txt_teeth, 0);
            this.Controls.SetChildIndex(this.lbl_teeth, 0);
            this.Controls.SetChildIndex(this.txt_CLength, 0);
            this.Controls.SetChildIndex(this.lbl_CLength, 0);
            this.Controls.SetChildIndex(this.lbl_pic_fz, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
