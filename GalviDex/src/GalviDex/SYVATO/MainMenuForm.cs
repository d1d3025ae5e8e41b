/*
 * Shows the active material (or material class) and the current tool or part in read-only boxes,
 * and opens the dialogs for each cutting operation. One CuttingOperation is created per form and
 * shared with every operation dialog and with the material selection. The constructor that takes
 * an entity name finds the tool or part and initializes that shared object. The Load event then
 * fills the text boxes from it. Material changes come back through the selection form's
 * DataCommitted event, which updates CutOp first and then the boxes.
 */
#region Using

using System;
using System.Windows.Forms;
using GalviDex.Platform;
using GalviDex.Base;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;
using GalviDex.Base.UI.Forms;

#endregion Using

namespace GalviDex.SYVATO
{
    #region Class MainMenuForm

    /// <summary>
    /// Mainform
    /// </summary>
    [WTLanguageInfo("SYVATO")]
    public partial class MainMenuForm : WTMenuForm
    {
        #region Fields

        /// <summary>
        /// Created in InitializeInstance and passed unchanged to every operation form, so all
        /// dialogs see the same material and tool or part.
        /// </summary>
        CuttingOperation CutOp;         // Aktueller Arbeitsgang
        private Label lblMaterial;
        private TextBox txt_Nr;         // Material-Nr.
        private TextBox txt_MatDescription;
        private TextBox txt_Quality;    // Qualität
        private Button btnChangeMat;
        private TextBox txt_partsDMC;
        private TextBox txt_partsDescript;
        private TextBox txt_partsDesign;
        private TextBox txt_partsSort;
        private Button btnDrilling;
        private Button btnDrillout;
        private Button btnReaming;
        private Button btnMilling;
        private Button btnPlanen;
        private Button btnScrew;
        private Button btnLathe;

        private TextBox txt_toolsSort;
        private TextBox txt_toolsDesign;
        private TextBox txt_toolsDescript;
        private TextBox txt_toolsDMC;
        private Label lbl_PartID;
        private Label lbl_ToolNr;

        #endregion Fields

        #region Constructor

        #endregion Constructor
        /// <summary>
        /// Builds the form and a fresh CutOp, but assigns no tool or part to it.
        /// </summary>
        public MainMenuForm()
        {
            InitializeInstance();
        }
        /// <summary>
        /// If no tool or part is found, WTLang message 5 is thrown as a WTEntityException, so this
        /// constructor never returns a form without an entity.
        /// </summary>
        public MainMenuForm(string entityName)
        {
            InitializeInstance();

            // Tool bzw. Part ermitteln
            ToolAndPartBase entity = ToolAndPartBase.GetCurrentToolPart(entityName, WTDP);

            if (entity == null)
            {
                throw new WTEntityException(WTLang.GetMsg(5));
            }

            CutOp.Initialize(entity);
        }

        private void InitializeInstance()
        {
            InitializeComponent();
            // Assigned to the class before the instance is constructed, so the new
            // CuttingOperation is created after the application's value is in place.
            CuttingOperation.WTE0DP = SYVATO_App.WTE0DP;
            CutOp = new CuttingOperation(WTDP);

            // With no database user, the user label is hidden, but lblDBUser2 still gets the name
            // from TempSettings.
            if (String.IsNullOrEmpty(WTDP.WTUser))
            {
                lblDBUser.Visible = false;
            }
            lblDBUser2.Text = GalviDex.Base.TempSettings.GetInstance().UserName;
        }
#region Event-Handler

        #region ShowOperationForm

        /// <summary>
        /// ShowDialog blocks until the operation form closes, so Activate only runs after the
        /// dialog has been dismissed. The dialog gets no taskbar entry of its own.
        /// </summary>
        private void ShowOperationForm(OperationBaseForm form)
        {
            // Kein show in der Taskbar für  das Form anzeigen
            form.ShowInTaskbar = false;
            form.ShowDialog();
            form.Activate();

        }

        #endregion ShowOperationForm

        #region btnDrilling

        /// <summary>
        /// Each operation button follows the same pattern: the form comes from GetInstance with the
        /// shared CutOp and is shown modally.
        /// </summary>
        private void btnDrilling_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = DrillingForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }

        #endregion btnDrilling

        #region btnDrillout

