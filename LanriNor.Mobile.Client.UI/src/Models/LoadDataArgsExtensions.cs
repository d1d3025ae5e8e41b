/*
 * Turns a Radzen LoadDataArgs into an ODataRequest. Sorts become orderings, and each column filter
 * with one or two conditions becomes an OData expression. Values are formatted by
 * FormatFilterValue and expressions are built by GetFilterOperator. GetMappedFieldName can rename
 * grid properties to server field names for both sorts and filters. Paging values are copied over
 * and a total count is always requested.
 */
using System.Text;
using AntDesign;
using Radzen;
using LanriNor.Mobile.Client.Application.Http.OData;

namespace LanriNor.Mobile.Client.UI.Models;

    public static class LoadDataArgsExtensions
    {
        /// <summary>
        /// Returns fieldName unchanged when there is no mapping or no entry for it. For example,
        /// with {"Name":"FileName"}, "Name" becomes "FileName" and "Date" stays "Date".
        /// </summary>
        public static string GetMappedFieldName(
            Dictionary<string, string>? fieldNameMappings,
            string fieldName)
        {
            if (fieldNameMappings == null || fieldNameMappings.Count == 0) 
                return fieldName;

            return fieldNameMappings.TryGetValue(fieldName, out var mappedName) 
                ? mappedName 
                : fieldName;
        }

        /// <summary>
        /// The string case must come before IEnumerable, since a string is also enumerable.
        /// DateTime goes through DateTimeOffset and round-trip "o" format. Collection items are
        /// comma-joined, with strings quoted and apostrophes doubled: ["a","O'Neil"] gives
        /// 'a','O''Neil'. Other values use invariant culture, so 1.5 stays "1.5".
        /// </summary>
        private static string? FormatFilterValue(object value) => value switch
        {
            string s => s,
            DateTime d => new DateTimeOffset(d).ToString("o"),
            DateTimeOffset o => o.ToString("o"),
            System.Collections.IEnumerable items => string.Join(",", items.Cast<object?>().Select(v =>
                v is string s2 ? $"'{s2.Replace("'", "''")}'" : v is null ? "null" : FormatFilterValue(v))),
            _ => Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)
        };

        public static string GetFilterOperator(
            Radzen.FilterOperator filterOperator, 
            string propertyName, 
            string? value = null, 
            bool isString = false)
        {
            // Quoting applies only when isString is set. For example, Equals on Name with O'Neil
            // gives Name eq 'O''Neil'. The gt/ge/lt/le cases insert value raw. An In list is
            // already quoted by FormatFilterValue and arrives with isString false, giving Status
            // in ('a','b').
            string getValue() 
                => isString ? 
                        $"'{value?.Replace("'", "''") ?? string.Empty}'" : 
                        value?.ToString() ?? string.Empty;

            // IsNull, IsNotNull, IsEmpty and IsNotEmpty ignore the value. Operators not listed
            // give an empty string.
            return filterOperator switch
            {
                Radzen.FilterOperator.Equals => $"{propertyName} eq {getValue()}",
                Radzen.FilterOperator.NotEquals => $"{propertyName} ne {getValue()}",
                Radzen.FilterOperator.GreaterThan => $"{propertyName} gt {value}",
                Radzen.FilterOperator.GreaterThanOrEquals => $"{propertyName} ge {value}",
                Radzen.FilterOperator.LessThan => $"{propertyName} lt {value}",
                Radzen.FilterOperator.LessThanOrEquals => $"{propertyName} le {value}",
                Radzen.FilterOperator.Contains => $"contains({propertyName}, {getValue()})",
                Radzen.FilterOperator.StartsWith => $"startswith({propertyName}, {getValue()})",
                Radzen.FilterOperator.EndsWith => $"endswith({propertyName}, {getValue()})",
                Radzen.FilterOperator.IsNull => $"{propertyName} eq null",
                Radzen.FilterOperator.IsNotNull => $"{propertyName} ne null",
                Radzen.FilterOperator.IsEmpty => $"{propertyName} eq ''",
                Radzen.FilterOperator.IsNotEmpty => $"{propertyName} ne ''",
                Radzen.FilterOperator.In => $"{propertyName} in ({getValue()})",
                Radzen.FilterOperator.NotIn => $"not ({propertyName} in ({getValue()}))",
                Radzen.FilterOperator.DoesNotContain => $"not contains({propertyName}, {getValue()})",
                _ => string.Empty
            };
        }

        public static ODataRequest CreateODataRequest(
            this LoadDataArgs args,
            Dictionary<string, string>? fieldNameMappings = null)
        {
            var multipleOrderings = new List<MultipleOrdering>();

            if (args.Sorts != null)
            {
                args.Sorts.ForEach(x => 
                {
                    // Sorts with no SortOrder are skipped; any order other than Ascending maps to
                    // Desc.
                    if (x.SortOrder != null)
                    {
                        multipleOrderings.Add(new MultipleOrdering(
                            GetMappedFieldName(fieldNameMappings, x.Property),
                            x.SortOrder == Radzen.SortOrder.Ascending ? 
                                OrderByEnum.Asc : 
                                OrderByEnum.Desc));
                    }
                });
            }

            // Collects the conditions of all columns and stays empty when no filter has a usable
            // value.
            var filter = new StringBuilder();

            if (args.Filters != null)
            {
                args.Filters.ForEach(x =>
                {
                    var complexFilter = new StringBuilder();

                    // A null value, or one that formats to blank text, adds no condition. The
                    // opening parenthesis appended here is closed later, either before the logical
                    // operator or by the final wrap.
                    if (x.FilterValue is not null)
                    {
                        string? filterValue = FormatFilterValue(x.FilterValue);

                        if (!string.IsNullOrWhiteSpace(filterValue))
                            complexFilter.Append($"({GetFilterOperator(x.FilterOperator, GetMappedFieldName(fieldNameMappings, x.Property), filterValue, x.FilterValue is string)}");
                    }
                    
                    if (x.SecondFilterValue is not null)
                    {
                        string? secondFilterValue = FormatFilterValue(x.SecondFilterValue);

                        if (!string.IsNullOrWhiteSpace(secondFilterValue))
                        {
                            // Closes the first condition before the logical operator. A column
                            // with both values gives "((A eq 'x') and (A ne 'y')) ". With only the
                            // second value it gives "((A ne 'y')) ".
                            if (complexFilter.Length > 0)
                                complexFilter.Append($") {x.LogicalFilterOperator.ToString().ToLower()} ");

                            // Quoting follows the type of the first value, or of the second when
                            // the first is unset.
                            complexFilter.Append($"({GetFilterOperator(x.SecondFilterOperator, GetMappedFieldName(fieldNameMappings, x.Property), secondFilterValue, (x.FilterValue ?? x.SecondFilterValue) is string)}");
                        }
                    }

                    // With only a first value, "(A eq 'x'" becomes "((A eq 'x')) ".
                    if (complexFilter.Length > 0)
                        complexFilter.Insert(0, '(').Append(")) ");

                    // Conditions from different columns are joined with " and ": a row must match each.
                    if (filter.Length > 0 && complexFilter.Length > 0)
                        filter.Append($" and ");

                    // An empty complexFilter appends nothing, so columns without usable values
                    // leave the filter unchanged.
                    filter.Append(complexFilter.ToString());
                });
            }

            // Skip and Top come straight from the grid's paging. Count is always true, so the
            // server reports the total row count.
            return new ODataRequest()
            {
                Filter = filter.ToString(),
                Skip = args.Skip,
                Top = args.Top,
                MultipleOrderings = multipleOrderings,
                Count = true
            };
        }
    }
