/*
 * Caches the results of operations in derived services, with one cache per entity type given as a
 * type argument. Each entity type has one dictionary, held in IMemoryCache under its Type with a
 * five-minute absolute expiry, and one ReaderWriterLockSlim from a static map shared by every
 * derived class. GetOrCreateAsync builds an entry key from the caller's key, and optionally from
 * the current request path and query or from serialized arguments. It then returns the stored
 * ErrorOr result, or runs the factory under the write lock and stores what it returns. ExpireAsync
 * and RemoveAsync clear a type's whole dictionary or drop one entry whose key is built the same
 * way.
 */
using System.Collections.Concurrent;
using ErrorOr;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using LanriNor.Mobile.Service.Application.Serialization;

namespace LanriNor.Mobile.Service.Infrastructure.Services;

internal abstract class ServiceBase(ILogger logger, IMemoryCache cache, IHttpContextAccessor httpContextAccessor, IJsonSerialization jsonSerialization) : InfrastructureBase(logger)
{
    /// <summary>
    /// Shared by all instances and all derived services, so services using the same entity type
    /// share one lock. Dictionary is not thread-safe, so every lookup or insert happens inside lock
    /// (Locks). Locks are created lazily and never removed.
    /// </summary>
    private static readonly Dictionary<Type, ReaderWriterLockSlim> Locks = new();

    protected IMemoryCache Cache => cache;

    protected IHttpContextAccessor HttpContextAccessor => httpContextAccessor;

    protected IJsonSerialization JsonSerialization => jsonSerialization;

    /// <summary>
    /// Keyed by the Type object, so every service using the same entity type shares one dictionary.
    /// When the five minutes run out, the next call gets a fresh empty dictionary and all earlier
    /// entries are gone.
    /// </summary>
    protected async Task<Dictionary<string, object>> GetOrCreateDictionaryAsync<TEntity>()
    {
        return await cache.GetOrCreateAsync(typeof(TEntity), entry =>
        {
            entry.AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(5);
            return Task.FromResult(new Dictionary<string, object>());
        });
    }

    /// <summary>
    /// Passes null requests, so the key is built from the request path and query when useQuery is
    /// true, or is the raw key when it is false.
    /// </summary>
    protected async Task<ErrorOr<TResult>> GetOrCreateAsync<TEntity, TResult>(string cacheKey, Func<Task<ErrorOr<TResult>>> func, bool useQuery = true)
    {
        return await GetOrCreateAsync<TEntity, TResult>(cacheKey, func, useQuery, null);
    }

    /// <summary>
    /// Always includes the request path and query, and also appends the serialized arguments.
    /// </summary>
    protected async Task<ErrorOr<TResult>> GetOrCreateAsync<TEntity, TResult>(string cacheKey, Func<Task<ErrorOr<TResult>>> func, params object?[] requests)
    {
        return await GetOrCreateAsync<TEntity, TResult>(cacheKey, func, true, requests);
    }

    protected async Task<ErrorOr<TResult>> GetOrCreateAsync<TEntity, TResult>(
        string cacheKey,
        Func<Task<ErrorOr<TResult>>> func,
        bool useQuery = true,
        params object?[]? requests)
    {
        var cache = await GetOrCreateDictionaryAsync<TEntity>();

        ReaderWriterLockSlim? rwl;
        lock (Locks)
        {
            if (!Locks.TryGetValue(typeof(TEntity), out rwl))
            {
                rwl = new ReaderWriterLockSlim();
                Locks.Add(typeof(TEntity), rwl);
            }
        }

        // With cacheKey "items", path "/api/items" and query "?page=2", the key becomes
        // "items_/api/items_?page=2". Each argument's JSON is then appended after an underscore.
        var cacheEntryKey = cacheKey;
        if (useQuery && requests != null)
        {
            cacheEntryKey = CreateCacheKeyFromAll(cacheKey, requests);
        }
        else if (useQuery)
        {
            cacheEntryKey = CreateCacheKeyFromRequestQuery(cacheKey);
        }
        else if (requests != null)
        {
            cacheEntryKey = CreateCacheKeyFromRequestParams(cacheKey, requests);
        }

        // Hits take only the read lock, so concurrent readers of the same entity type do not block
        // each other.
        rwl.EnterReadLock();
        var readLock = true;
        try
        {
            if (cache.TryGetValue(cacheEntryKey, out var o))
            {
                return (ErrorOr<TResult>)o;
            }
            else
            {
                // The read lock must be released before the write lock is taken, because a
                // non-recursive ReaderWriterLockSlim throws when a thread holding a read lock asks
                // for the write lock. readLock stops the outer finally from releasing it a second
                // time.
                rwl.ExitReadLock();
                readLock = false;

                rwl.EnterWriteLock();
                try
                {
                    // Another thread may have filled this entry between releasing the read lock
                    // and getting the write lock, so the lookup is repeated.
                    if (cache.TryGetValue(cacheEntryKey, out o))
                    {
                        return (ErrorOr<TResult>)o;
                    }
                    // The factory is waited on synchronously, so no await happens while the lock
                    // is held. ReaderWriterLockSlim must be exited on the thread that entered it.
                    // All other callers for this entity type wait until the factory finishes. The
                    // result is stored whether it is a value or errors.
                    var t = func.Invoke();
                    t.Wait();
                    cache[cacheEntryKey] = t.Result;
                    return t.Result;
                }
                finally
                {
                    rwl.ExitWriteLock();
                }
            }
        }
        finally
        {
            if (readLock)
            {
                rwl.ExitReadLock();
            }
        }
    }

