/*
 * Records the outcome of a validation and shows it on a control. SetResult accepts either a value
 * or an exception. The base class stores the outcome and exposes HasError, and each subclass then
 * adds one visible effect: blinking a WTTextBox, restoring the last accepted text, or switching
 * the background between the error color and the original one. CriterionTextBox feeds each
 * validator result into two of these providers.
 */
using System.Windows.Forms;
using System.Drawing;
using System;

namespace GalviDex.Base.UI
{
    using Controls;

    public class BaseErrorProvider: IErrorProvider
    {
        /// <summary>
        /// Holds the last successful result; it is cleared on an error and on Reset.
        /// </summary>
        protected object Value;
        
        public static BaseErrorProvider GetDefault(Control ctrl)
        {
            return new BlinkControlErrorProvider(ctrl);
        }

        /// <summary>
        /// Returns a provider without a control, which tracks HasError but has no visible effect.
        /// </summary>
        public static BaseErrorProvider GetDummy()
        {
            return new BaseErrorProvider();
        } 
        
        protected Exception ErrorException { get; set; }

        public void Reset()
        {
            SetResult(null);
        }

        /// <summary>
        /// An Exception sets the error and clears Value, any other non-null object becomes Value
        /// and clears the error, and null clears both.
        /// </summary>
        public virtual void SetResult(object result)
        {
            this.ErrorException = result as Exception;
            this.Value = (result == null || result is Exception) ? null : result;
        }	

        public bool HasError
        {
            get { return this.ErrorException != null; }
        }
    }

    public class BaseControlErrorProvider : BaseErrorProvider
    {
        protected readonly Control Ctrl;
        
        /// <summary>
        /// Protected, so only subclasses can bind a control, and the reference is kept for the
        /// provider's lifetime.
        /// </summary>
        protected BaseControlErrorProvider(Control ctrl)
        {
            this.Ctrl = ctrl;
        }
    }

    public class BlinkControlErrorProvider : BaseControlErrorProvider
    {
        public BlinkControlErrorProvider(Control ctrl)
            :base(ctrl)
        {
        }

        /// <summary>
        /// Blinks the control only when it is a WTTextBox. Any other control type leaves wtCtrl null.
        /// </summary>
        public override void SetResult(object result)
        {
            base.SetResult(result);
            if (this.HasError)
            {
                WTTextBox wtCtrl = this.Ctrl as WTTextBox;
                if (wtCtrl != null)
                {
                    wtCtrl.Blink(500, true);
                }
            }
        }
    }
    
    public class UndoLastEnteredCharErrorProvider : BaseControlErrorProvider
    {
        private string LastCorrectValue;
        
        public UndoLastEnteredCharErrorProvider(TextBoxBase ctrl)
            :base(ctrl)
        {
            // When the last data binding is removed, the remembered text resets to empty, so a
            // later error clears the box instead of restoring text that came from the old binding.
            this.Ctrl.DataBindings.CollectionChanged += (sender, e) =>
                {
                    if (Ctrl.DataBindings.Count == 0)
                    {
                        LastCorrectValue = "";
                    }
                }; 

            // The text present at construction is the first accepted value.
            this.LastCorrectValue = this.Ctrl.Text;
        }

        public override void SetResult(object result)
        {
            base.SetResult(result);
            // An error on empty text is not undone. Otherwise the box reverts to the last accepted
            // text, so an accepted "12" followed by a rejected "12x" shows "12" again. The caret
            // then goes to the position FindFirstDiff returns.
            if (this.HasError && (this.Ctrl.Text.Length > 0))
            {
                string currentTextBoxValue = this.Ctrl.Text;
                this.Ctrl.Text = this.LastCorrectValue;
                (this.Ctrl as TextBoxBase).SelectionStart = currentTextBoxValue.FindFirstDiff(LastCorrectValue);
            }
            else
            {
                // Any result without an error, and any empty text, becomes the new accepted value.
                this.LastCorrectValue = Ctrl.Text;
            }
        }
    }
    
    public class BGColorErrorProvider : BaseControlErrorProvider
    {
        private readonly Color InitialBGColor;
        public BGColorErrorProvider(Control ctrl)
            :base(ctrl)
        {
            // Captured once, so a successful result restores the color the control had when the
            // provider was built, not any color set later.
            this.InitialBGColor = ctrl.BackColor;
        }

        public override void SetResult(object result)
        {
            base.SetResult(result);
            this.Ctrl.BackColor = this.HasError ? WTTextBox.ErrorColor : this.InitialBGColor;
        }
    }
}
