/*
 * Validates the text against an assigned Criterion whenever it changes. Each result is passed both
 * to a blink provider and to a provider that undoes the rejected input.
 */
using System.Windows.Forms;

namespace GalviDex.Base.UI.Search
{
    using Controls;

    public class CriterionTextBox : BlinkOnErrorTextBox
    {
        private Criterion _Criterion;
        public Criterion Criterion
        {
            get { return this._Criterion; }
            set
            {
                this._Criterion = value;
                if (this._Criterion != null)
                {
                    // Registration happens on every non-null assignment, while assigning null
                    // registers nothing.
                    this.RegisterValidator(this._Criterion);
                }
            }
        }

        void RegisterValidator(Criterion cri)
            {
            var blinkProvider = new BlinkControlErrorProvider(this);
            cri.Validated += (sender, arg) => blinkProvider.SetResult(arg.Value);
            
            var undoForBadCharProvider = new UndoLastEnteredCharErrorProvider(this);
            // Both providers subscribe to the same Validated event. The blink provider was added
            // first, so it receives each result first.
            cri.Validated += (sender, arg) => undoForBadCharProvider.SetResult(arg.Value);

            this.AddValidator(cri, VALIDATE_ON.TEXT_CHANGED);
            }
    }
}