        private void btnDrillout_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = DrilloutForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }
        #endregion btnDrillout

        #region btnReaming

        private void Reaming_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = ReamingForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }

        #endregion btnReaming


        #region btnMilling

        private void btnMilling_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = MillingForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }

        #endregion btnMilling

        #region btnPlanen

        private void btnPlanen_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = PlanenForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }

        #endregion btnPlanen

        #region btnSrew

        private void btnSrew_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = ScrewForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }

        #endregion btnSrew

        #region btnLathe

        private void btnLathe_Click(object sender, System.EventArgs e)
        {
            OperationBaseForm form = LatheForm.GetInstance(CutOp);
            ShowOperationForm(form);
        }

        #endregion btnLathe

        #region btnChangeMat

        /// <summary>
        /// Unlike the operation forms, the selection form is shown modelessly, so the chosen
        /// material only arrives later through DataCommitted.
        /// </summary>
        private void btnChangeMat_Click(object sender, EventArgs e)
        {
            MaterialForm matSelectionForm = MaterialForm.GetInstance(MaterialFormPreviewMode.SelectOnly);
            matSelectionForm.DataCommitted += mf_DataCommitted;            
            matSelectionForm.Show();            
        }

        /// <summary>
        /// A null or non-positive value means nothing was chosen. The class is applied before the
        /// material. For example, ClassNr 3 with MatNr null updates only the class and empties the
        /// number box. If both are set, the material update runs last, so the boxes end up showing
        /// the material.
        /// </summary>
        void mf_DataCommitted(object sender, MaterialFormResult e)
        {
            if (e.ClassNr != null && e.ClassNr > 0)
            {
                // Wenn eine Matklasse ausgewählt wurde
                // in jedenfall active classe ändern
                UpdateActiveMatClass((long)e.ClassNr);
            }
            
            if (e.MatNr != null && e.MatNr > 0)
            {
                UpdateActiveMaterial((long)e.MatNr);
            }
        }

        /// <summary>
        /// Every path that shows material data writes the three read-only boxes through this
        /// method.
        /// </summary>
        private void SetMaterialFields(string nr, string descr, string quality)
        {
            txt_Nr.Text = nr;
            txt_MatDescription.Text = descr;
            txt_Quality.Text = quality;
        }

        #endregion btnChangeMat

        // Daten anzeigen
        private void LoadData()
        {
            // Material-Daten laden
            if (CutOp.ActiveMaterial.Nr > 0)
            {
                // A material number above zero takes priority over the class. If neither number is
                // above zero, the boxes keep whatever text they already had.
                SetMaterialFields(CutOp.ActiveMaterial.Nr.ToString(), CutOp.ActiveMaterial.Description, CutOp.ActiveMaterial.Quality);                
            }
            else if (CutOp.ActiveMatClass.Nr > 0)
            {
                SetMaterialFields("", CutOp.ActiveMatClass.Description, CutOp.ActiveMatClass.Quality);                
            }                        

            // Tool oder Part im Kopf des Formulars
            ReloadToolPart();
        }

        /// <summary>
        /// Fills the tool row or the part row, depending on the runtime type, and hides the other
        /// row.
        /// </summary>
        private void ReloadToolPart()
        {
            if (CutOp.ToolOrPart is Tool)
            {
                txt_toolsDMC.Text = CutOp.ToolOrPart.DMC.ToString();
                txt_toolsDescript.Text = CutOp.ToolOrPart.Descript;
                txt_toolsDesign.Text = CutOp.ToolOrPart.Design;
                txt_toolsSort.Text = CutOp.ToolOrPart.Sort;
                txt_partsDescript.Visible =
                txt_partsDesign.Visible =
                txt_partsDMC.Visible =
                txt_partsSort.Visible = false;
            }
            else
            {
                // Anything that is not a Tool is treated as a Part here. Any other type would make
                // this cast throw.
                Part part = (Part)CutOp.ToolOrPart;
                txt_partsDMC.Text = part.DMC.ToString();
                txt_partsDescript.Text = part.Descript;
                txt_partsDesign.Text = part.Design;
                txt_partsSort.Text = part.Sort;
                txt_toolsDescript.Visible =
                txt_toolsDesign.Visible =
                txt_toolsDMC.Visible =
                txt_toolsSort.Visible = false;
            }

            // Part-ID bzw. Tool-Nr. nicht mehr editierbar anzeigen
            lbl_PartID.Text = CutOp.ToolOrPart is Part ? ((Part)CutOp.ToolOrPart).ID.ToString() : "";
            // Only one of the two labels gets a value; the other is set to an empty string.
            lbl_ToolNr.Text = CutOp.ToolOrPart is Tool ? CutOp.ToolOrPart.Nr.ToString() : "";
        }

        /// <summary>
        /// Runs after the constructor, so CutOp is already set up when the fields are filled.
        /// </summary>
        private void MainMenuForm_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        #endregion Event-Handler

        /// <summary>
        /// Activebmat. und Activemateri. in CutOp aktualisieren
        /// </summary>
        /// <param name="matNr"></param>
        private void UpdateActiveMaterial(long matNr)
        {
            // The boxes show whatever CutOp holds after the update, not the number that was passed
            // in.
            CutOp.UpdateActiveMaterial(matNr);

            // Textboxen aktualisieren
            SetMaterialFields(CutOp.ActiveMaterial.Nr.ToString(), CutOp.ActiveMaterial.Description, CutOp.ActiveMaterial.Quality);
        }

        private void UpdateActiveMatClass(long matClassNr)
        {
            CutOp.UpdateActiveMatClass(matClassNr);

            // A class has no material number, so the number box is cleared.
            SetMaterialFields("", CutOp.ActiveMatClass.Description, CutOp.ActiveMatClass.Quality);
        }

        /// <summary>
        /// ShowHelp comes from the WTMenuForm base.
        /// </summary>
        private void btnHelp_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }
    }
    #endregion Class MainMenuForm
}
