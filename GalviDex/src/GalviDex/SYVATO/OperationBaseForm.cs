/*
 * Computes cutting values (Vc, fz, S, F) for a tool or part against a chosen material class,
 * material and cutting material, and can store the result. A caller must run Initialize before the
 * form loads. Initialize obtains the CuttingOperation from a subclass override, and Load then
 * fills the controls from it and checks the user's save right. Calc runs the virtual checks and
 * GetCuttingDataIn, passes the input to CutOperation.Calc and shows the results. The CutDataIn and
 * CutDataOut setters, together with _UserMaySave, decide whether either save button is enabled.
 * Saving inserts CutDataOut and broadcasts a reload message to other windows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI;
using GalviDex.Base.UI.Controls;
using GalviDex.Base.UI.Forms;
using GalviDex.CutCalc;
using GalviDex.Platform;
using GalviDex.Platform.WTEntities;

namespace GalviDex.SYVATO
{
    [WTLanguageInfo("SYVATO")]
    public class OperationBaseForm : WTMasterDataForm
    {
        #region Private Klassenvariablen
        
        /// <summary>
        /// Input built by GetCuttingDataIn during the last Calc. It is assigned only through
        /// CutDataIn so that the save state follows it.
        /// </summary>
        private CuttingDataIn _CutDataIn;
        
        /// <summary>
        /// Result of the last successful Calc and the object inserted on save. It is null before
        /// any calculation and after a failed one.
        /// </summary>
        private CuttingDataOut _CutDataOut;

        /// <summary>
        /// Cleared in Load when the user lacks the "CutData_ND" right. Nothing sets it back, so
        /// EnableSaving cannot re-enable saving for the rest of the form's life.
        /// </summary>
        private bool _UserMaySave = true;

        #endregion

        #region Öffentliche Klassenvariablen
        
        /// <summary>
        /// Assigned by Initialize. Load, Calc and saving dereference it, so it must be set before
        /// the form is shown.
        /// </summary>
        public CuttingOperation CutOperation;

        #endregion
        
        private IContainer components;
        protected TextBox txt_Nr;
        protected TextBox txt_Description;
        protected TextBox txt_Quality;
        protected TextBox txt_Bemerkung;
        protected TextBox txt_Descript;
        protected TextBox txt_Design;
        protected Button btnChangeMat;
        protected TextBox txt_Beschreibung;
        protected Label lblSchneidstoff;
        protected PictureBox picbox_Operation;
        protected CuttingMaterialComboBox cbo_Schneidstoff;
        protected Label lblType;
        protected Label lbl_Vc_Units;
        protected Label lbl_fz_Units;
        protected Label lbl_S_Units;
        protected Label lbl_F_Units;
        protected TextBox txt_Vc;
        protected TextBox txt_fz;
        protected TextBox txt_S;
        protected TextBox txt_F;
        protected TextBox txt_Smax;
        protected Button btnCalc;
        private Label lbl_Vc;
        private Label lbl_fz;
        private Label lbl_S;
        private Label lbl_F;
        private Label lbl_Smax;
        protected Label lbl_D;
        protected BGFloatTextBox txt_D;
        protected TextBox txt_Sort;
        private Panel pnl_Line;
        protected Button btnSave;
        
        #region Öffentliche Properties

        /// <summary>
        /// Fixed key for the stored window position and size, shared by subclasses unless they
        /// override it again.
        /// </summary>
        public override string StorablePosAndSizeID
        {
            get { return "OperationBaseForm"; }
        }

        /// <summary>
        /// Gibt die verwendeten Inputdaten für die Berechnung zurück bzw. definiert diese.
        /// Enthält ausschliesslich die für die Berechnung notwendigen Parameter
        /// </summary>
        public CuttingDataIn CutDataIn
        {
            get { return _CutDataIn; }
            set
            {
                _CutDataIn = value;
                // Saving is enabled only while both input and results are present; `&` evaluates
                // both operands.
                EnableSaving(value != null & CutDataOut != null);
            }
        }

        /// <summary>
        /// Gibt die Ergebnisse der zuletzt durchgeführten Berechnungen zurück bzw. definiert dieselben.
        /// Enthält neben den für die Berechnung notwendigen Parameter zusätzlich die Ergebnisse der Berechnung
        /// </summary>
        public CuttingDataOut CutDataOut
        {
            get { return _CutDataOut; }
            set
            {
                _CutDataOut = value;
                // Mirrors the CutDataIn setter, so assigning null to either property disables
                // saving.
                EnableSaving(value != null & CutDataIn != null );
            }
        }

        #endregion

        #region Konstruktoren

        public OperationBaseForm()
        {
            // Controls must exist before the unused master-data buttons can be hidden.
            InitializeComponent();
            InitializeControlsVisibility();
        }

        #endregion
        
        #region Private Methoden

        /// <summary>
        /// Nulling both data properties first disables saving for the new operation. When cutting
        /// is given, its material class, material and tool or part are copied; with null, those
        /// values stay as CutOperation.Initialize left them.
        /// </summary>
        public void Initialize(CuttingOperation cutting)
        {
            CutDataIn = null;
            CutDataOut = null;

            CutOperation = GetCuttingOperation(WTDP);
            CutOperation.Initialize();
            if(cutting != null)
            {
                CutOperation.ActiveMatClass = cutting.ActiveMatClass;
                CutOperation.ActiveMaterial = cutting.ActiveMaterial;
                CutOperation.ToolOrPart = cutting.ToolOrPart;
            }

        }

        /// <summary>
        /// Nicht benötigte MasterData-Controls ausblenden 
        /// </summary>
        private void InitializeControlsVisibility()
        {
            // Hides navigation and record-editing buttons. The header save button is hidden but is
            // still enabled and disabled together with btnSave, and its click is also wired to
            // SaveButtonClick.
            wtMasterDataFooter.btnNext.Visible = false;
            wtMasterDataFooter.btnPrev.Visible = false;
            wtMasterDataHeader.btnCopy.Visible = false;
            wtMasterDataHeader.btnDelete.Visible = false;
            wtMasterDataHeader.btnNew.Visible = false;
            wtMasterDataHeader.lblSearchBy.Visible = false;
            wtMasterDataHeader.btnPrint.Visible = false;
            wtMasterDataHeader.btnSave.Visible = false;
        }
        
        private void EnableSaving(bool enable)
        {
            // Both save buttons share one state. For example, enable = true with _UserMaySave =
            // false leaves both disabled.
            btnSave.Enabled = wtMasterDataHeader.btnSave.Enabled = enable & _UserMaySave;
        }

        private void InitializeDataBoundControls()
        {
            // Binds the combo to the application data provider; see the comment in Load about the
            // side effect of this binding.
            cbo_Schneidstoff.InitializeDataSource(SYVATO_App.WTE0DP);
        }

        /// <summary>
        /// Felder, welche die typenspezifisch sind, wie z.B. Stufenzahl bei Gewindebohrer
        /// </summary>
        protected virtual void UpdateTypeRelevantFields()
        {
        }

        /// <summary>
        /// The base version always throws, so each concrete form must override it; Initialize calls
        /// it.
        /// </summary>
        protected virtual CuttingOperation GetCuttingOperation(WTDataProvider wtdp)
        {
            throw new Exception(GetType().Name + ": The method GetCuttingOperation() is not implemented yet.");
        }

        /// <summary>
        /// Zum Füllen leerer Datenfelder des Eingabebereichs
        /// </summary>
        protected virtual void InitializeInputDataFields()
        {
            // Sets an empty D to "0", which Load treats as "not provided" and may replace with the
            // tool or part DMC.
            if (txt_D.Text == "")
            {
                txt_D.Text = "0";
            }
        }

        /// <summary>
        /// Produkt abhängiges Auffüllen des Formulars (Tool oder Part)
        /// </summary>
        private void OperationBaseForm_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, where CutOperation and the database are not available.
            if (Site != null && Site.DesignMode)
                return;

            // Binding the combo selects its first row, and its change event overwrites the
            // cutting material FillData found for the tool or part.
            int baseSort = CutOperation.SStoff.BaseSort;
            InitializeDataBoundControls();
            InitializeInputDataFields();

            // The maximum speed comes from the active machine and is shown read-only.
            txt_Smax.Text = CutOperation.ActiveMachine.SMax.ToString();

            if (CutOperation.ActiveMaterial.Nr > 0)
                UpdateActiveMaterialControls(CutOperation.ActiveMaterial.Description,
                                             CutOperation.ActiveMaterial.Quality, CutOperation.ActiveMaterial.StNr);

            // When a class is set but no material is, the class description and quality fill the
            // material fields and the number stays blank.
            if (CutOperation.ActiveMatClass.Nr > 0)
            {
                UpdateActiveMatClassControls();

                if (CutOperation.ActiveMaterial.Nr == 0)
                    UpdateActiveMaterialControls(CutOperation.ActiveMatClass.Description,
                                                 CutOperation.ActiveMatClass.Quality, "");
            }


            // Type-specific fields are filled only when the operation reports itself relevant. D
            // is taken from DMC only if it is still "0" after InitializeInputDataFields.
            if (CutOperation.IsOperationTypeRelevant())
            {
                UpdateTypeRelevantFields();
                if (txt_D.Text == "0")
                    txt_D.Text = CutOperation.ToolOrPart.DMC.ToString();

                txt_Sort.Text = CutOperation.SStoff.Keyword;
                txt_Descript.Text = CutOperation.ToolOrPart.Descript;
                txt_Design.Text = CutOperation.ToolOrPart.Design;
            }

            // Re-selects the cutting material captured before binding; the change handler then
            // writes it back into SStoff and updates the related text boxes.
            cbo_Schneidstoff.SetSelectedIndexById(baseSort);

            // The header label repeats the form title, which subclasses may set.
            lblType.Text = Text;

            // Überprüfen ob der angemeldete Benutzer das Recht hat neue Schnittdaten zu erfassen
            AppUser user = AppUser.GetUserByName(WTDP, TempSettings.GetInstance().UserName);
            // A missing user counts the same as a missing right; both disable saving through
            // _UserMaySave.
            if (user == null || !(user.GetRight("CutData_ND")))
            {
                btnSave.Enabled = _UserMaySave = false;
            }
        }

        /// <summary>
        /// Called by the material form handler. The operation is updated first so the fields show
        /// its resolved values.
        /// </summary>
        internal void UpdateActiveMaterial(long matNr)
        {
            CutOperation.UpdateActiveMaterial(matNr);
            UpdateActiveMaterialControls(CutOperation.ActiveMaterial.Description, CutOperation.ActiveMaterial.Quality, CutOperation.ActiveMaterial.StNr);
        }

        internal void UpdateActiveMatClass(long matClassNr)
        {
            CutOperation.UpdateActiveMatClass(matClassNr);
            UpdateActiveMatClassControls();
        }

        /// <summary>
        /// Fills the three read-only material fields in display order: number, description,
        /// quality.
        /// </summary>
        private void UpdateActiveMaterialControls(string descr, string quality, string nr)
        {
            this.txt_Description.Text = descr;
            this.txt_Quality.Text = quality;
            this.txt_Nr.Text = nr;
        }

        private void UpdateActiveMatClassControls()
        {
            // Looks up the remark by the class DMC.
            Update_txt_Bemerkung(CutOperation.ActiveMatClass.DMC);
        }

        private void Update_txt_Bemerkung(string dmc)
        {
            // The DMC value is inserted into the SQL text as is. The dataset is disposed after the
            // Bemerkung field is read into the hidden remark box.
            using (WTDataSet ds =
                SYVATO_App.WTE0DP.OpenDataset(
                    "SELECT DISTINCTROW [Bemerkung] FROM VcBasis WHERE (([DMC]=" + dmc + "));", (System.Data.Common.DbConnection)null, (System.Data.Common.DbTransaction)null))
            {
                txt_Bemerkung.Text = ds.GetFieldValue<string>("Bemerkung");
            }
        }

        private void cbo_Schneidstoff_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            cbo_Schneidstoff_Changed();
        }

        /// <summary>
        /// Schneidstoff Änderung bearbeiten
        /// </summary>
        /// <remarks>
        /// Darf nur von cbo_Schneidstoff.SelectedIndexChanged (Event) aufgerufen werden.
        /// </remarks>
        protected virtual void cbo_Schneidstoff_Changed()
        {
            // CutOperation can still be null if the combo fires before Initialize has run.
            if (this.CutOperation != null)
            {
                this.CutOperation.SStoff.BaseSort = cbo_Schneidstoff.GetSelectedID();
                this.txt_Sort.Text = this.CutOperation.SStoff.Keyword;
            }
            

            // The description is updated even when CutOperation is null.
            this.txt_Beschreibung.Text = cbo_Schneidstoff.GetSelectedBeschreibung();
        }

        private void btnChangeMat_Click(object sender, System.EventArgs e)
        {
            // Opens the material picker in select-only mode without blocking; the choice arrives
            // later through DataCommitted.
            MaterialForm frm = MaterialForm.GetInstance(MaterialFormPreviewMode.SelectOnly);
            frm.DataCommitted += new EventHandler<MaterialFormResult>(mf_DataCommitted);
            frm.Show();
        }

        /// <summary>
        /// The base version always throws; subclasses build the input from their own fields.
        /// </summary>
        protected virtual CuttingDataIn GetCuttingDataIn()
        {
            throw new Exception(GetType().Name + ": The method GetCuttingDataIn() is not implemented yet.");
        }

        private void btnCalc_Click(object sender, System.EventArgs e)
        {
            // Resets the material number's text color before each calculation.
            txt_Nr.ForeColor = SystemColors.WindowText;

            // WTE0Exception shows its own text when MsgNo is 0, otherwise the numbered message.
            // CutCalcException formats the numbered template with its two suffixes. Any other
            // exception is prefixed with message 1.
            try
            {
                Calc();
            }
            catch (WTE0Exception ex)
            {
                if (ex.MsgNo == 0)
                    ShowErrorMessageBox(ex.Message);
                else
                    ShowErrorMessageBox(ex.MsgNo, null, "Msg");
            }
            catch (CutCalcException ex)
            {
                if (ex.MsgNo == 0)
                    ShowErrorMessageBox(ex.Message);
                else
                    ShowErrorMessageBox(string.Format(WTLang.GetMsg(ex.MsgNo), ex.MsgSuffix1, ex.MsgSuffix2));
            }
            catch (Exception ex)
            {
                ShowErrorMessageBox(WTLang.GetMsg(1) + "\n\n" + ex.Message + "\n\n");
            }
        }

        protected virtual void Calc()
        {
            // The last results are dropped first, so nothing can be saved after a failed calculation.
            CutDataOut = null;
            // Every failure here is rethrown as a WTE0Exception headed by message 6. For example,
            // with no material class set, CheckCalcParams' message 7 becomes "\n<msg 6>\n\n<msg
            // 7>\n\n".
            try
            {
                CheckCalcParams();
                CheckDataFields();
                CutDataIn = GetCuttingDataIn();
            }
            catch (Exception ex)
            {
                CutCalcException cutEx = ex as CutCalcException;
                if (cutEx != null)
                {
                    throw new WTE0Exception(string
                        .Format("\n{0}\n\n{1}\n\n",
                            WTLang.GetMsgSafe(6, "Missing or wrong calculation parameters"),
                            cutEx.MsgNo == 0
                                ? cutEx.Message
                                : string.Format(WTLang.GetMsgSafe(cutEx.MsgNo, cutEx.Message),
                                    cutEx.MsgSuffix1, cutEx.MsgSuffix2)), null);
                }
                throw new WTE0Exception(string
                    .Format("\n{0}\n\n{1}\n\n",
                        WTLang.GetMsgSafe(6, "Missing or wrong calculation parameters"),
                        ex.Message), null);
            }

            // CutOperation.Calc is outside the try, so its exceptions reach btnCalc_Click
            // unwrapped. Setting CutDataOut after CutDataIn is what enables saving.
            CutDataOut = CutOperation.Calc(CutDataIn);
            txt_Vc.Text = CutDataOut.VC.ToString();
            txt_fz.Text = CutDataOut.fz.ToString();
            txt_F.Text = CutDataOut.F.ToString();
            txt_S.Text = CutDataOut.S.ToString();
        }

        private void CheckCalcParams()
        {
            // A class number of 0 or below means no class has been chosen.
            if (CutOperation.ActiveMatClass.Nr <= 0L)
            {
                throw new WTE0Exception(WTLang.GetMsgSafe(7, "Material class is not set"), null);
            }
        }

        /// <summary>
        ///  Die Inhalte der Texboxen überprüfen
        /// </summary>
        /// <exception cref="WTE0Exception">Wenn Datenfelder die Validierung nicht bestanden haben</exception>
        protected virtual void CheckDataFields()
        {
            // Validate returns an exception object when the value is invalid; it is wrapped with a
            // message naming field "D".
            Exception ex = txt_D.Validate() as Exception;
            if (ex != null)
                throw new WTE0Exception(string.Format(WTLang.GetMsgSafe(8, "Value is not set: {0}"), "D"), ex);
        }

        private void wtMasterDataHeader_CloseButtonClick(object sender, System.EventArgs e)
        {
            Close();
        }

        protected virtual void UpdateValuesForSave(CutData cutData)
        {
            // A tool stores its number and a part stores its ID. Convert.ToInt32 throws
            // OverflowException for values outside the int range.
            if (CutOperation.ToolOrPart is Tool)
            {
                cutData.ToolNr = Convert.ToInt32(CutOperation.ToolOrPart.Nr);
            }
            else if (CutOperation.ToolOrPart is Part)
            {
                cutData.PartId = Convert.ToInt32(((Part)CutOperation.ToolOrPart).ID);
            }

            cutData.MatClassNr = CutOperation.ActiveMatClass.Nr;
            cutData.MaterialNr = Convert.ToInt32(CutOperation.ActiveMaterial.Nr);
            // DM is read from the text box at save time, not from CutDataIn, which is why saving
            // compares the two first.
            cutData.DM = txt_D.GetValue();
        }

        private void SaveButtonClick(object sender, System.EventArgs e)
        {
            // Parts can always be saved, tools only when the operation type is relevant; all other
            // cases show message 4.
            if (CutOperation.ToolOrPart is Part || (CutOperation.ToolOrPart is Tool & CutOperation.IsOperationTypeRelevant()))
            {
                if (
                    ShowResultMessageBox(
                        string.Format(WTLang.GetMsg(2),
                            CutOperation.ToolOrPart.Nr,
                            CutOperation.ToolOrPart.Descript)
                        )
                    == DialogResult.OK)
                {
                    // For non-metric tools the calculated D is divided by 25.4. For example, D =
                    // 12.7 gives 0.5, and any txt_D value other than exactly 0.5 triggers message
                    // 3, where Cancel aborts the save.
                    float dTool = CutOperation.ToolOrPart.NonMetric ? CutDataIn.D / 25.4f : CutDataIn.D;
                    if (!dTool.Equals(txt_D.GetValue()) &&
                        ShowResultMessageBox(WTLang.GetMsg(3)) == DialogResult.Cancel)
                        return;

                    // Subclasses can add fields through UpdateValuesForSave before the insert;
                    // other windows are notified only after the insert.
                    UpdateValuesForSave(CutDataOut);
                    CutDataOut.DBInsert();
                    NotifyCutDataChanged();
                }
            }
            else
            {
                ShowInfoMessageBox(WTLang.GetMsg(4));
            }
        }

        private void NotifyCutDataChanged()
        {
            // Posts, without waiting, to all top-level windows with the tool or part number as
            // wParam so they can reload their cut data.
            NativeMethods.PostMessage(NativeMethods.HWND_BROADCAST, NativeMethods.WM_RELOADCUTDATA,
                new System.IntPtr(this.CutOperation.ToolOrPart.NrAsInt), System.IntPtr.Zero);
        }

        private void wtMasterDataHeader_PrintButtonClick(object sender, System.EventArgs e)
        {

        }

        #endregion

        #region Event-Handler für die MaterialForm

        private void mf_DataCommitted(object sender, MaterialFormResult e)
        {
            // Each number is applied only when present and positive; the material is applied
            // before the class.
            if (e.MatNr != null && e.MatNr > 0)
                UpdateActiveMaterial(e.MatNr.Value);

            if (e.ClassNr != null && e.ClassNr > 0)
                UpdateActiveMatClass(e.ClassNr.Value);
        }

        #endregion

        #region Windows Code
        
        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on explicit disposal, then lets the base form
            // release the rest.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the calculate, save, material-change, combo and header
        /// events. The remark, description and sort boxes start hidden, and equal minimum and
        /// maximum sizes fix the form's size.
        /// </summary>
        private void InitializeComponent()
        {
            this.txt_Nr = new System.Windows.Forms.TextBox();
            this.txt_Description = new System.Windows.Forms.TextBox();
            this.txt_Quality = new System.Windows.Forms.TextBox();
            this.txt_Bemerkung = new System.Windows.Forms.TextBox();
            this.txt_Descript = new System.Windows.Forms.TextBox();
            this.txt_Design = new System.Windows.Forms.TextBox();
            this.btnChangeMat = new System.Windows.Forms.Button();
            this.txt_Beschreibung = new System.Windows.Forms.TextBox();
            this.lblSchneidstoff = new System.Windows.Forms.Label();
            this.picbox_Operation = new System.Windows.Forms.PictureBox();
            this.lblType = new System.Windows.Forms.Label();
            this.lbl_Vc_Units = new System.Windows.Forms.Label();
            this.lbl_fz_Units = new System.Windows.Forms.Label();
            this.lbl_S_Units = new System.Windows.Forms.Label();
            this.lbl_F_Units = new System.Windows.Forms.Label();
            this.txt_Vc = new System.Windows.Forms.TextBox();
            this.txt_fz = new System.Windows.Forms.TextBox();
            this.txt_S = new System.Windows.Forms.TextBox();
            this.txt_F = new System.Windows.Forms.TextBox();
            this.txt_Smax = new System.Windows.Forms.TextBox();
            this.btnCalc = new System.Windows.Forms.Button();
            this.lbl_Vc = new System.Windows.Forms.Label();
            this.lbl_fz = new System.Windows.Forms.Label();
            this.lbl_S = new System.Windows.Forms.Label();
            this.lbl_F = new System.Windows.Forms.Label();
            this.lbl_Smax = new System.Windows.Forms.Label();
            this.lbl_D = new System.Windows.Forms.Label();
            this.txt_D = new GalviDex.Base.UI.Controls.BGFloatTextBox();
            this.txt_Sort = new System.Windows.Forms.TextBox();
            this.pnl_Line = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.cbo_Schneidstoff = new GalviDex.SYVATO.CuttingMaterialComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).BeginInit();
            this.SuspendLayout();
            // 
            // wtMasterDataFooter
            // 
            this.wtMasterDataFooter.Location = new System.Drawing.Point(0, 455);
            // 
            // wtMasterDataHeader
            // 
            this.wtMasterDataHeader.CloseButtonClick += new System.EventHandler(this.wtMasterDataHeader_CloseButtonClick);
            this.wtMasterDataHeader.PrintButtonClick += new System.EventHandler(this.wtMasterDataHeader_PrintButtonClick);
            this.wtMasterDataHeader.SaveButtonClick += new System.EventHandler(this.SaveButtonClick);
            // 
            // txt_Nr
            // 
            this.txt_Nr.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Nr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Nr.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Nr.Location = new System.Drawing.Point(131, 99);
            this.txt_Nr.Name = "txt_Nr";
            this.txt_Nr.ReadOnly = true;
            this.txt_Nr.Size = new System.Drawing.Size(62, 20);
            this.txt_Nr.TabIndex = 0;
            // 
            // txt_Description
            // 
            this.txt_Description.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Description.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Description.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Description.Location = new System.Drawing.Point(199, 99);
            this.txt_Description.Name = "txt_Description";
            this.txt_Description.ReadOnly = true;
            this.txt_Description.Size = new System.Drawing.Size(208, 20);
            this.txt_Description.TabIndex = 1;
            // 
            // txt_Quality
            // 
            this.txt_Quality.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Quality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Quality.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Quality.Location = new System.Drawing.Point(413, 99);
            this.txt_Quality.Name = "txt_Quality";
            this.txt_Quality.ReadOnly = true;
            this.txt_Quality.Size = new System.Drawing.Size(133, 20);
            this.txt_Quality.TabIndex = 2;
            // 
            // txt_Bemerkung
            // 
            this.txt_Bemerkung.BackColor = System.Drawing.SystemColors.Control;
            this.txt_Bemerkung.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Bemerkung.Enabled = false;
            this.txt_Bemerkung.ForeColor = System.Drawing.Color.Black;
            this.txt_Bemerkung.Location = new System.Drawing.Point(12, 125);
            this.txt_Bemerkung.Name = "txt_Bemerkung";
            this.txt_Bemerkung.ReadOnly = true;
            this.txt_Bemerkung.Size = new System.Drawing.Size(496, 20);
            this.txt_Bemerkung.TabIndex = 3;
            this.txt_Bemerkung.Visible = false;
            // 
            // txt_Descript
            // 
            this.txt_Descript.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Descript.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Descript.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Descript.Location = new System.Drawing.Point(131, 125);
            this.txt_Descript.Name = "txt_Descript";
            this.txt_Descript.ReadOnly = true;
            this.txt_Descript.Size = new System.Drawing.Size(496, 20);
            this.txt_Descript.TabIndex = 4;
            // 
            // txt_Design
            // 
            this.txt_Design.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Design.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Design.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Design.Location = new System.Drawing.Point(131, 151);
            this.txt_Design.Name = "txt_Design";
            this.txt_Design.ReadOnly = true;
            this.txt_Design.Size = new System.Drawing.Size(496, 20);
            this.txt_Design.TabIndex = 5;
            // 
            // btnChangeMat
            // 
            this.btnChangeMat.Location = new System.Drawing.Point(552, 97);
            this.btnChangeMat.Name = "btnChangeMat";
            this.btnChangeMat.Size = new System.Drawing.Size(75, 23);
            this.btnChangeMat.TabIndex = 16;
            this.btnChangeMat.Tag = "/T";
            this.btnChangeMat.Text = "ändern";
            this.btnChangeMat.UseVisualStyleBackColor = true;
            this.btnChangeMat.Click += new System.EventHandler(this.btnChangeMat_Click);
            // 
            // txt_Beschreibung
            // 
            this.txt_Beschreibung.BackColor = System.Drawing.SystemColors.Control;
            this.txt_Beschreibung.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Beschreibung.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Beschreibung.Location = new System.Drawing.Point(393, 177);
            this.txt_Beschreibung.Multiline = true;
            this.txt_Beschreibung.Name = "txt_Beschreibung";
            this.txt_Beschreibung.ReadOnly = true;
            this.txt_Beschreibung.Size = new System.Drawing.Size(234, 47);
            this.txt_Beschreibung.TabIndex = 18;
            this.txt_Beschreibung.Visible = false;
            // 
            // lblSchneidstoff
            // 
            this.lblSchneidstoff.AutoSize = true;
            this.lblSchneidstoff.Location = new System.Drawing.Point(138, 207);
            this.lblSchneidstoff.Name = "lblSchneidstoff";
            this.lblSchneidstoff.Size = new System.Drawing.Size(124, 13);
            this.lblSchneidstoff.TabIndex = 19;
            this.lblSchneidstoff.Tag = "/T";
            this.lblSchneidstoff.Text = "rechnen mit Schneidstoff";
            // 
            // picbox_Operation
            // 
            this.picbox_Operation.Location = new System.Drawing.Point(130, 242);
            this.picbox_Operation.Name = "picbox_Operation";
            this.picbox_Operation.Size = new System.Drawing.Size(132, 114);
            this.picbox_Operation.TabIndex = 20;
            this.picbox_Operation.TabStop = false;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblType.Location = new System.Drawing.Point(12, 202);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(90, 22);
            this.lblType.TabIndex = 23;
            this.lblType.Tag = "";
            this.lblType.Text = "Operation";
            // 
            // lbl_Vc_Units
            // 
            this.lbl_Vc_Units.AutoSize = true;
            this.lbl_Vc_Units.ForeColor = System.Drawing.Color.Navy;
            this.lbl_Vc_Units.Location = new System.Drawing.Point(362, 353);
            this.lbl_Vc_Units.Name = "lbl_Vc_Units";
            this.lbl_Vc_Units.Size = new System.Drawing.Size(36, 13);
            this.lbl_Vc_Units.TabIndex = 30;
            this.lbl_Vc_Units.Text = "m/min";
            // 
            // lbl_fz_Units
            // 
            this.lbl_fz_Units.AutoSize = true;
            this.lbl_fz_Units.ForeColor = System.Drawing.Color.Navy;
            this.lbl_fz_Units.Location = new System.Drawing.Point(426, 353);
            this.lbl_fz_Units.Name = "lbl_fz_Units";
            this.lbl_fz_Units.Size = new System.Drawing.Size(36, 13);
            this.lbl_fz_Units.TabIndex = 31;
            this.lbl_fz_Units.Text = "mm/U";
            // 
            // lbl_S_Units
            // 
            this.lbl_S_Units.AutoSize = true;
            this.lbl_S_Units.ForeColor = System.Drawing.Color.Teal;
            this.lbl_S_Units.Location = new System.Drawing.Point(490, 353);
            this.lbl_S_Units.Name = "lbl_S_Units";
            this.lbl_S_Units.Size = new System.Drawing.Size(36, 13);
            this.lbl_S_Units.TabIndex = 32;
            this.lbl_S_Units.Text = "U/min";
            // 
            // lbl_F_Units
            // 
            this.lbl_F_Units.AutoSize = true;
            this.lbl_F_Units.ForeColor = System.Drawing.Color.Teal;
            this.lbl_F_Units.Location = new System.Drawing.Point(554, 353);
            this.lbl_F_Units.Name = "lbl_F_Units";
            this.lbl_F_Units.Size = new System.Drawing.Size(44, 13);
            this.lbl_F_Units.TabIndex = 33;
            this.lbl_F_Units.Text = "mm/min";
            // 
            // txt_Vc
            // 
            this.txt_Vc.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Vc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Vc.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Vc.Location = new System.Drawing.Point(365, 394);
            this.txt_Vc.Name = "txt_Vc";
            this.txt_Vc.ReadOnly = true;
            this.txt_Vc.Size = new System.Drawing.Size(63, 20);
            this.txt_Vc.TabIndex = 38;
            // 
            // txt_fz
            // 
            this.txt_fz.BackColor = System.Drawing.SystemColors.Window;
            this.txt_fz.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_fz.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_fz.Location = new System.Drawing.Point(429, 394);
            this.txt_fz.Name = "txt_fz";
            this.txt_fz.ReadOnly = true;
            this.txt_fz.Size = new System.Drawing.Size(63, 20);
            this.txt_fz.TabIndex = 39;
            // 
            // txt_S
            // 
            this.txt_S.BackColor = System.Drawing.SystemColors.Window;
            this.txt_S.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_S.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_S.Location = new System.Drawing.Point(493, 394);
            this.txt_S.Name = "txt_S";
            this.txt_S.ReadOnly = true;
            this.txt_S.Size = new System.Drawing.Size(63, 20);
            this.txt_S.TabIndex = 40;
            // 
            // txt_F
            // 
            this.txt_F.BackColor = System.Drawing.SystemColors.Window;
            this.txt_F.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_F.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_F.Location = new System.Drawing.Point(557, 394);
            this.txt_F.Name = "txt_F";
            this.txt_F.ReadOnly = true;
            this.txt_F.Size = new System.Drawing.Size(63, 20);
            this.txt_F.TabIndex = 41;
            // 
            // txt_Smax
            // 
            this.txt_Smax.BackColor = System.Drawing.SystemColors.Window;
            this.txt_Smax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Smax.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Smax.Location = new System.Drawing.Point(493, 420);
            this.txt_Smax.Name = "txt_Smax";
            this.txt_Smax.ReadOnly = true;
            this.txt_Smax.Size = new System.Drawing.Size(63, 20);
            this.txt_Smax.TabIndex = 40;
            // 
            // btnCalc
            // 
            this.btnCalc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnCalc.Location = new System.Drawing.Point(268, 391);
            this.btnCalc.Name = "btnCalc";
            this.btnCalc.Size = new System.Drawing.Size(75, 23);
            this.btnCalc.TabIndex = 44;
            this.btnCalc.Tag = "/T";
            this.btnCalc.Text = "Rechnen";
            this.btnCalc.UseVisualStyleBackColor = true;
            this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
            // 
            // lbl_Vc
            // 
            this.lbl_Vc.AutoSize = true;
            this.lbl_Vc.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_Vc.ForeColor = System.Drawing.Color.Navy;
            this.lbl_Vc.Location = new System.Drawing.Point(365, 373);
            this.lbl_Vc.Name = "lbl_Vc";
            this.lbl_Vc.Size = new System.Drawing.Size(22, 15);
            this.lbl_Vc.TabIndex = 45;
            this.lbl_Vc.Text = "Vc";
            // 
            // lbl_fz
            // 
            this.lbl_fz.AutoSize = true;
            this.lbl_fz.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_fz.ForeColor = System.Drawing.Color.Navy;
            this.lbl_fz.Location = new System.Drawing.Point(429, 373);
            this.lbl_fz.Name = "lbl_fz";
            this.lbl_fz.Size = new System.Drawing.Size(12, 15);
            this.lbl_fz.TabIndex = 46;
            this.lbl_fz.Text = "f";
            // 
            // lbl_S
            // 
            this.lbl_S.AutoSize = true;
            this.lbl_S.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_S.ForeColor = System.Drawing.Color.Teal;
            this.lbl_S.Location = new System.Drawing.Point(493, 373);
            this.lbl_S.Name = "lbl_S";
            this.lbl_S.Size = new System.Drawing.Size(16, 15);
            this.lbl_S.TabIndex = 47;
            this.lbl_S.Text = "S";
            // 
            // lbl_F
            // 
            this.lbl_F.AutoSize = true;
            this.lbl_F.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_F.ForeColor = System.Drawing.Color.Teal;
            this.lbl_F.Location = new System.Drawing.Point(557, 373);
            this.lbl_F.Name = "lbl_F";
            this.lbl_F.Size = new System.Drawing.Size(15, 15);
            this.lbl_F.TabIndex = 48;
            this.lbl_F.Text = "F";
            // 
            // lbl_Smax
            // 
            this.lbl_Smax.AutoSize = true;
            this.lbl_Smax.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lbl_Smax.Location = new System.Drawing.Point(452, 422);
            this.lbl_Smax.Name = "lbl_Smax";
            this.lbl_Smax.Size = new System.Drawing.Size(35, 15);
            this.lbl_Smax.TabIndex = 49;
            this.lbl_Smax.Text = "Smax";
            // 
            // lbl_D
            // 
            this.lbl_D.AutoSize = true;
            this.lbl_D.Location = new System.Drawing.Point(363, 245);
            this.lbl_D.Name = "lbl_D";
            this.lbl_D.Size = new System.Drawing.Size(80, 13);
            this.lbl_D.TabIndex = 51;
            this.lbl_D.Tag = "/T";
            this.lbl_D.Text = "Durchmesser D";
            // 
            // txt_D
            // 
            this.txt_D.Location = new System.Drawing.Point(268, 242);
            this.txt_D.Name = "txt_D";
            this.txt_D.Size = new System.Drawing.Size(75, 20);
            this.txt_D.TabIndex = 50;
            // 
            // txt_Sort
            // 
            this.txt_Sort.BackColor = System.Drawing.SystemColors.Control;
            this.txt_Sort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_Sort.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txt_Sort.Location = new System.Drawing.Point(287, 177);
            this.txt_Sort.Name = "txt_Sort";
            this.txt_Sort.ReadOnly = true;
            this.txt_Sort.Size = new System.Drawing.Size(100, 20);
            this.txt_Sort.TabIndex = 52;
            this.txt_Sort.Visible = false;
            // 
            // pnl_Line
            // 
            this.pnl_Line.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Line.Location = new System.Drawing.Point(130, 186);
            this.pnl_Line.Name = "pnl_Line";
            this.pnl_Line.Size = new System.Drawing.Size(497, 1);
            this.pnl_Line.TabIndex = 53;
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSave.Location = new System.Drawing.Point(268, 422);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 54;
            this.btnSave.Tag = "/T";
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.SaveButtonClick);
            // 
            // cbo_Schneidstoff
            // 
            this.cbo_Schneidstoff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbo_Schneidstoff.DropDownWidth = 400;
            this.cbo_Schneidstoff.FormattingEnabled = true;
            this.cbo_Schneidstoff.Location = new System.Drawing.Point(268, 204);
            this.cbo_Schneidstoff.Name = "cbo_Schneidstoff";
            this.cbo_Schneidstoff.Size = new System.Drawing.Size(118, 21);
            this.cbo_Schneidstoff.TabIndex = 21;
            this.cbo_Schneidstoff.SelectedIndexChanged += new System.EventHandler(this.cbo_Schneidstoff_SelectedIndexChanged);
            // 
            // OperationBaseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(639, 485);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnl_Line);
            this.Controls.Add(this.txt_Sort);
            this.Controls.Add(this.lbl_D);
            this.Controls.Add(this.txt_D);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.lbl_fz);
            this.Controls.Add(this.lbl_F);
            this.Controls.Add(this.picbox_Operation);
            this.Controls.Add(this.lbl_Smax);
            this.Controls.Add(this.lbl_Vc);
            this.Controls.Add(this.btnCalc);
            this.Controls.Add(this.txt_Vc);
            this.Controls.Add(this.txt_F);
            this.Controls.Add(this.txt_S);
            this.Controls.Add(this.lbl_S);
            this.Controls.Add(this.txt_Smax);
            this.Controls.Add(this.txt_fz);
            this.Controls.Add(this.lbl_F_Units);
            this.Controls.Add(this.lbl_fz_Units);
            this.Controls.Add(this.txt_Beschreibung);
            this.Controls.Add(this.lbl_Vc_Units);
            this.Controls.Add(this.cbo_Schneidstoff);
            this.Controls.Add(this.txt_Nr);
            this.Controls.Add(this.txt_Description);
            this.Controls.Add(this.btnChangeMat);
            this.Controls.Add(this.txt_Design);
            this.Controls.Add(this.txt_Descript);
            this.Controls.Add(this.lbl_S_Units);
            this.Controls.Add(this.txt_Bemerkung);
            this.Controls.Add(this.lblSchneidstoff);
            this.Controls.Add(this.txt_Quality);
            this.MaximumSize = new System.Drawing.Size(647, 512);
            this.MinimumSize = new System.Drawing.Size(647, 512);
            this.Name = "OperationBaseForm";
            this.Tag = "/T";
            this.Text = "Cutting operation";
            this.Load += new System.EventHandler(this.OperationBaseForm_Load);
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
            this.Controls.SetChildIndex(this.lbl_S, 0);
            this.Controls.SetChildIndex(this.txt_S, 0);
            this.Controls.SetChildIndex(this.txt_F, 0);
            this.Controls.SetChildIndex(this.txt_Vc, 0);
            this.Controls.SetChildIndex(this.btnCalc, 0);
            this.Controls.SetChildIndex(this.lbl_Vc, 0);
            this.Controls.SetChildIndex(this.lbl_Smax, 0);
            this.Controls.SetChildIndex(this.picbox_Operation, 0);
            this.Controls.SetChildIndex(this.lbl_F, 0);
            this.Controls.SetChildIndex(this.lbl_fz, 0);
            this.Controls.SetChildIndex(this.lblType, 0);
            this.Controls.SetChildIndex(this.wtMasterDataFooter, 0);
            this.Controls.SetChildIndex(this.wtMasterDataHeader, 0);
            this.Controls.SetChildIndex(this.txt_D, 0);
            this.Controls.SetChildIndex(this.lbl_D, 0);
            this.Controls.SetChildIndex(this.txt_Sort, 0);
            this.Controls.SetChildIndex(this.pnl_Line, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            ((System.ComponentModel.ISupportInitialize)(this.picbox_Operation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
