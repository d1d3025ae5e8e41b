/*
 * Pushes the check box's state into its Criterion each time the box is checked or cleared,
 * inverted when ReverseLogic is set.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Search
{
    public class CriterionCheckBox : CheckBox
    {
        public Criterion Criterion { get; set; }
        public bool ReverseLogic { get; set; }
        protected bool CriterionChecked
        {
            // XOR inverts only when ReverseLogic is true. Checked true gives true with
            // ReverseLogic false and false with ReverseLogic true, and the setter applies the same
            // inversion in reverse.
            get { return ReverseLogic ^ Checked; }
            set { Checked = value ^ ReverseLogic; }
        }

        public CriterionCheckBox()
        {
            this.ReverseLogic = false;
            this.Initialize();
        }

        private void Initialize()
        {
            this.CheckedChanged += this.CriterionCheckBox_CheckedChanged;
        }

        private void CriterionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // With no Criterion assigned, changes are ignored.
            if (this.Criterion != null)
            {
                this.Criterion.Set(this.CriterionChecked);
            }
        }
    }
}
