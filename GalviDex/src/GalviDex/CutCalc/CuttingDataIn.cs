namespace GalviDex.CutCalc
{
    using System.Reflection;

    /// <summary>
    /// Base input record for the cutting calculations; every length is a public float field, which
    /// ConvertInchToMetric relies on.
    /// </summary>
    public class CuttingDataIn
    {
		public CuttingDataIn(float _D)
		{
			D = _D;
		}

		public override string ToString()
		{
			return string.Format("{0}: D = {1}", GetType().Name, D);
		}

		public void ConvertInchToMetric()
		{
			// Uses reflection over the public fields of the runtime type, so fields declared in
			// subclasses are converted too.
			foreach (FieldInfo fi in GetType().GetFields())
			{
				// Only float fields are scaled; int counts such as teeth and bool flags stay as
				// they are.
				if (fi.FieldType.ToString().Equals("System.Single"))
				{
					// Multiplies by 25.4 with nothing recording that it was done, so calling this
					// twice scales twice: 1 inch becomes 25.4 mm, then 645.16.
					fi.SetValue(this, (float)fi.GetValue(this) * 25.4f);
				}
			}
		}

		#region Variables
		/// <summary>
		/// Diameter of the Tool (mm)
		/// </summary>
		public float D;
        #endregion
	}

    public class ReamingDataIn : CuttingDataIn
    {
        public ReamingDataIn(float _D) : base(_D) { }
    }

    public class LatheDataIn : CuttingDataIn
    {
		public LatheDataIn(float _ae, float _D) : base(_D)
		{
			ae = _ae;
		}

		public override string ToString()
		{
			return string.Format("{0}, ae = {1}", base.ToString(), ae);
		}

        #region Variables
        /// <summary>
		/// Cut depth in dimension ae (mm)
		/// </summary>
		public float ae;
        #endregion
	}

    public class DrillingDataIn : CuttingDataIn
    {
		public DrillingDataIn(float _ap, float _D, bool _Cooling) : base(_D)
		{
			Cooling = _Cooling;
			ap = _ap;
		}

		public override string ToString()
		{
			return string.Format("{0}, Cooling = {1}, ap = {2}", base.ToString(), Cooling, ap);
		}

		#region Variables
		// Drilling, Screwing
		/// <summary>
		/// inside cooling
		/// </summary>
		public bool Cooling;    // 0=der Schmierstoff wird nicht durch des Werkzeug zugeführt; 1=der Schmierstoff wird durch das Bohrwerkzeug zugeführt
        /// <summary>
        /// Cut depth in dimension ap (mm)
        /// </summary>
        public float ap;
        #endregion
	}

    /// <summary>
    /// Extends the lathe input with a tooth count; the int is not touched by inch conversion.
    /// </summary>
    public class PlanenDataIn : LatheDataIn
    {
		public PlanenDataIn(float _ae, float _D, int _teeth) : base(_ae, _D)
		{
			teeth = _teeth;
		}

		public override string ToString()
		{
			return string.Format("{0}, teeth = {1}", base.ToString(), teeth);
		}

		#region Variables
		/// <summary>
		/// Number of teeth
		/// </summary>
		public int teeth;
        #endregion
	}

    /// <summary>
    /// This class and PlanenDataIn both hold ae, and GetFields returns it once, so it is scaled
    /// once.
    /// </summary>
    public class MillingDataIn : PlanenDataIn
    {
		public MillingDataIn(float _ap, float _ae, float _D, int _teeth, bool _HSC) : base(_ae, _D, _teeth)
		{
			ap = _ap;
			HSC = _HSC;
		}

		public override string ToString()
		{
			return string.Format("{0}, ap = {1}, HSC = {2}", base.ToString(), ap, HSC);
		}

        #region Variables
        /// <summary>
        /// Cut depth in dimension ap (mm)
        /// </summary>
        public float ap;
		/// <summary>
		/// High Speed Cutting
		/// </summary>
		public bool HSC;
        #endregion
	}

    public class DrilloutDataIn : CuttingDataIn
    {
        public DrilloutDataIn(float _ap, float _D, int _teeth, bool _isLong) : base(_D)
        {
            ap = _ap;
            teeth = _teeth;
            isLong = _isLong;
        }

        public override string ToString()
        {
            return string.Format("{0}, ap = {1}, teeth = {2}, isLong = {3}", base.ToString(), ap, teeth, isLong);
        }

        #region Variables
        /// <summary>
        /// Cut depth in dimension ap (mm)
        /// </summary>
        public float ap;
        /// <summary>
        /// Number of teeth
        /// </summary>
        public int teeth;
		/// <summary>
		/// true, if getting long is desired
		/// </summary>
		public bool isLong;
        #endregion
    }

    public class ScrewDataIn : CuttingDataIn
    {
		public ScrewDataIn(float _D, bool _Cooling, float _p, float _g, bool _Former) : base(_D)
		{
			Cooling = _Cooling;
			p = _p;
			g = _g;
			Former = _Former;
		}

		public override string ToString()
		{
			return string.Format("{0}, Cooling = {1}, p = {2}, g = {3}, Former = {4}", base.ToString(), Cooling, p, g, Former);
		}

		#region Variables
		//--------------------------------------------------------------------
		// Drilling, Screwing
		/// <summary>
		/// inside cooling
		/// </summary>
		public bool Cooling;    // 0=der Schmierstoff wird nicht durch des Werkzeug zugeführt; 1=der Schmierstoff wird durch das Bohrwerkzeug zugeführt
        /// <summary>
        /// Thread type (DIN 13/1):  M10 = 1.5 | M12 = 1.75 | M14 = 2 | M16 = 2 | M20 = 2.5
        /// </summary>
        public float p;         // Gewindesteigung: M10 = 1.5 | M12 = 1.75 | M14 = 2 | M16 = 2 | M20 = 2.5
		/// <summary>
		/// Float, so it is scaled by 25.4 along with the lengths when converting from inch.
		/// </summary>
		public float g;
		public bool Former;
        #endregion
	}
}
