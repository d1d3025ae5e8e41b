/*
 * Runs OData query options against a queryable source, with shared settings that cap pages at
 * SysConsts.MaxPageSize. Query returns the shaped rows and, when a count is requested, a total
 * over the filtered source. QuerySingle applies the options, takes the first row and answers with
 * JSON or a 404.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.OData.Query;
using System;
using System.Linq;
using System.Text.Json.Serialization;
using LanriNor.Mobile.Shared;

namespace LanriNor.Mobile.Service.Application.Dtos.OData
{
    public class ODataResult
    {
        [JsonPropertyName("@odata.count")]
        public long? Count { get; set; }

        public IQueryable? Value { get; set; }
    }

    public static class ODataResultExtensions
    {
        public static ODataResult Query<TEntity>(this ODataQueryOptions<TEntity> queryOptions, IQueryable<TEntity> source)
        {
            var settings = new ODataQuerySettings
            {
                PageSize = SysConsts.MaxPageSize,
                EnsureStableOrdering = false,
                EnableConstantParameterization = true,
                EnableCorrelatedSubqueryBuffering = true
            };

            var count = default(long?);

            if (queryOptions.Count is not null)
            {
                // Only the filter is applied here, not ordering, top, skip or the page size, so
                // the count covers every matching row rather than the returned page.
                var countQueryable = queryOptions.Filter is not null
                    ? queryOptions.Filter.ApplyTo(source, settings)
                    : source;

                count = queryOptions.Count.GetEntityCount(countQueryable);
            }

            return new ODataResult
            {
                Count = count,
                Value = queryOptions.ApplyTo(source, settings)
            };
        }

        public static ActionResult QuerySingle<TEntity>(this ODataQueryOptions<TEntity> queryOptions, IQueryable<TEntity> source, Action<ODataQuerySettings>? set = null)
        {
            var settings = new ODataQuerySettings
            {
                PageSize = SysConsts.MaxPageSize,
                EnsureStableOrdering = false,
                EnableConstantParameterization = true,
                EnableCorrelatedSubqueryBuffering = true
            };

            // Runs after the defaults are set, so the caller can override any of them.
            set?.Invoke(settings);

            var result = queryOptions.ApplyTo(source, settings)
                               .GetEnumerator();

            // The cast yields null when the enumerator is not disposable, and using then skips
            // disposal.
            using var e = result as IDisposable;

            // Only the first row is returned; no rows or a null first row gives 404. A JsonResult, not an
            // ObjectResult, so an [EnableQuery] on the action does not apply the options a second time.
            if (result.MoveNext() && result.Current is not null)
            {
                return new JsonResult(result.Current);
            }
            else return new NotFoundResult();
        }
    }
}
