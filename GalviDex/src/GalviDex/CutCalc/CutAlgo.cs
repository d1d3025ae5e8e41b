/*
 * Holds the cutting-data result types, a cutting-material entity and the base class for every
 * cutting calculation. CuttingOperation collects the selected machine, material, material class
 * and tool or part, then builds a Schneidstoff. That Schneidstoff resolves a CutMat ID (BaseSort)
 * from the tool or part's Sort or Design text. Subclasses override Calc and
 * IsOperationTypeRelevant and use the protected helpers here to read factors from the CutMat,
 * Param, VcBasis and fzBasis tables through the static WTE0DP provider. WTE0DP must be assigned
 * before InitializeToolPart runs, and one of the Initialize overloads must run before Calc,
 * because Calc reads SStoff, ToolOrPart, ActiveMatClass and ActiveMachine.
 */
using System;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.CutCalc
{
    #region  Data classes ##########################################

    /// <summary>
    /// Result of a cutting calculation: cutting speed VC, feed per tooth fz, spindle speed S and
    /// feed rate F, with subclasses adding one operation-specific value.
    /// </summary>
    public class CuttingDataOut : CutData, IEquatable<CuttingDataOut>
    {
        #region Properties
        // This is a virtual property: There is no VC property in the base assembly (GalviDex.Platform.WTEntities.CutData)!
        public float VC { get { return Vc; } set { Vc = value; } }
        #endregion
        #region Constructors & Initializer
        public CuttingDataOut(WTDataProvider wtdp)
            : base(wtdp) { }
        /// <summary>
        /// Builds a result from explicit values through the parameterless base constructor, without
        /// a data provider.
        /// </summary>
        public CuttingDataOut(int _VC, float _fz, int _S, float _F)
            : base()
        {
            VC = _VC; fz = _fz; S = _S; F = _F;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Compares all four values with exact ==, so floats that differ only by rounding make two
        /// results unequal.
        /// </summary>
        public virtual bool Equals(CuttingDataOut that)
        {
            return this.VC == that.VC && this.fz == that.fz && this.S == that.S && this.F == that.F;
        }
        #endregion

    #region Overrides
        public override string ToString()
        {
            return String.Format("{0}: VC = {1}, fz = {2}, S = {3}, F = {4}", GetType().Name, VC, fz, S, F);
        }
    #endregion
    }

    public class ReamingDataOut : CuttingDataOut
    {
        /// <summary>
        /// Filled by Reaming.Calc as 0.1 + D / 100, e.g. 0.2 for D = 10.
        /// </summary>
        public float ReamingOverSize;
        public ReamingDataOut(WTDataProvider wtdp)
            : base(wtdp) { }
        public ReamingDataOut(int _VC, float _fz, int _S, float _F, float _ReamingOverSize)
            : base(_VC, _fz, _S, _F)
        {
            this.ReamingOverSize = _ReamingOverSize;
        }

        #region Public Methods
        public override bool Equals(CuttingDataOut that)
        {
            // The argument must really be a ReamingDataOut; the cast throws InvalidCastException
            // for any other CuttingDataOut.
            return base.Equals(that) && this.ReamingOverSize == ((ReamingDataOut)that).ReamingOverSize;
        }
        #endregion
    #region Overrides
        public override string ToString()
        {
            return String.Format("{0}, ReamingOverSize = {1}", base.ToString(), ReamingOverSize);
        }
    #endregion
    }

    public class DrilloutDataOut : CuttingDataOut
    {
        /// <summary>
        /// Filled by Drillout.Calc: 0.4 when ap is below 0.5, otherwise 0.8.
        /// </summary>
        public float SchneidenRadius;
        public DrilloutDataOut(WTDataProvider wtdp)
            : base(wtdp) { }
        public DrilloutDataOut(int _VC, float _fz, int _S, float _F, float _SchneidenRadius)
            : base(_VC, _fz, _S, _F)
        {
            this.SchneidenRadius = _SchneidenRadius;
        }

        #region Public Methods
        public override bool Equals(CuttingDataOut that)
        {
            // The cast requires the argument to be a DrilloutDataOut, as in ReamingDataOut.Equals.
            return base.Equals(that) && this.SchneidenRadius == ((DrilloutDataOut)that).SchneidenRadius;
        }
        #endregion
    #region Overrides
        public override string ToString()
        {
            return String.Format("{0}, SchneidenRadius = {1}", base.ToString(), SchneidenRadius);
        }
    #endregion
    }
    #endregion
    ///////////////////////////////////////////////////////////

    [DBTable("Sort", "ID", KeyName = "Sort")]
    public class Schneidstoff : WTReadOnlyEntity
    {
        /// <summary>
        /// Text matched against the Sort column when the entity loads; the BaseSort setter also
        /// overwrites it with the CutMat Basis value.
        /// </summary>
        public string Keyword;
        /// <summary>
        /// Resolved CutMat ID; while it is still 0 after loading, FillData treats the lookup as
        /// failed.
        /// </summary>
        private int _BaseSort;
        /// <summary>
        /// Owning operation; FillData asks it whether the tool fits the operation type and borrows
        /// its WTDP to load a part.
        /// </summary>
        internal CuttingOperation CutOperation;

        #region Properties ----

        [DBFieldLong(Autonumber = true)]
        public long ID { get { return Nr; } set { Nr = value; } }
        [DBFieldString(DBFieldName="[Sort]", Selectable=true)]
        public string Sort { get; set; }
        [DBFieldInt]
        public int BaseSort
        {
            get { return _BaseSort; }
            // Assigning BaseSort queries CutMat immediately, so every assignment replaces Keyword.
            set { _BaseSort = value; SetKeywordByBaseSort(value); }
        }
        #endregion Properties ----

        #region Constructors & Initializer

        public Schneidstoff(WTDataProvider _wtdp, int _id, CuttingOperation op)
            :base(_wtdp, _id)
        {
            CutOperation = op;
        }

        public Schneidstoff(string keyw, int bsort)
        {
            Initialize(keyw, bsort);
        }

        /// <summary>
        /// Keyword is set first but is replaced right away by the Basis value read for bsort
        /// through the BaseSort setter.
        /// </summary>
        public void Initialize(string keyw, int bsort)
        {
            Keyword = keyw;
            BaseSort = bsort;
        }
        #endregion

        #region Protected Methods

        protected override void AssignValuesToSelectParameters()
        {
            // Binds Keyword as the Sort parameter of the select run by FillData(true).
            AssignValueToCommandParameter(SelectCommand, "Sort", Keyword);
        }
        #endregion

        void SetKeywordByBaseSort(int bsort)
        {
            // bsort is an int, so concatenating it into the SQL only ever adds digits; the Basis
            // value is read from the result.
            using(WTDataSet dset = WTDP.OpenDataset("SELECT DISTINCTROW Basis, ID FROM CutMat WHERE ID = " + bsort.ToString() + ";")) {
                this.Keyword = dset.GetFieldValue<string>("Basis");
            }
        }

        /// <summary>
        /// Returns at once when BaseSort is already positive. A Tool whose type does not fit the
        /// operation is swapped for the Part with the same Nr, and the lookups below then use that
        /// part. It tries Sort first, then Design, and throws BasisNotFound if neither yields a
        /// BaseSort.
        /// </summary>
        public void FillData(ToolAndPartBase toolpart)
        {
            if (BaseSort > 0) return;

            if (toolpart is Tool && !CutOperation.IsOperationTypeRelevant()) {
                // The recursive call goes through the non-Tool path because toolpart now holds a
                // Part.
                toolpart = new Part(CutOperation.WTDP, toolpart.Nr);
                toolpart.FillData(true);
                FillData(toolpart);
            }

            // A null Sort becomes an empty string so the select still gets a parameter value.
            Keyword = toolpart.Sort ?? String.Empty;
            FillData(true);
            if (this.BaseSort == 0)
            {
                Keyword = toolpart.Design ?? String.Empty;
                FillData(true);
            }

            if (this.BaseSort == 0)
                throw new CutCalcException(CutCalcException.ErrorCodes.BasisNotFound);
        }

        public override string ToString()
        {
            return "Schneidstoff: (" + Keyword + "/" + BaseSort.ToString() + ")";
        }
    }

    /// <summary>
    /// Base of all cutting calculations; it holds the loaded entities that Calc reads and the
    /// lookup helpers over the parameter tables.
    /// </summary>
    public class CuttingOperation
    {
        public WTDataProvider WTDP;
        /// <summary>
        /// Shared by every instance; the Schneidstoff built in InitializeToolPart and every
        /// protected lookup read through it, while the entities use the per-instance WTDP.
        /// </summary>
        public static WTDataProvider WTE0DP;

        public MaterialBase ActiveMaterial;
        public MatClass ActiveMatClass;
        public Machine ActiveMachine;
        public ToolAndPartBase ToolOrPart;
        public Schneidstoff SStoff;

        public CuttingOperation(WTDataProvider wtdp)
        {
            WTDP = wtdp;
        }

        public static int Round(double src)
        {
            // Math.Round uses banker's rounding by default, so 2.5 gives 2 and 3.5 gives 4 before
            // the cast to int.
            return (int)Math.Round(src); 
        }

        /// <summary>
        /// Each entity is always created, but only loaded when its number is positive. A machine
        /// number of 0 falls back to SetDefault so SMax is still usable in Calc.
        /// </summary>
        public void Initialize(long machineNr, long matNr, long matClassNr)
        {
            ActiveMaterial = new MaterialBase(WTDP, matNr);
            if (matNr > 0) ActiveMaterial.FillData(false);

            ActiveMatClass = new MatClass(WTDP, matClassNr);
            if (matClassNr > 0) ActiveMatClass.FillData(false);

            ActiveMachine = new Machine(WTDP, machineNr);
            if (machineNr > 0) ActiveMachine.FillData(false);
            else ActiveMachine.SetDefault();
        }

        public void InitializeToolPart(long part, long tool)
        {
            ToolAndPartBase toolpart = null;

            // A non-zero tool wins over the part; both 0 throws ParameterOutOfRange.
            if (tool != 0) toolpart = new Tool(WTDP, tool);
            else if (part != 0) toolpart = new Part(WTDP, part);
            else throw new CutCalcException(
                                    CutCalcException.ErrorCodes.ParameterOutOfRange,
                                    ": " + this.GetType().Name,
                                    null);
            InitializeToolPart(toolpart);
        }

        public void InitializeToolPart(ToolAndPartBase toolpart)
        {
            if (toolpart == null) throw new CutCalcException(
                                    CutCalcException.ErrorCodes.ParameterOutOfRange,
                                    ": " + this.GetType().Name, 
                                    null);
            ToolOrPart = toolpart;
            ToolOrPart.FillData(false);

            // The cutting material is always read through WTE0DP, starting with ID 0 and this
            // operation as owner.
            SStoff = new Schneidstoff(WTE0DP, 0, this);
            try
            {
                // CutCalcException from the lookup is swallowed, so the tool or part stays loaded
                // and SStoff keeps BaseSort 0.
                SStoff.FillData(SStoff.CutOperation.ToolOrPart);
            }
            catch (CutCalcException) { }
        }

        /// <summary>
        /// Takes machine, material and class from AppUserSelections and the tool or part from
        /// TempSettings; the tool is preferred when both are set.
        /// </summary>
        public void Initialize()
        {
            Initialize(GetActiveMachineNr(), GetMatNr(), GetMatClassNr());
            InitializeToolPart(GetActivePart(), GetActiveTool());
        }

        public void Initialize(ToolAndPartBase toolpart)
        {
            Initialize(GetActiveMachineNr(), GetMatNr(), GetMatClassNr());
            InitializeToolPart(toolpart);
        }

        public void Initialize(bool toolHasPreference)
        {
            Initialize(GetActiveMachineNr(), GetMatNr(), GetMatClassNr());
            InitializeToolPart(toolHasPreference);
        }

        /// <summary>
        /// Exactly one source is passed on; with loadTool true and no active tool both numbers are
        /// 0 and the call throws ParameterOutOfRange.
        /// </summary>
        public void InitializeToolPart(bool loadTool)
        {
            long tool = loadTool ? GetActiveTool() : 0L;
            long part = loadTool ? 0L : GetActivePart();
            InitializeToolPart(part, tool);
        }

        /// <summary>
        /// Subclasses must override this; the base version always throws.
        /// </summary>
        public virtual CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            throw new CutCalcException(GetType().Name + ": Method is not implemented: Calc", null);
        }

        public long GetActiveMachineNr()
        {
            // A missing selection becomes 0, which Initialize treats as "do not load".
            return AppUserSelections.GetInstance().SelMachineNr ?? 0;
        }

        public long GetActivePart()
        {
            return TempSettings.GetInstance().ActivePartID ?? 0;
        }

        public long GetActiveTool()
        {
            return TempSettings.GetInstance().ActiveToolNr ?? 0;
        }

        public long GetMatNr()
        {
            return AppUserSelections.GetInstance().SelMaterialNr ?? 0;
        }

        public long GetMatClassNr()
        {
            return AppUserSelections.GetInstance().SelMatClassNr ?? 0;
        }

        /// <summary>
        /// Initialize must have run first, since ActiveMaterial is created there.
        /// </summary>
        public void UpdateActiveMaterial(long matNr)
        {
            this.ActiveMaterial.FillData(matNr, true);
        }

        public void UpdateActiveMatClass(long matClassNr)
        {
            this.ActiveMatClass.FillData(matClassNr, true);
        }

        #region Protected Methods
        protected virtual bool IsWendeplatte(int type)
        {
            // Type codes 1, 3 and 15 count here; Lathe and Planen add 13 and 14.
            return (type == 1 || type == 3 || type == 15);
        }

        protected float Get_WPLFakt(int type)
        {
            // Any other type returns 1, which leaves the VC product unchanged.
            if (!IsWendeplatte(type))
                return 1f;
            return WTE0DP.GetScalarAsFloat(
                "SELECT TOP 1 [K1] FROM Param WHERE ([Name]='WPL');", 0);
        }

        /// <summary>
        /// Schneidstoff.FillData calls this when the item is a Tool, so an operation without an
        /// override throws on that path.
        /// </summary>
        public virtual bool IsOperationTypeRelevant()
        {
            throw new CutCalcException("Method is not implemented: IsOperationTypeRelevant()", null);
        }

        /// <summary>
        /// Reads VFaktor, Basis and HSC_OK from CutMat for the given ID. It throws Schneidstoff
        /// when no row exists and SchneidstoffParameter when VFaktor is 0 or Basis is "0". Basis
        /// later names a VcBasis column.
        /// </summary>
        protected void Update_VFactor_Basis_HSCOK(int ssid, out float vf, out string b, out bool hsc_ok)
        {
            using (WTDataSet dset = WTE0DP.OpenDataset("SELECT DISTINCTROW [Basis],[VFaktor],[HSC_OK] FROM CutMat WHERE (([ID]=" + ssid + "));"))
            {
                if (dset.IsEmpty()) throw new CutCalcException(CutCalcException.ErrorCodes.Schneidstoff);

                vf = dset.GetFieldValue<float>("VFaktor");
                b = dset.GetFieldValue<string>("Basis");
                hsc_ok = dset.GetFieldValue<bool>("HSC_OK");
            }
            if (0f == vf || "0" == b) throw new CutCalcException(CutCalcException.ErrorCodes.SchneidstoffParameter);
        }

        protected void Update_VFactor_Basis(int ssid, out float vf, out string b)
        {
            bool hsc_dummy;
            Update_VFactor_Basis_HSCOK(ssid, out vf, out b, out hsc_dummy);
        }

        /// <summary>
        /// The name is sent as a bound parameter; K1 and K2 are taken from the result row.
        /// </summary>
        protected void Update_Params(string keyword, out float k1, out int k2)
        {
            using (WTDataSet dset = WTE0DP.OpenDataset("SELECT DISTINCTROW [K1],[K2] FROM Param WHERE ([Name]=@Name);",
                        new QueryParametersDefinition[] {
                            new QueryParametersDefinition("@Name", null, System.Data.DbType.String, 50, keyword, false)
                        }))
            {
                k1 = dset.GetFieldValue<float>("K1");
                k2 = dset.GetFieldValue<int>("K2");
            }
        }

        /// <summary>
        /// The name is put into the SQL text directly; the callers shown pass constant names.
        /// </summary>
        protected void Update_Param(string keyword, out float k1)
        {
            k1 = WTE0DP.GetScalarAsFloat(
                "SELECT TOP 1 [K1] FROM Param WHERE ([Name]='" + keyword + "');", 0);
        }

        /// <summary>
        /// compareSign is inserted into the SQL text, and sorting by Size ascending makes the first
        /// row the smallest Size meeting the comparison. For example, "&gt;=" with 1.5 against
        /// sizes 1, 2 and 4 yields the Size 2 row.
        /// </summary>
        protected void Update_ParamsBySize(string keyword, float basicSize, string compareSign, out float k1, out int k2)
        {
            string qStr = "SELECT DISTINCTROW [Size],[K1],[K2] FROM Param WHERE ([Name]=@Name) AND ([Size]"
                         + compareSign + "@basicSize) ORDER BY [Size] ASC;";

            using (WTDataSet dset = WTE0DP.OpenDataset(qStr,
                        new QueryParametersDefinition[] {
                            new QueryParametersDefinition("@Name", null, System.Data.DbType.String, 50, keyword, false),
                            new QueryParametersDefinition("@basicSize", null, System.Data.DbType.Single, 0, basicSize, false)
                        }
                    )
                 )
            {
                k1 = dset.GetFieldValue<float>("K1");
                k2 = dset.GetFieldValue<int>("K2");
            }
        }

        /// <summary>
        /// basis is used as a column name and dmc is inserted unquoted; a V0 of 0 throws
        /// SchneidstoffParameter.
        /// </summary>
        protected void Update_R0_V0(string basis, string dmc, out int R0, out int V0)
        {
            using (WTDataSet dset = WTE0DP.OpenDataset(
                                    "SELECT DISTINCTROW [R0],[" + basis + "] FROM VcBasis WHERE (([DMC]=" + dmc + "));"))
            {
                R0 = dset.GetFieldValue<int>("R0"); ;
                V0 = dset.GetFieldValue<int>(basis);
            }
            if (V0 == 0) throw new CutCalcException(CutCalcException.ErrorCodes.SchneidstoffParameter);
        }

        protected float Update_fz(int workType, int r, float minD)
        {
            // Picks fz0 for the work type and row index r with the smallest BisD at or above minD.
            // For example, minD 10 with BisD values 6, 12 and 20 yields the 12 row.
            string qStr =
                "SELECT DISTINCTROW [fz0] FROM fzBasis WHERE ((" +
                "[WorkType]=@WorkType AND [R]=@R" +
                ") AND [BisD]>=@MinD) ORDER BY [BisD];";
            using (WTDataSet dset = WTE0DP.OpenDataset(qStr,
                        new QueryParametersDefinition[] {
                            new QueryParametersDefinition("@WorkType", null, System.Data.DbType.Int32, 0, workType, false),
                            new QueryParametersDefinition("@R", null, System.Data.DbType.Int32, 0, r, false),
                            new QueryParametersDefinition("@MinD", null, System.Data.DbType.Single, 0, minD, false)
                        }))
            {
                return dset.GetFieldValue<float>("fz0");
            }
        }

        #endregion
    }
}
