namespace GalviDex.SYVATO
{
    using System.Windows.Forms;

    partial class MainMenuForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainMenuForm));
            this.lblMaterial = new System.Windows.Forms.Label();
            this.txt_Nr = new System.Windows.Forms.TextBox();
            this.txt_MatDescription = new System.Windows.Forms.TextBox();
            this.txt_Quality = new System.Windows.Forms.TextBox();
            this.btnChangeMat = new System.Windows.Forms.Button();
            this.txt_partsDMC = new System.Windows.Forms.TextBox();
            this.txt_partsDescript = new System.Windows.Forms.TextBox();
            this.txt_partsDesign = new System.Windows.Forms.TextBox();
            this.txt_partsSort = new System.Windows.Forms.TextBox();
            this.btnDrilling = new System.Windows.Forms.Button();
            this.btnDrillout = new System.Windows.Forms.Button();
            this.btnReaming = new System.Windows.Forms.Button();
            this.btnMilling = new System.Windows.Forms.Button();
            this.btnPlanen = new System.Windows.Forms.Button();
            this.btnScrew = new System.Windows.Forms.Button();
            this.btnLathe = new System.Windows.Forms.Button();
            this.txt_toolsSort = new System.Windows.Forms.TextBox();
            this.txt_toolsDesign = new System.Windows.Forms.TextBox();
            this.txt_toolsDescript = new System.Windows.Forms.TextBox();
            this.txt_toolsDMC = new System.Windows.Forms.TextBox();
            this.lbl_PartID = new System.Windows.Forms.Label();
            this.lbl_ToolNr = new System.Windows.Forms.Label();
            this.gbxUserInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblAppName
            // 
            this.lblAppName.Text = "SYVATO";
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(569, 324);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // lblMaterial
            // 
            this.lblMaterial.AutoSize = true;
            this.lblMaterial.Location = new System.Drawing.Point(163, 95);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.Size = new System.Drawing.Size(53, 13);
            this.lblMaterial.TabIndex = 11;
            this.lblMaterial.Tag = "/T";
            this.lblMaterial.Text = "Werkstoff";
            // 
            // txt_Nr
            // 
            this.txt_Nr.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Nr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Nr.Location = new System.Drawing.Point(99, 111);
            this.txt_Nr.Name = "txt_Nr";
            this.txt_Nr.ReadOnly = true;
            this.txt_Nr.Size = new System.Drawing.Size(61, 20);
            this.txt_Nr.TabIndex = 12;
            // 
            // txt_MatDescription
            // 
            this.txt_MatDescription.BackColor = System.Drawing.SystemColors.Window;
            this.txt_MatDescription.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_MatDescription.Location = new System.Drawing.Point(166, 111);
            this.txt_MatDescription.Name = "txt_MatDescription";
            this.txt_MatDescription.ReadOnly = true;
            this.txt_MatDescription.Size = new System.Drawing.Size(140, 20);
            this.txt_MatDescription.TabIndex = 13;
            // 
            // txt_Quality
            // 
            this.txt_Quality.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Quality.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Quality.Location = new System.Drawing.Point(313, 111);
            this.txt_Quality.Name = "txt_Quality";
            this.txt_Quality.ReadOnly = true;
            this.txt_Quality.Size = new System.Drawing.Size(100, 20);
            this.txt_Quality.TabIndex = 14;
            // 
            // btnChangeMat
            // 
            this.btnChangeMat.Location = new System.Drawing.Point(432, 109);
            this.btnChangeMat.Name = "btnChangeMat";
            this.btnChangeMat.Size = new System.Drawing.Size(75, 23);
            this.btnChangeMat.TabIndex = 15;
            this.btnChangeMat.Tag = "/T";
            this.btnChangeMat.Text = "ändern";
            this.btnChangeMat.UseVisualStyleBackColor = true;
            this.btnChangeMat.Click += new System.EventHandler(this.btnChangeMat_Click);
            // 
            // txt_partsDMC
            // 
            this.txt_partsDMC.BackColor = System.Drawing.SystemColors.Window;
            this.txt_partsDMC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_partsDMC.Location = new System.Drawing.Point(99, 138);
            this.txt_partsDMC.Name = "txt_partsDMC";
            this.txt_partsDMC.ReadOnly = true;
            this.txt_partsDMC.Size = new System.Drawing.Size(51, 20);
            this.txt_partsDMC.TabIndex = 16;
            // 
            // txt_partsDescript
            // 
            this.txt_partsDescript.BackColor = System.Drawing.SystemColors.Window;
            this.txt_partsDescript.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_partsDescript.Location = new System.Drawing.Point(157, 138);
            this.txt_partsDescript.Name = "txt_partsDescript";
            this.txt_partsDescript.ReadOnly = true;
            this.txt_partsDescript.Size = new System.Drawing.Size(149, 20);
            this.txt_partsDescript.TabIndex = 17;
            // 
            // txt_partsDesign
            // 
            this.txt_partsDesign.BackColor = System.Drawing.SystemColors.Window;
            this.txt_partsDesign.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_partsDesign.Location = new System.Drawing.Point(313, 138);
            this.txt_partsDesign.Name = "txt_partsDesign";
            this.txt_partsDesign.ReadOnly = true;
            this.txt_partsDesign.Size = new System.Drawing.Size(100, 20);
            this.txt_partsDesign.TabIndex = 18;
            // 
            // txt_partsSort
            // 
            this.txt_partsSort.BackColor = System.Drawing.SystemColors.Window;
            this.txt_partsSort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_partsSort.Location = new System.Drawing.Point(420, 138);
            this.txt_partsSort.Name = "txt_partsSort";
            this.txt_partsSort.ReadOnly = true;
            this.txt_partsSort.Size = new System.Drawing.Size(100, 20);
            this.txt_partsSort.TabIndex = 19;
            // 
            // btnDrilling
            // 
            this.btnDrilling.Location = new System.Drawing.Point(20, 198);
            this.btnDrilling.Name = "btnDrilling";
            this.btnDrilling.Size = new System.Drawing.Size(75, 23);
            this.btnDrilling.TabIndex = 20;
            this.btnDrilling.Tag = "/T";
            this.btnDrilling.Text = "Bohren";
            this.btnDrilling.UseVisualStyleBackColor = true;
            this.btnDrilling.Click += new System.EventHandler(this.btnDrilling_Click);
            // 
            // btnDrillout
            // 
            this.btnDrillout.Location = new System.Drawing.Point(102, 198);
            this.btnDrillout.Name = "btnDrillout";
            this.btnDrillout.Size = new System.Drawing.Size(75, 23);
            this.btnDrillout.TabIndex = 21;
            this.btnDrillout.Tag = "/T";
            this.btnDrillout.Text = "Ausbohren";
            this.btnDrillout.UseVisualStyleBackColor = true;
            this.btnDrillout.Click += new System.EventHandler(this.btnDrillout_Click);
            // 
            // btnReaming
            // 
            this.btnReaming.Location = new System.Drawing.Point(184, 198);
            this.btnReaming.Name = "btnReaming";
            this.btnReaming.Size = new System.Drawing.Size(75, 23);
            this.btnReaming.TabIndex = 22;
            this.btnReaming.Tag = "/T";
            this.btnReaming.Text = "Reiben";
            this.btnReaming.UseVisualStyleBackColor = true;
            this.btnReaming.Click += new System.EventHandler(this.Reaming_Click);
            // 
            // btnMilling
            // 
            this.btnMilling.Location = new System.Drawing.Point(266, 198);
            this.btnMilling.Name = "btnMilling";
            this.btnMilling.Size = new System.Drawing.Size(75, 23);
            this.btnMilling.TabIndex = 23;
            this.btnMilling.Tag = "/T";
            this.btnMilling.Text = "Fräsen";
            this.btnMilling.UseVisualStyleBackColor = true;
            this.btnMilling.Click += new System.EventHandler(this.btnMilling_Click);
            // 
            // btnPlanen
            // 
            this.btnPlanen.Location = new System.Drawing.Point(348, 198);
            this.btnPlanen.Name = "btnPlanen";
            this.btnPlanen.Size = new System.Drawing.Size(75, 23);
            this.btnPlanen.TabIndex = 24;
            this.btnPlanen.Tag = "/T";
            this.btnPlanen.Text = "Planen";
            this.btnPlanen.UseVisualStyleBackColor = true;
            this.btnPlanen.Click += new System.EventHandler(this.btnPlanen_Click);
            // 
            // btnScrew
            // 
            this.btnScrew.Location = new System.Drawing.Point(430, 198);
            this.btnScrew.Name = "btnScrew";
            this.btnScrew.Size = new System.Drawing.Size(75, 23);
            this.btnScrew.TabIndex = 25;
            this.btnScrew.Tag = "/T";
            this.btnScrew.Text = "Gewinden";
            this.btnScrew.UseVisualStyleBackColor = true;
            this.btnScrew.Click += new System.EventHandler(this.btnSrew_Click);
            // 
            // btnLathe
            // 
            this.btnLathe.Location = new System.Drawing.Point(512, 198);
            this.btnLathe.Name = "btnLathe";
            this.btnLathe.Size = new System.Drawing.Size(75, 23);
            this.btnLathe.TabIndex = 26;
            this.btnLathe.Tag = "/T";
            this.btnLathe.Text = "Drehen";
            this.btnLathe.UseVisualStyleBackColor = true;
            this.btnLathe.Click += new System.EventHandler(this.btnLathe_Click);
            // 
            // txt_toolsSort
            // 
            this.txt_toolsSort.BackColor = System.Drawing.SystemColors.Window;
            this.txt_toolsSort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_toolsSort.Location = new System.Drawing.Point(420, 164);
            this.txt_toolsSort.Name = "txt_toolsSort";
            this.txt_toolsSort.ReadOnly = true;
            this.txt_toolsSort.Size = new System.Drawing.Size(100, 20);
            this.txt_toolsSort.TabIndex = 30;
            // 
            // txt_toolsDesign
            // 
            this.txt_toolsDesign.BackColor = System.Drawing.SystemColors.Window;
            this.txt_toolsDesign.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_toolsDesign.Location = new System.Drawing.Point(313, 164);
            this.txt_toolsDesign.Name = "txt_toolsDesign";
            this.txt_toolsDesign.ReadOnly = true;
            this.txt_toolsDesign.Size = new System.Drawing.Size(100, 20);
            this.txt_toolsDesign.TabIndex = 29;
            // 
            // txt_toolsDescript
            // 
            this.txt_toolsDescript.BackColor = System.Drawing.SystemColors.Window;
            this.txt_toolsDescript.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_toolsDescript.Location = new System.Drawing.Point(157, 164);
            this.txt_toolsDescript.Name = "txt_toolsDescript";
            this.txt_toolsDescript.ReadOnly = true;
            this.txt_toolsDescript.Size = new System.Drawing.Size(149, 20);
            this.txt_toolsDescript.TabIndex = 28;
            // 
            // txt_toolsDMC
            // 
            this.txt_toolsDMC.BackColor = System.Drawing.SystemColors.Window;
            this.txt_toolsDMC.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_toolsDMC.Location = new System.Drawing.Point(99, 164);
            this.txt_toolsDMC.Name = "txt_toolsDMC";
            this.txt_toolsDMC.ReadOnly = true;
            this.txt_toolsDMC.Size = new System.Drawing.Size(51, 20);
            this.txt_toolsDMC.TabIndex = 27;
            // 
            // lbl_PartID
            // 
            this.lbl_PartID.AutoSize = true;
            this.lbl_PartID.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lbl_PartID.Location = new System.Drawing.Point(526, 142);
            this.lbl_PartID.Name = "lbl_PartID";
            this.lbl_PartID.Size = new System.Drawing.Size(13, 13);
            this.lbl_PartID.TabIndex = 32;
            this.lbl_PartID.Text = "0";
            // 
            // lbl_ToolNr
            // 
            this.lbl_ToolNr.AutoSize = true;
            this.lbl_ToolNr.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lbl_ToolNr.Location = new System.Drawing.Point(526, 167);
            this.lbl_ToolNr.Name = "lbl_ToolNr";
            this.lbl_ToolNr.Size = new System.Drawing.Size(13, 13);
            this.lbl_ToolNr.TabIndex = 33;
            this.lbl_ToolNr.Text = "0";
            // 
            // MainMenuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(604, 353);
            this.Controls.Add(this.lbl_ToolNr);
            this.Controls.Add(this.lbl_PartID);
            this.Controls.Add(this.txt_toolsSort);
            this.Controls.Add(this.txt_toolsDesign);
            this.Controls.Add(this.txt_toolsDescript);
            this.Controls.Add(this.txt_toolsDMC);
            this.Controls.Add(this.txt_partsSort);
            this.Controls.Add(this.txt_partsDesign);
            this.Controls.Add(this.txt_partsDescript);
            this.Controls.Add(this.btnPlanen);
            this.Controls.Add(this.txt_partsDMC);
            this.Controls.Add(this.txt_MatDescription);
            this.Controls.Add(this.btnLathe);
            this.Controls.Add(this.btnScrew);
            this.Controls.Add(this.lblMaterial);
            this.Controls.Add(this.btnMilling);
            this.Controls.Add(this.btnReaming);
            this.Controls.Add(this.txt_Nr);
            this.Controls.Add(this.txt_Quality);
            this.Controls.Add(this.btnDrillout);
            this.Controls.Add(this.btnDrilling);
            this.Controls.Add(this.btnChangeMat);
            this.MaximumSize = new System.Drawing.Size(610, 384);
            this.MinimumSize = new System.Drawing.Size(610, 384);
            this.Name = "MainMenuForm";
            this.Text = "SYVATO";
            this.Load += new System.EventHandler(this.MainMenuForm_Load);
            this.Controls.SetChildIndex(this.gbxUserInfo, 0);
            this.Controls.SetChildIndex(this.btnChangeMat, 0);
            this.Controls.SetChildIndex(this.btnDrilling, 0);
            this.Controls.SetChildIndex(this.btnDrillout, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.txt_Quality, 0);
            this.Controls.SetChildIndex(this.txt_Nr, 0);
            this.Controls.SetChildIndex(this.btnReaming, 0);
            this.Controls.SetChildIndex(this.btnMilling, 0);
            this.Controls.SetChildIndex(this.lblMaterial, 0);
            this.Controls.SetChildIndex(this.btnScrew, 0);
            this.Controls.SetChildIndex(this.btnLathe, 0);
            this.Controls.SetChildIndex(this.txt_MatDescription, 0);
            this.Controls.SetChildIndex(this.txt_partsDMC, 0);
            this.Controls.SetChildIndex(this.btnPlanen, 0);
            this.Controls.SetChildIndex(this.txt_partsDescript, 0);
            this.Controls.SetChildIndex(this.txt_partsDesign, 0);
            this.Controls.SetChildIndex(this.txt_partsSort, 0);
            this.Controls.SetChildIndex(this.lblAppName, 0);
            this.Controls.SetChildIndex(this.btnHelp, 0);
            this.Controls.SetChildIndex(this.txt_toolsDMC, 0);
            this.Controls.SetChildIndex(this.txt_toolsDescript, 0);
            this.Controls.SetChildIndex(this.txt_toolsDesign, 0);
            this.Controls.SetChildIndex(this.txt_toolsSort, 0);
            this.Controls.SetChildIndex(this.lbl_PartID, 0);
            this.Controls.SetChildIndex(this.lbl_ToolNr, 0);
            this.gbxUserInfo.ResumeLayout(false);
            this.gbxUserInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion


    }
}