    /// <summary>
    /// The id becomes part of the key, for example "sound_7". The request path and query are then
    /// appended, because useQuery is true.
    /// </summary>
    protected async Task<ErrorOr<TResult>> GetOrCreateAsync<TEntity, TResult>(string cacheKey, int id, Func<Task<ErrorOr<TResult>>> func)
    {
        var cacheEntryKey = $"{cacheKey}_{id}";
        return await GetOrCreateAsync<TEntity, TResult>(cacheEntryKey, func, true);
    }

    /// <summary>
    /// Runs the operation and, only on success, clears every cached entry for the entity type. On
    /// error the cache is left alone, and only the first error is passed on.
    /// </summary>
    protected async Task<ErrorOr<TResult>> ExpireAsync<TEntity, TResult>(Func<Task<ErrorOr<TResult>>> func)
    {
        var result = await func.Invoke();

        return await result.MatchFirstAsync(async result =>
        {
            await RemoveAsync<TEntity>();
            return (ErrorOr<TResult>)result;
        },
        async error => (ErrorOr<TResult>)error);
    }

    /// <summary>
    /// May create an empty dictionary just to clear it. The write lock keeps the clear from running
    /// during a lookup or insert.
    /// </summary>
    protected async Task RemoveAsync<TEntity>()
    {
        var cache = await GetOrCreateDictionaryAsync<TEntity>();

        ReaderWriterLockSlim? rwl;
        lock (Locks)
        {
            if (!Locks.TryGetValue(typeof(TEntity), out rwl))
            {
                rwl = new ReaderWriterLockSlim();
                Locks.Add(typeof(TEntity), rwl);
            }
        }

        rwl.EnterWriteLock();
        try
        {
            cache.Clear();
        }
        finally
        {
            rwl.ExitWriteLock();
        }
    }

    /// <summary>
    /// The key has to be built with the same useQuery and arguments as when it was stored, within a
    /// request with the same path and query, or nothing is removed.
    /// </summary>
    protected async Task RemoveAsync<TEntity>(string cacheKey, bool useQuery = true, params object?[]? requests)
    {
        var cache = await GetOrCreateDictionaryAsync<TEntity>();

        ReaderWriterLockSlim? rwl;
        lock (Locks)
        {
            if (!Locks.TryGetValue(typeof(TEntity), out rwl))
            {
                rwl = new ReaderWriterLockSlim();
                Locks.Add(typeof(TEntity), rwl);
            }
        }

        var cacheEntryKey = cacheKey;
        if (useQuery && requests != null)
        {
            cacheEntryKey = CreateCacheKeyFromAll(cacheKey, requests);
        }
        else if (useQuery)
        {
            cacheEntryKey = CreateCacheKeyFromRequestQuery(cacheKey);
        }
        else if (requests != null)
        {
            cacheEntryKey = CreateCacheKeyFromRequestParams(cacheKey, requests);
        }

        rwl.EnterWriteLock();
        try
        {
            cache.Remove(cacheEntryKey);
        }
        finally
        {
            rwl.ExitWriteLock();
        }
    }

    /// <summary>
    /// Without an HttpContext, such as outside a request, the bare key is returned. QueryString
    /// includes its leading question mark when present.
    /// </summary>
    protected string CreateCacheKeyFromRequestQuery(string cacheKey)
    {
        if (httpContextAccessor.HttpContext == null)
        {
            return cacheKey;
        }

        return $"{cacheKey}_{httpContextAccessor.HttpContext.Request.Path}_{httpContextAccessor.HttpContext.Request.QueryString.ToString()}";
    }

    /// <summary>
    /// Null arguments are written as the text null. Other arguments are serialized by their runtime
    /// type, so properties of derived types become part of the key.
    /// </summary>
    protected string CreateCacheKeyFromRequestParams(string cacheKey, params object?[]? requests)
    {
        var cacheEntryKey = new System.Text.StringBuilder(cacheKey);
        if (requests != null)
        {
            foreach (var w in requests)
            {
                cacheEntryKey.Append($"_{(w == null ? "null" : jsonSerialization.Serialize(w, w.GetType()))}");
            }
        }
        return cacheEntryKey.ToString();
    }

    /// <summary>
    /// Same as CreateCacheKeyFromRequestParams, but starts from the key that already includes the
    /// path and query.
    /// </summary>
    protected string CreateCacheKeyFromAll(string cacheKey, params object?[]? requests)
    {
        var cacheEntryKey = new System.Text.StringBuilder(CreateCacheKeyFromRequestQuery(cacheKey));
        if (requests != null)
        {
            foreach (var w in requests)
            {
                cacheEntryKey.Append($"_{(w == null ? "null" : jsonSerialization.Serialize(w, w.GetType()))}");
            }
        }
        return cacheEntryKey.ToString();
    }
}
