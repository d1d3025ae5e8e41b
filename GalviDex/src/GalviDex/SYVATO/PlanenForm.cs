using System;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;


namespace GalviDex.SYVATO
{
    public partial class PlanenForm : OperationBaseForm
    {
        #region Constructor
        /// <summary>
        /// Constructor for Form
        /// </summary>
        public static PlanenForm GetInstance(CuttingOperation cutting) { return SingletonOperationBaseForm<PlanenForm>.GetInstance(cutting); }

        private PlanenForm()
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
            return new Planen(wtdp);
        }

        /// <summary>
        /// Get the input values from the form
        /// </summary>
        /// <returns></returns>
        protected override CuttingDataIn GetCuttingDataIn()
        {
            // txt_ae holds the feed per tooth fz, not ae. Convert.ToSingle parses with the current
            // culture, matching the way the default below is written.
            return new PlanenDataIn(Convert.ToSingle(this.txt_ae.Text),
                Convert.ToSingle(this.txt_D.Text), Convert.ToInt32(txt_teeth.Text));
        }

        /// <summary>
        /// Put default-values in the form The form should be filled with default values after Create or Cancel calc in the form 
        /// </summary>
        /// <returns></returns>
        protected override void InitializeInputDataFields()
        {
            base.InitializeInputDataFields();

            // The default 0.2 is formatted with the current culture so the decimal separator
            // parses back in GetCuttingDataIn. Only empty fields get defaults, so user entries are
            // kept.
            if (this.txt_ae.Text == "")
                this.txt_ae.Text = 0.2f.ToString(System.Globalization.CultureInfo.CurrentCulture);
            if (this.txt_teeth.Text == "")
                this.txt_teeth.Text = "1";
        }

        protected override void CheckDataFields()
        {
            // Textfields
            Exception exception = this.txt_ae.Validate() as Exception;

            // The message names "fz" because txt_ae carries the feed per tooth. This form's fields
            // are checked before base.CheckDataFields runs.
            if (exception != null)
                throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(OperationMessageKeys.T01_FieldNotSet, "Value is not set: {0}"), "fz"), exception);

            exception = this.txt_teeth.Validate() as Exception;

            if (exception != null)
                throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(OperationMessageKeys.T01_FieldNotSet, "Value is not set: {0}"), "z"), exception);


            base.CheckDataFields();
        }
        protected override void UpdateTypeRelevantFields()
        {
            txt_CLength.Text = CutOperation.ToolOrPart.CLength.ToString(System.Globalization.CultureInfo.CurrentCulture);
            // A tool with zero teeth shows 1, so z never starts at zero.
            txt_teeth.Text = (CutOperation.ToolOrPart.Teeth == 0 ? "1" : CutOperation.ToolOrPart.Teeth.ToString());
        }

        /// <summary>
        /// Update the modifyable Values for saving to the cutData
        /// </summary>
        /// <param name="cutData"></param>
        protected override void UpdateValuesForSave(CutData cutData)
        {
            base.UpdateValuesForSave(cutData);

            // Fields in table T_Fertigung_Schnittdaten
            // T_Fertigung_Schnittdaten.ap is domain to db=primary for Planen
            cutData.ap = this.CutOperation.ToolOrPart.CLength;
            // The ae column receives the fz value. The saved ap is the tool's CLength, not a user
            // entry.
            cutData.ae = this.txt_ae.GetValue();
            cutData.Teeth = this.txt_teeth.GetValue();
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
