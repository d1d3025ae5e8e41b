using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalviDex.Base.UI.Controls
{
    public class WTTextBox : TextBox
    {
        public static Color ErrorColor = Color.LightCoral;

        /// <summary>
        /// Shows the error colour for ms milliseconds, then restores the colour (if restore).
        /// </summary>
        public void Blink(int ms, bool restore)
        {
            Color old = BackColor;
            BackColor = ErrorColor;
            if (!restore) return;
            Timer t = new Timer { Interval = ms };
            t.Tick += (s, e) => { t.Dispose(); BackColor = old; };
            t.Start();
        }
    }

    public class BlinkOnErrorTextBox : WTTextBox
    {
        private readonly List<IValidator> Validators = new List<IValidator>();

        public void AddValidator(IValidator validator, VALIDATE_ON on)
        {
            Validators.Add(validator);
            if (on == VALIDATE_ON.TEXT_CHANGED)
                TextChanged += (s, e) => validator.Validate(Text);
            else
                Validating += (s, e) => validator.Validate(Text);
        }

        /// <summary>
        /// Runs every validator on the text; returns the first exception, else the last result.
        /// </summary>
        public object Validate()
        {
            object result = null;
            foreach (IValidator v in Validators)
            {
                result = v.Validate(Text);
                if (result is Exception)
                {
                    Blink(500, true);
                    return result;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Accepts a number of type T; a wrong or empty text paints the background in ErrorColor.
    /// </summary>
    public class BGTextBox<T> : BlinkOnErrorTextBox
    {
        public BGTextBox()
        {
            BaseTypeValidator<T> validator = new BaseTypeValidator<T>();
            BGColorErrorProvider provider = new BGColorErrorProvider(this);
            validator.Validated += (s, e) => provider.SetResult(e.Value);
            AddValidator(validator, VALIDATE_ON.TEXT_CHANGED);
        }

        public T GetValue()
        {
            object v = Validate();
            return v is T ? (T)v : default(T);
        }
    }

    public class BGFloatTextBox : BGTextBox<float> { }

    public class BGIntTextBox : BGTextBox<int> { }
}
