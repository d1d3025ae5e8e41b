namespace GalviDex.SYVATO
{
    partial class ReamingForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        private System.Windows.Forms.Label lbl_pic_D;
        private System.Windows.Forms.Label lbl_pic_innerD;
        private System.Windows.Forms.TextBox txt_Schalreibahlen;
        private System.Windows.Forms.Label lbl_ap;
        private GalviDex.Base.UI.Controls.BGFloatTextBox txt_ap;
        private System.Windows.Forms.Label lbl_Schalreibahlen;

        /// <summary>
        /// Initializes the form's components.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReamingForm));
            this.lbl_pic_D = new System.Windows.Forms.Label();
            this.lbl_pic_innerD = new System.Windows.Forms.Label();
            this.txt_Schalreibahlen = new System.Windows.Forms.TextBox();
            this.lbl_ap = new System.Windows.Forms.Label();
            this.txt_ap = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            this.lbl_Schalreibahlen = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            this.SuspendLayout();
            // 
            // picbox_Operation
            // 
            this.picbox_Operation.Image = (System.Drawing.Image)(resources.GetObject("picbox_Operation.Image"));
            // 
            // lblType
            // 
            this.lblType.Size = new System.Drawing.Size(68, 22);
            this.lblType.Text = "Reiben";
            // 
            // txt_D
            // 
            this.txt_D.Location = new System.Drawing.Point(268, 239);
            // 
            // lbl_pic_D
            // 
            this.lbl_pic_D.AutoSize = true;
            this.lbl_pic_D.BackColor = System.Drawing.Color.White;
            this.lbl_pic_D.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_D.Location = new System.Drawing.Point(194, 272);
            this.lbl_pic_D.Name = "lbl_pic_D";
            this.lbl_pic_D.Size = new System.Drawing.Size(15, 13);
            this.lbl_pic_D.TabIndex = 50;
            this.lbl_pic_D.Text = "D";
            // 
            // lbl_pic_innerD
            // 
            this.lbl_pic_innerD.AutoSize = true;
            this.lbl_pic_innerD.BackColor = System.Drawing.Color.Silver;
            this.lbl_pic_innerD.ForeColor = System.Drawing.Color.Red;
            this.lbl_pic_innerD.Location = new System.Drawing.Point(194, 333);
            this.lbl_pic_innerD.Name = "lbl_pic_innerD";
            this.lbl_pic_innerD.Size = new System.Drawing.Size(13, 13);
            this.lbl_pic_innerD.TabIndex = 51;
            this.lbl_pic_innerD.Text = "d";
            // 
            // txt_Schalreibahlen
            // 
            this.txt_Schalreibahlen.BackColor = System.Drawing.SystemColors.Control;
            this.txt_Schalreibahlen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Schalreibahlen.Location = new System.Drawing.Point(268, 301);
            this.txt_Schalreibahlen.Name = "txt_Schalreibahlen";
            this.txt_Schalreibahlen.ReadOnly = true;
            this.txt_Schalreibahlen.Size = new System.Drawing.Size(75, 20);
            this.txt_Schalreibahlen.TabIndex = 54;
            // 
            // lbl_ap
            // 
            this.lbl_ap.AutoSize = true;
            this.lbl_ap.Location = new System.Drawing.Point(361, 274);
            this.lbl_ap.Name = "lbl_ap";
            this.lbl_ap.Size = new System.Drawing.Size(99, 13);
            this.lbl_ap.TabIndex = 56;
            this.lbl_ap.Tag = "/T";
            this.lbl_ap.Text = "Reibzugabe = (D-d)";
            // 
            // txt_ap
            // 
            this.txt_ap.BackColor = System.Drawing.SystemColors.Control;
            this.txt_ap.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_ap.Location = new System.Drawing.Point(268, 272);
            this.txt_ap.Name = "txt_ap";
            this.txt_ap.ReadOnly = true;
            this.txt_ap.Size = new System.Drawing.Size(75, 20);
            this.txt_ap.TabIndex = 55;
            // 
            // lbl_Schalreibahlen
            // 
            this.lbl_Schalreibahlen.AutoSize = true;
            this.lbl_Schalreibahlen.Location = new System.Drawing.Point(361, 303);
            this.lbl_Schalreibahlen.Name = "lbl_Schalreibahlen";
            this.lbl_Schalreibahlen.Size = new System.Drawing.Size(95, 13);
            this.lbl_Schalreibahlen.TabIndex = 57;
            this.lbl_Schalreibahlen.Tag = "/T";
            this.lbl_Schalreibahlen.Text = "Für Schälreibahlen";
            // 
            // ReamingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 485);
            this.Controls.Add(this.lbl_Schalreibahlen);
            this.Controls.Add(this.lbl_ap);
            this.Controls.Add(this.txt_ap);
            this.Controls.Add(this.txt_Schalreibahlen);
            this.Controls.Add(this.lbl_pic_innerD);
            this.Controls.Add(this.lbl_pic_D);
            this.Name = "ReamingForm";
            this.Text = "Reiben";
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
            this.Controls.SetChildIndex(this.lbl_pic_D, 0);
            this.Controls.SetChildIndex(this.lbl_pic_innerD, 0);
            this.Controls.SetChildIndex(this.txt_Schalreibahlen, 0);
            this.Controls.SetChildIndex(this.txt_ap, 0);
            this.Controls.SetChildIndex(this.lbl_ap, 0);
            this.Controls.SetChildIndex(this.lbl_Schalreibahlen, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
