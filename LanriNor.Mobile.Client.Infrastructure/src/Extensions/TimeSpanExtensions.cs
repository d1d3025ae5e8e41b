using System.Text;
using System.Text.RegularExpressions;

namespace LanriNor.Mobile.Client.Infrastructure.Extensions;

/// <summary>
/// Provides extension methods for working with <see cref="TimeSpan"/> values, enabling user-friendly formatting and
/// parsing of time durations.
/// </summary>
/// <remarks>TimeSpanExtensions contains methods that simplify the conversion of <see cref="TimeSpan"/> instances to
/// and from a "humanized" string representation. This is useful for displaying durations in user interfaces, logs, or
/// messages in a clear and concise format. The class is static and thread-safe.</remarks>
public static partial class TimeSpanExtensions
{
    /// <summary>
    /// Returns a human-readable string that represents the current time span.
    /// </summary>
    /// <remarks>The output format is a concatenation of the non-zero components, such as "1d 2h 3m 4s". If
    /// the time span is negative, the result is prefixed with a '-' character. This method is useful for displaying
    /// durations in a concise, user-friendly format.</remarks>
    /// <param name="timeSpan">The <see cref="TimeSpan"/> instance to convert to a humanized string.</param>
    /// <returns>A string containing the days, hours, minutes, and seconds of the time span, formatted in a concise and readable
    /// manner. Includes a leading '-' if the time span is negative.</returns>
    public static string Humanize(this TimeSpan timeSpan)
    {
        var sb = new StringBuilder();

        // The sign is taken from the whole span, and the parts below are written as absolute
        // values. For example, -90 s gives "-1m 30s".
        if (timeSpan.TotalMilliseconds < 0) sb.Append('-');

        // Zero parts are left out, so TimeSpan.Zero and spans under one second give an empty
        // string. Milliseconds are never shown.
        if (timeSpan.Days != 0) sb.Append(Math.Abs(timeSpan.Days)).Append("d ");
        if (timeSpan.Hours != 0) sb.Append(Math.Abs(timeSpan.Hours)).Append("h ");
        if (timeSpan.Minutes != 0) sb.Append(Math.Abs(timeSpan.Minutes)).Append("m ");
        if (timeSpan.Seconds != 0) sb.Append(Math.Abs(timeSpan.Seconds)).Append('s');

        return sb.ToString();
    }

    /// <summary>
    /// Converts a string representation of a duration to a corresponding TimeSpan value.
    /// </summary>
    /// <remarks>This method supports both numeric and formatted string representations. The formatted string
    /// must match the pattern used by HumanizeRegex. If the input is not in a recognized format, the method returns
    /// null.</remarks>
    /// <param name="str">The string to parse. Can be a number representing seconds or a formatted duration string such as "1d 2h 3m
    /// 4s". Negative durations are supported with a leading '-'.</param>
    /// <returns>A TimeSpan representing the parsed duration, or null if the input string cannot be interpreted as a valid
    /// duration.</returns>
    public static TimeSpan? FromHumanize(string str)
    {
        // A plain number is read as seconds, using the current culture's decimal separator. For
        // example, "90" gives 1m 30s.
        if (double.TryParse(str, out var timeSpanSec))
            return TimeSpan.FromSeconds(timeSpanSec);

        var matches = HumanizeRegex().Match(str);
        if (!matches.Success) return null;

        // Groups: 1 is the sign, then days, hours, minutes and seconds. A group that is missing
        // counts as 0.
        int neg = matches.Groups[1].Success ? -1 : 1;
        int d = matches.Groups[2].Success ? int.Parse(matches.Groups[2].Value) : 0;
        int h = matches.Groups[3].Success ? int.Parse(matches.Groups[3].Value) : 0;
        int m = matches.Groups[4].Success ? int.Parse(matches.Groups[4].Value) : 0;
        int s = matches.Groups[5].Success ? int.Parse(matches.Groups[5].Value) : 0;

        // The TimeSpan constructor normalizes overflowing parts. For example, "90m" gives 1h 30m.
        var timeSpan = new TimeSpan(d, h, m, s);
        return neg < 0 ? timeSpan.Negate() : timeSpan;
    }

    /// <summary>
    /// Every part is optional and the order is fixed at d, h, m, s. IgnoreCase also accepts "2H".
    /// </summary>
    [GeneratedRegex(@"^\s*(?:(-))?\s*(?:(\d+)d)?\s*(?:(\d+)h)?\s*(?:(\d+)m)?\s*(?:(\d+)s)?\s*$", RegexOptions.IgnoreCase, "en-US")]
    private static partial Regex HumanizeRegex();
}
