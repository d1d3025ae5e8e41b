using System;
using System.Globalization;

namespace GalviDex.Base.UI
{
    public interface IValidator
    {
        object Validate(object value);
        event EventHandler<ValueEventArgs<object>> Validated;
    }

    public interface IErrorProvider
    {
        void SetResult(object result);
    }

    public class ValueEventArgs<T> : EventArgs
    {
        public T Value { get; private set; }

        public ValueEventArgs(T value)
        {
            Value = value;
        }
    }

    public enum VALIDATE_ON { TEXT_CHANGED, VALIDATING }

    public static class Cvt
    {
        /// <summary>
        /// Converts with the current culture; null and DBNull give default(T), an empty text for a
        /// non-string type throws.
        /// </summary>
        public static T ConvertValue<T>(object value)
        {
            if (value == null || value == DBNull.Value) return default(T);
            if (value is T) return (T)value;
            Type target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target == typeof(bool) && value is string)
            {
                int i;
                if (int.TryParse((string)value, out i)) return (T)(object)(i != 0);
            }
            return (T)Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
        }
    }

    public static class WTTimeSpanFormatter
    {
        /// <summary>
        /// Reads a number in the given unit: "d" days, "h" hours, "m" minutes, "s" seconds.
        /// </summary>
        public static TimeSpan Parse(string value, string unit)
        {
            double n = double.Parse(value, CultureInfo.CurrentCulture);
            switch (unit)
            {
                case "h": return TimeSpan.FromHours(n);
                case "m": return TimeSpan.FromMinutes(n);
                case "s": return TimeSpan.FromSeconds(n);
                default: return TimeSpan.FromDays(n);
            }
        }
    }

    public static class StringExtensions
    {
        /// <summary>
        /// Index of the first character where the strings differ, or the shorter length.
        /// </summary>
        public static int FindFirstDiff(this string s, string other)
        {
            int n = Math.Min(s.Length, other.Length);
            for (int i = 0; i < n; i++)
                if (s[i] != other[i]) return i;
            return n;
        }
    }
}
