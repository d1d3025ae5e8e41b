/*
 * Validators check an input and report the outcome as their return value instead of throwing: the
 * converted value or null on success, and an Exception on failure. DummyValidator passes every
 * result through ReturnResult, which raises Validated before returning, so error providers
 * subscribed to it see each outcome. The subclasses convert to a type, parse a time span, accept
 * empty input for nullable types, or require a positive value. ValidatorContainer runs a list of
 * validators and folds their failures into one exception.
 */
using System;
using System.Windows.Forms;

namespace GalviDex.Base.UI
{
    using Controls;

    public class WTValidationException : WTException 
    {
        /// <summary>
        /// Can be set from outside, but the getter is private.
        /// </summary>
        public object Value { private get; set; }

        public WTValidationException(
            string message="Validation operation failed", 
            Exception innerException = null,
            object validatedValue = null)
        : base(message,innerException)
        {
            this.Value = validatedValue;
        }
    }

    public class ValidatorContainer: System.Collections.Generic.List<IValidator>, IValidator
    {
        /// <summary>
        /// Runs every validator even after one fails, and returns null when none of them returned
        /// an Exception.
        /// </summary>
        public object Validate(object value)
        {
            Exception exceptionResult=null;
            foreach (var validator in this)
            {
                object result = validator.Validate(value);
                // Each failure replaces the previous one, so with three validators where the first
                // and third fail, the result wraps the third validator's exception.
                if (result is Exception)
                {
                    //the last exception wins
                    exceptionResult = new WTValidationException("Validation failed for list of validators",
                        result as Exception);
                }
            }
            return exceptionResult;
        }

        public event EventHandler<ValueEventArgs<object>> Validated;
    }
    
    public class DummyValidator : IValidator
    {
        public virtual object Validate(object value)
        {
            // Always succeeds with a null result, and still raises Validated.
            return this.ReturnResult(null);
        }

        /// <summary>
        /// Raises Validated before returning, so subscribers see the outcome even when the caller
        /// ignores the return value.
        /// </summary>
        protected object ReturnResult(object validationResult)
        {
            this.OnValidated(this,
                new ValueEventArgs<object>(validationResult));
            return validationResult;
        }

        public event EventHandler<ValueEventArgs<object>> Validated;
        protected void OnValidated(object sender,ValueEventArgs<object> ea)
        {
            if (Validated != null)
                Validated(sender, ea);
        }
    }
    
    public class BaseTypeValidator<T> : DummyValidator
    {
        protected T Value { get; set; }
        public override object Validate(object value)
        {
            try
            {
                // On success, the stored Value and the returned result are both the converted
                // value. On failure, Value keeps its previous content and the exception object is
                // returned.
                this.Value = Cvt.ConvertValue<T>(value);
                return this.ReturnResult(this.Value);
            }
            catch (Exception e)
            {
                return this.ReturnResult(e);
            }
        }
    }

    public class WTTimeSpanValidator : DummyValidator
    {
        public override object Validate(object value)
        {
            try
            {
                // A null input makes ToString throw inside the try, so it comes back as a failure,
                // just like a parse error.
                TimeSpan result = WTTimeSpanFormatter.Parse(value.ToString(), "d");
                return this.ReturnResult(result);
            }
            catch (Exception e)
            {
                return this.ReturnResult(e);
            }   
        }
    }

    public class NullableBaseTypeValidator<T> : BaseTypeValidator<T>
    {
        readonly Type UnderlyingType = Nullable.GetUnderlyingType(typeof(T));

        public override object Validate(object value)
        {
            // Empty text counts as no value, so default(T), such as null for int?, is returned as
            // a success.
            if(string.IsNullOrEmpty(value.ToString()))
            {
                this.Value = default(T);
                return this.ReturnResult(this.Value);
            }

            try
            {
                // Converts to the underlying type and then casts to T, so "42" with T set to int?
                // becomes 42.
                this.Value = (T)Convert.ChangeType(value,this.UnderlyingType);
                return this.ReturnResult(this.Value);
            }
            catch (Exception e)
            {
                return this.ReturnResult(e);
            }
        }
    } 

    public class ValueDefinedValidator<T> : DummyValidator
    {
        private T Value;
        private Exception exceptionResult;

        public override object Validate(object value)
        {
            try
            {
                // Empty input is a failure here, unlike in the nullable validator. A null input
                // throws in ToString and is caught below.
                if (string.IsNullOrEmpty(value.ToString()))
                {
                    this.exceptionResult = new WTValidationException("Value is empty", null, value);
                }
                else
                {
                    T convertedValue = Cvt.ConvertValue<T>(value);
                    if (this.IsValueDefined(convertedValue))
                    {
                        // Clearing exceptionResult on success is what lets GetValue return the new
                        // value.
                        this.exceptionResult = null;
                        this.Value = convertedValue;
                        return this.ReturnResult(convertedValue);
                    }
                    else
                    {
                        this.exceptionResult = new WTValidationException("Value is less than necessary", null, value);
                    }
                }
            }
            catch (Exception e)
            {
                // Wraps conversion failures and any exception from IsValueDefined, attaching the
                // original input.
                this.exceptionResult = new WTValidationException(e.Message,e,value);

            }
            return this.ReturnResult(this.exceptionResult);
        }
        
        protected virtual bool IsValueDefined(T value)
        {
            throw new NotImplementedException("Implement it for each particular type");
        }
        
        /// <summary>
        /// Returns default(T) after any failure, which is 0 for the int and float subclasses.
        /// </summary>
        public T GetValue()
        {
            return (this.exceptionResult != null) ? default(T) : this.Value;
        }
    }
    
    public class FloatValueDefinedValidator : ValueDefinedValidator<float>
    {
        protected override bool IsValueDefined(float value)
        {
            // Requires a value strictly greater than 0.0001, so 0.00005 and all negatives are
            // rejected and 0.001 is accepted.
            return value > 0.0001f;
        }
    }

    public class IntValueDefinedValidator : ValueDefinedValidator<int>
    {
        protected override bool IsValueDefined(int value)
        {
            // Zero and negatives fail with "Value is less than necessary", while 1 and above pass.
            return value > 0;
        }
    }
}
