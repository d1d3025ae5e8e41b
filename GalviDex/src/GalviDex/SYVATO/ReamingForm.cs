using System;
using GalviDex.Base;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;

namespace GalviDex.SYVATO
{
    /// <summary>
    /// This class represents the reaming form
    /// </summary>
    public partial class ReamingForm : OperationBaseForm
    {
        #region Constructor
        /// <summary>
        /// Constructor for Form
        /// </summary>
        public static ReamingForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<ReamingForm>.GetInstance(cutting); }

        private ReamingForm()
        {
            this.InitializeComponent();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Get new CuttingOperation
        /// </summary>
        /// <param name="wtdp"></param>
        /// <returns></returns>
        protected override CuttingOperation GetCuttingOperation(WTDataProvider wtdp)
        {
            return new Reaming(wtdp);
        }

        /// <summary>
        /// Get the input values from the form
        /// </summary>
        /// <returns></returns>
        protected override CuttingDataIn GetCuttingDataIn()
        {
            // Only the diameter is read from the form. The reaming allowance is derived in Calc.
            return new ReamingDataIn(Convert.ToSingle(this.txt_D.Text));
        }
        /// <summary>
        /// Put default-values in the form The form should be filled with default values after Create or Cancel calc in the form 
        /// </summary>
        /// <returns></returns>
        protected override void InitializeInputDataFields()
        {
            base.InitializeInputDataFields();

            // "0" placeholders stay in these read-only fields until Calc fills them.
            if (this.txt_ap.Text == "")
                this.txt_ap.Text = "0";
            if (this.txt_Schalreibahlen.Text == "")
                this.txt_Schalreibahlen.Text = "0";
        }
        /// <summary>
        /// Calculate some values
        /// </summary>
        protected override void Calc()
        {
            base.Calc();
            // Allowance = 0.1 + D/100. For example, D = 20 gives 0.3. D is read from CutDataIn
            // after base.Calc, not from the text box.
            float ap = 0.1f + this.CutDataIn.D / 100f;
            txt_ap.Text = (ap).ToString();
            // The peel reamer allowance is 1.5 times the plain one (D = 20 gives 0.45). It is
            // scaled only after txt_ap has been written.
            ap *= 1.5f;    
            txt_Schalreibahlen.Text = ap.ToString();
        }
        protected override void UpdateValuesForSave(CutData cutData)
        {
            base.UpdateValuesForSave(cutData);
            // Only the plain allowance is saved, never the peel reamer value. Without a prior
            // Calc, this saves the "0" default.
            cutData.ap = this.txt_ap.GetValue();
        }
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
