/*
 * Implements the concrete calculations: Drilling, Lathe, Drillout, Reaming, Screw, Planen and
 * Milling. Each Calc casts the input to its own type, converts it to metric when the tool is
 * non-metric, and checks the required dimensions. It then multiplies the base speed V0 from
 * VcBasis by CutMat's VFaktor and by operation factors from Param to get VC. Most of them derive a
 * clamped row index r from R0 and the sort offsets to look up fz in fzBasis. S is the spindle
 * speed for VC at diameter D, capped by the machine's SMax, and F is S times fz, multiplied by the
 * tooth count where one is given.
 */
using System;
using System.Linq;
using GalviDex.Base;
using GalviDex.Platform.WTEntities;

namespace GalviDex.CutCalc
{
    public class Drilling : CuttingOperation
    {
        #region Public Methods
        public Drilling(WTDataProvider wtdp)
            : base(wtdp) { }

        /// <summary>
        /// True only when every bit of OperationTypes.Drilling is set in the tool's operation type.
        /// </summary>
        public override bool IsOperationTypeRelevant()
        {
            return (ToolOrPart.GetOperationType() & OperationTypes.Drilling) == OperationTypes.Drilling;
        }

        public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            // Default depth-to-diameter ratio, matching the ap of 2·D used when no depth is given.
            float lagebeiwert = 2;
            float ikbeiwert = 1;
            int iksort = 0;
            // The cast yields the caller's own object, so the metric conversion and the ap default
            // below change the input passed in.
            DrillingDataIn dataInm = (DrillingDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric(); 

            CuttingDataOut dataOut = new CuttingDataOut(WTDP);

            if (0f == dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "D");
            if (0f == dataInm.ap) dataInm.ap = dataInm.D * 2;
                else lagebeiwert = dataInm.ap / dataInm.D;
            float _VFaktor; string _Basis;
            Update_VFactor_Basis(SStoff.BaseSort, out _VFaktor, out _Basis);
            // Without cooling the factor stays 1 and the sort offset 0.
            if (dataInm.Cooling) Update_Params("IK_BOHR", out ikbeiwert, out iksort);

            float ld_bohr; int ld_sort;
            // Takes the LD_BOHR row with the smallest Size at or above the ratio.
            Update_ParamsBySize("LD_BOHR", lagebeiwert, ">=", out ld_bohr, out ld_sort);

            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            // For example, V0 100 and VFaktor 1.2 with all other factors 1 give VC 120.
            dataOut.VC = Round(V0 * _VFaktor * ikbeiwert * ld_bohr * Get_WPLFakt(ToolOrPart.MaskNr));

            // Clamped to 1..9; e.g. R0 7 + iksort 1 + ld_sort 3 = 11 becomes 9.
            int r = Math.Max(Math.Min(R0 + iksort + ld_sort, 9), 1);
            // Diameters above 80 are looked up as 80.
            dataOut.fz = Update_fz(1, r, Math.Min(dataInm.D, 80f));

            // 1000·VC / (π·D) gives revolutions per minute; VC 120 at D 10 gives 3819.7, rounded
            // to 3820 unless SMax is lower.
            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D)) * dataOut.VC, ActiveMachine.SMax));
            // For example, S 3820 with fz 0.2 gives F 764.
            dataOut.F = Round(dataOut.S * dataOut.fz);

            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;
        }
        #endregion
    }

    public class Lathe : CuttingOperation
    {
        #region Public Methods
        public Lathe(WTDataProvider wtdp)
            : base(wtdp)
        {            
        }

        public override bool IsOperationTypeRelevant()
        {
            return (ToolOrPart.GetOperationType() & OperationTypes.Lathe) == OperationTypes.Lathe;
        }

        protected override bool IsWendeplatte(int type)
        {
            return base.IsWendeplatte(type) ||type == 13 || type == 14; 
        }

        public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            float ae_ap = 1;

            int ld_fraes_sort = 0;
            
            LatheDataIn dataInm = (LatheDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric();

            CuttingDataOut dataOut = new CuttingDataOut(WTDP);

            if (0f == dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "D");
            if (0f == dataInm.ae) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "ae");
                
            // The depth may not exceed the diameter.
            if (dataInm.ae > dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.Schnitttiefe);
            // The limit is 0.75 × CLength, e.g. 30 for a CLength of 40.
            if (dataInm.ae > 1.5 * 0.5 * ToolOrPart.CLength) throw new CutCalcException(CutCalcException.ErrorCodes.Ausladung);

            float _VFaktor; string _Basis;
            Update_VFactor_Basis(SStoff.BaseSort, out _VFaktor, out _Basis);

            float fraesFakt; int fraesSort;
            Update_Params("FRAES_FAKT", out fraesFakt, out fraesSort);

            float drehenFakt;
            Update_Param("Drehen", out drehenFakt);

            // After the check above, ae/D ≥ 1 holds only when ae equals D; otherwise ae_ap stays 1
            // and the sort offset 0.
            if (dataInm.ae / dataInm.D >= 1)
                Update_Params("LD_FRAES", out ae_ap, out ld_fraes_sort);

            float ae_fraes; int ae_sort;
            Update_ParamsBySize("ae_FRAES", (dataInm.ae / dataInm.D), ">=", out ae_fraes, out ae_sort);

            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            float ap_fraes = 1f;
            // With CLength 40: ae 25 gives 0.75, ae 8 gives 1.4, and ae 10 to 20 keeps 1.
            if (dataInm.ae > 0.5 * ToolOrPart.CLength) ap_fraes = 0.75f;
            else if (dataInm.ae < 0.25 * ToolOrPart.CLength) ap_fraes = 1.4f;

            // Unlike Milling, the product also includes the turning factor and the depth factor
            // ap_fraes.
            dataOut.VC = Round(V0 * _VFaktor * fraesFakt * ae_fraes * ae_ap * Get_WPLFakt(ToolOrPart.MaskNr) * drehenFakt * ap_fraes);
            // The offset of 20 moves r into the 21..32 band of fzBasis rows used with work type 4.
            int r = Math.Min(Math.Max(R0 + 20 + fraesSort + ld_fraes_sort + ae_sort, 21), 32);
            dataOut.fz = Update_fz(4, r, Math.Min(dataInm.D, 150f));
            // In the shallow case, fz is capped at the tool's CRadius.
            if (dataOut.fz > ToolOrPart.CRadius && dataInm.ae < 0.25 * ToolOrPart.CLength) dataOut.fz = ToolOrPart.CRadius;

            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D) * dataOut.VC), ActiveMachine.SMax));
            dataOut.F = Round(dataOut.S * dataOut.fz);

            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;
        }
        #endregion

    }
    /// <summary>
    /// Inherits IsOperationTypeRelevant from Drilling, so it checks the Drilling bit; it does its
    /// own validation and lookups and reports a cutting-edge radius.
    /// </summary>
    public class Drillout : Drilling
    {
        #region Public Methods
        public Drillout(WTDataProvider wtdp)
            : base(wtdp)
        { }

            public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            DrilloutDataIn dataInm = (DrilloutDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric();

            DrilloutDataOut dataOut = new DrilloutDataOut(WTDP);

            if (0f == dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "D");
            if (0f == dataInm.ap) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "ap");
            // teeth is used as a multiplier for F, so it must be at least 1.
            if (dataInm.teeth < 1) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterOutOfRange, "teeth", "0");

            // D must be at least twice ap, e.g. ap 3 needs D ≥ 6.
            if (dataInm.D < (2f * dataInm.ap)) throw new CutCalcException(CutCalcException.ErrorCodes.Ausbohr, "D, ap");
            if (dataInm.D < 2f) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMinValue, "D", "2mm");

            // Long tools use the LD_Ausb row with Size 6, others Size 3; the "=" comparison needs
            // an exact Size match.
            int ld = dataInm.isLong ? 6 : 3;

            float _VFaktor; string _Basis;
            Update_VFactor_Basis(SStoff.BaseSort, out _VFaktor, out _Basis);

            float ausbFakt; int ausbSort;
            Update_Params("Ausb_FAKT", out ausbFakt, out ausbSort);

            float ld_ausb, ap_ausb; int ld_sort, ap_sort;
            Update_ParamsBySize("LD_Ausb", ld, "=", out ld_ausb, out ld_sort);
            // ">" takes the smallest Size strictly above ap.
            Update_ParamsBySize("ap_Ausb", dataInm.ap, ">", out ap_ausb, out ap_sort);
                        
            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            dataOut.VC = Round(V0 * _VFaktor * ausbFakt * ap_ausb * ld_ausb * Get_WPLFakt(ToolOrPart.MaskNr));
            
            int r = Math.Min(Math.Max(R0 + 20 + ausbSort + ld_sort + ap_sort, 21), 32);
            // Diameters above 100 are looked up as 100.
            dataOut.fz = Update_fz(4, r, Math.Min(dataInm.D, 100f));

            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D) * dataOut.VC), ActiveMachine.SMax));
            // The feed rate also scales with the number of teeth.
            dataOut.F = Round(dataOut.S * dataOut.fz * dataInm.teeth);
            
            dataOut.SchneidenRadius = dataInm.ap < 0.5 ? 0.4f : 0.8f;
            
            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;
        }
        #endregion
    }
    public class Reaming : CuttingOperation
    {
        #region Public Methods
        public Reaming(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override bool IsOperationTypeRelevant()
        {
            return (ToolOrPart.GetOperationType() & OperationTypes.Reaming) == OperationTypes.Reaming;
        }

        public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            ReamingDataIn dataInm = (ReamingDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric(); 
            
            ReamingDataOut dataOut = new ReamingDataOut(WTDP);

            // D must be greater than 1, which also keeps the S division away from 0.
            if (dataInm.D <= 1) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterOutOfRange, "D", "1mm");

            dataOut.ReamingOverSize = 0.1f + dataInm.D / 100;

            float _VFaktor; string _Basis;
            Update_VFactor_Basis(SStoff.BaseSort, out _VFaktor, out _Basis);

            float reibFakt;
            Update_Param("Reib_FAKT", out reibFakt);

            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            dataOut.VC = Round(V0 * _VFaktor * reibFakt * Get_WPLFakt(ToolOrPart.MaskNr));
            // r = R0 + 60 clamped to 61..72, so reaming uses its own band of fzBasis rows.
            int r = Math.Min(Math.Max(R0 + 60, 61), 72);
            // D is passed without a cap, unlike the other operations.
            dataOut.fz = Update_fz(4, r, dataInm.D);

            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D)) * dataOut.VC, ActiveMachine.SMax));
            dataOut.F = Round(dataOut.S * dataOut.fz);
            
            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;
        }
        #endregion

    }

    public class Screw : CuttingOperation
    {
        #region Public Methods
        public Screw(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override bool IsOperationTypeRelevant()
        {
            return (ToolOrPart.GetOperationType() & OperationTypes.Screw) == OperationTypes.Screw;
        }

        public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            float fakt = 1;
            int fakt_sort = 0;
            float formerFakt = 1;

            ScrewDataIn dataInm = (ScrewDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric(); 

            CuttingDataOut dataOut = new CuttingDataOut(WTDP);

            // At least one of p and g must be given.
            if (dataInm.p == 0 && dataInm.g == 0) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "p, g");

            // The missing value comes from the other via the factor 25.4. When both are set and
            // their relative mismatch exceeds 3.3%, g is recomputed from p. For example, p 1.5 and
            // g 40 give 1 − 38.1/40 = 0.0475, so g becomes 38.1.
            if (dataInm.p == 0) dataInm.p = dataInm.g / 25.4f;
            else if (dataInm.g == 0) dataInm.g = dataInm.p * 25.4f;
            else if (Math.Abs(1f - 25.4f * dataInm.p / dataInm.g) > 0.033) dataInm.g = 25.4f * dataInm.p;

            if (0f == dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "D");

            float _VFaktor; string _Basis;
            Update_VFactor_Basis(SStoff.BaseSort, out _VFaktor, out _Basis);

            // Cooling and Former each pull an extra factor; otherwise both stay 1.
            if (dataInm.Cooling) Update_Params("IK_GEW", out fakt, out fakt_sort);
            if (dataInm.Former) Update_Param("Former_FAKT", out formerFakt);

            float gewFakt;
            Update_Param("GEW_FAKT", out gewFakt);
            
            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            dataOut.VC = Round(V0 * _VFaktor * gewFakt * formerFakt * fakt * Get_WPLFakt(ToolOrPart.MaskNr));
            // The feed is the pitch p itself rather than an fzBasis lookup, so F = S · p.
            dataOut.fz = dataInm.p;

            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D)) * dataOut.VC, ActiveMachine.SMax));
            dataOut.F = Round(dataOut.S * dataOut.fz);
            
            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;
        }
        #endregion

    }

    public class Planen: CuttingOperation
    {
        #region Public Methods
        public Planen(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override bool IsOperationTypeRelevant()
        {
            return (ToolOrPart.GetOperationType() & OperationTypes.Planen) == OperationTypes.Planen;
        }

        protected override bool IsWendeplatte(int type)
        {
            return base.IsWendeplatte(type) ||  type == 13 || type == 14;
        }

        public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            PlanenDataIn dataInm = (PlanenDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric(); 

            CuttingDataOut dataOut = new CuttingDataOut(WTDP);

            if (dataInm.teeth < 1) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterOutOfRange, "teeth", "0");
            // ae also serves as fz and as a divisor below, so values under 0.001 are rejected.
            if (dataInm.ae < 0.001) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterOutOfRange, "ae", "0");

            // The minimum diameter is 12 with a 0.1 tolerance, so 11.9 still passes.
            if (dataInm.D < 12f - 0.1) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMinValue, "D", "12mm");

            float _VFaktor; string _Basis;
            Update_VFactor_Basis(SStoff.BaseSort, out _VFaktor, out _Basis);

            float planFakt;
            Update_Param("Plan_FAKT", out planFakt);

            float planFzFakt;
            Update_Param("Plan_fz_FAKT", out planFzFakt);
            
            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            // The depth term is 0.8 + 0.2·planFzFakt / ae; e.g. planFzFakt 1 and ae 0.5 give 1.2,
            // so smaller ae raises VC.
            dataOut.VC = Round(V0 * _VFaktor * planFakt * (0.8 + planFzFakt*0.2/dataInm.ae)* Get_WPLFakt(ToolOrPart.MaskNr));
            // The feed per tooth is taken directly from ae.
            dataOut.fz = dataInm.ae;
            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D)) * dataOut.VC, ActiveMachine.SMax));
            dataOut.F = Round(dataOut.S * dataOut.fz * dataInm.teeth);

            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;

        }
        #endregion

    }

    public class Milling: CuttingOperation
    {
        #region Public Methods
        public Milling(WTDataProvider wtdp)
            : base(wtdp)
        {
        }

        public override bool IsOperationTypeRelevant()
        {
            return (ToolOrPart.GetOperationType() & OperationTypes.Milling) == OperationTypes.Milling;
        }

        public override CuttingDataOut Calc(CuttingDataIn dataIn)
        {
            MillingDataIn dataInm = (MillingDataIn)dataIn;

            if (ToolOrPart.NonMetric) dataInm.ConvertInchToMetric(); 



            // The smaller of ap and ae drives both the HSC test and the ae_FRAES ratio.
            float HSC_IN = Math.Min(dataInm.ap, dataInm.ae);
            
            float hscFakt = 1;
            int hscSort = 0;
            float lde_fraes = 1;
            int ld_fraes_sort = 0;
            
            CuttingDataOut dataOut = new CuttingDataOut(WTDP);

            if (0f == dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "D");
            if (0f == dataInm.ap) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "ap");
            if (0f == dataInm.ae) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterMissingError, "ae");
            if (dataInm.teeth < 1) throw new CutCalcException(CutCalcException.ErrorCodes.ParameterOutOfRange, "teeth", "0");

            if(dataInm.ae > dataInm.D) throw new CutCalcException(CutCalcException.ErrorCodes.Werkzeugdurchmesser);

            float _VFaktor; string _Basis; bool _HSC_OK;
            Update_VFactor_Basis_HSCOK(SStoff.BaseSort, out _VFaktor, out _Basis, out _HSC_OK);

            // The non-short-circuit & evaluates both sides. The HSC factor applies only when HSC
            // is requested, the smaller engagement is at most 0.1, and the cutting material's
            // HSC_OK is set; it is read from the HSC_Fakt row with Size exactly 1.
            if ((dataInm.HSC && HSC_IN <= 0.1f) & _HSC_OK)
                Update_ParamsBySize("HSC_Fakt", 1, "=", out hscFakt, out hscSort);

            float fraesFakt; int fraesSort;
            Update_Params("FRAES_FAKT", out fraesFakt, out fraesSort);

            // Only a depth at least equal to the diameter pulls the LD_FRAES factor and sort
            // offset.
            if ((dataInm.ap / dataInm.D) >= 1)
                Update_Params("LD_FRAES", out lde_fraes, out ld_fraes_sort);

            float ae_fraes; int ae_sort;
            Update_ParamsBySize("ae_FRAES", (HSC_IN / dataInm.D), ">=", out ae_fraes, out ae_sort);

            int R0, V0;
            Update_R0_V0(_Basis, ActiveMatClass.DMC, out R0, out V0);

            dataOut.VC = Round(V0 * _VFaktor * fraesFakt * ae_fraes * lde_fraes * hscFakt* Get_WPLFakt(ToolOrPart.MaskNr));
            // Same 21..32 band as Lathe, with the HSC sort offset added.
            int r = Math.Min(Math.Max(R0 + 20 + fraesSort + ld_fraes_sort + ae_sort + hscSort, 21), 32);
            dataOut.fz = Update_fz(4, r, Math.Min(dataInm.D, 150f));

            dataOut.S = Round(Math.Min((1000 / (Math.PI * dataInm.D) * dataOut.VC), ActiveMachine.SMax));
            // The feed rate is spindle speed × feed per tooth × teeth.
            dataOut.F = Round(dataOut.S * dataOut.fz * dataInm.teeth);

            dataOut.IsMetric = !ToolOrPart.NonMetric;
            return dataOut;
        }

        #endregion
    }
}
