/*
 * Reads and writes projections as RavenDB documents, each wrapped in a QueryModel whose document
 * id is the type name plus the Guid. Every operation opens its own session from the session
 * provider and disposes it at the end. Loads attach the session's change vector as the ETag. Store
 * then sends that value back, so a stale write fails with ETagMismatchException. Query methods
 * build a filter, pass it to a tracking page loader, walk every page through PagedList and
 * materialise the whole result before mapping.
 */
using System.Linq.Expressions;
using Newtonsoft.Json;
using Lantenix.Common.DomainDriven;
using Lantenix.Common.ExtensionMethods;
using Lantenix.Common.Logging;
using Lantenix.Common.RavenDb;
using Lantenix.Common.Utilities;
using Raven.Client.Documents.Session;

namespace Lantenix.Common.Projections.RavenDb;

public class GenericProjectionRepository<T>
    where T : class, IProjection<T, Guid>
{
    /// <summary>
    /// Passed to the page fetcher as the page size for every page the loader requests.
    /// </summary>
    private const int _pageSize = 120;
    private readonly IRavenSessionProvider _sessionProvider;
    private readonly AdvancedOptions<T> _advancedOptions;
    private readonly ILog _log;

    protected GenericProjectionRepository(IRavenSessionProvider sessionProvider,
                                          ILog log,
                                          AdvancedOptions<T>? advancedOptions = null)
    {
        _sessionProvider = sessionProvider;
        // With no options supplied, the store falls back to the projection's own Id and ETag and
        // sets no expiry.
        _advancedOptions = advancedOptions ?? AdvancedOptions<T>.Empty;
        _log = log.For(this);
    }

    public async Task Add(T projection) => await Store(projection);

    public async Task<IReadOnlyCollection<T>> All()
    {
        var queryModels = await GetExecutedQueryResult().ReturnOnAnyThread();
        return [.. queryModels.Select(item => item.ToProjection())];
    }

    public async Task<T> Get(Guid id)
    {
        using IAsyncDocumentSession session = _sessionProvider.OpenSession();

        // The key has the same shape as QueryModel.Id, for example
        // "Lantenix.Common.Projections.RavenDb.Log/" followed by the Guid, so loads and deletes
        // find what Store wrote.
        var queryModel = await session.LoadAsync<QueryModel<T>>($"{typeof(T)}/{id}").ReturnOnAnyThread();

        if (queryModel is null)
        {
            _log.This(() => $"Querymodel {typeof(T).GetFriendlyName()} with id {id} not found in the datastore, are the projections out of sync")
                .Error()
                .Ignore();

            // Get treats absence as an error and throws. Find is the lookup that tolerates a
            // missing document.
            throw new ProjectionNotFoundException<T, Guid>(id);
        }

        // The change vector only exists while this session is open, so it is copied into the ETag
        // here. A later Update sends it back as the expected version.
        var projection = queryModel.WithETag(
            new(session.Advanced.GetChangeVectorFor(queryModel)));

        _log.This(() => $"Projection retrieved {projection}")
            .Trace()
            .Ignore();

        return projection.ToProjection();
    }

    public async Task<T?> Find(Guid id)
    {
        using IAsyncDocumentSession session = _sessionProvider.OpenSession();

        Maybe<QueryModel<T>> potential = await session.LoadAsync<QueryModel<T>>($"{typeof(T)}/{id}").ReturnOnAnyThread();

        // Unlike Get, a missing document does not throw: the else branch logs at trace level and
        // returns default.
        return (T)potential.IfHasValueThenReturn(value =>
        {
            var projection = value.WithETag(
                new(session.Advanced.GetChangeVectorFor(value)));

            _log.This(() => $"Projection searched and found {projection}")
                .Trace();

            return projection.ToProjection().ToMaybe();
        }).ElseReturn(() =>
        {
            _log.This(() => $"Projection searched and not found {id}")
                .Trace();

            return default;
        });
    }

    public async Task Remove(Guid id)
    {
        using IAsyncDocumentSession session = _sessionProvider.OpenSession();

        _log.This(() => $"Projection delete and not found {id}")
            .Trace()
            .Ignore();

        // The delete is only queued in the session and reaches the database at SaveChangesAsync.
        session.Delete($"{typeof(T)}/{id}");
        await session.SaveChangesAsync().ReturnOnAnyThread();
    }

    public async Task Update(T projection) => await Store(projection);

    protected async Task<IReadOnlyCollection<T>> Query(Expression<Func<QueryModel<T>, bool>> predicate)
    {
        var queryModels = await GetExecutedQueryResult(predicate).ReturnOnAnyThread();
        IReadOnlyCollection<T> filtered = queryModels.Select(item => item.ToProjection()).ToArray();

        _log.This(() => $"Projections queried {filtered.Count} items found of type {typeof(T)}")
            .Trace()
            .Ignore();

        return filtered;
    }

    protected async Task<IReadOnlyCollection<TOut>> Query<TOut>(
        Expression<Func<QueryModel<T>, bool>> predicate,
        Func<QueryModel<T>, TOut> map)
    {
        var queryModels = await GetExecutedQueryResult(predicate).ReturnOnAnyThread();
        IReadOnlyCollection<TOut> filtered = queryModels.Select(map).ToArray();

        _log.This(() => $"Projections queried {filtered.Count} items found and mapped from {typeof(T)} to {typeof(TOut)}")
            .Trace()
            .Ignore();

        return filtered;
    }

    /// <summary>
    /// Enumerates every page into an array straight away and wraps it in a completed task, so the
    /// full result set is held in memory. The last-page caching fetcher sits between PagedList and
    /// the loader.
    /// </summary>
    private Task<IReadOnlyCollection<TPageItem>> CreatePagedList<TPageItem>(IPageLoader<TPageItem> pageLoader) => Task.FromResult((IReadOnlyCollection<TPageItem>)[.. new PagedList<TPageItem>(
        new LastPageCachingPageFetcher<TPageItem>(
            new PageFetcherUsingPageLoader<TPageItem>(pageLoader, _pageSize)))]);

    /// <summary>
    /// Wraps the filter in a tracking loader bound to this repository's session provider, so
    /// queries read from the same database that Store writes to.
    /// </summary>
    private Task<IReadOnlyCollection<QueryModel<T>>> CreatePagedList(IFilter<QueryModel<T>> predicateFilter) =>
        CreatePagedList(new TrackingProjectionPageLoader<T>(_sessionProvider, predicateFilter));

    private async Task<QueryModel<T>[]> GetExecutedQueryResult(Expression<Func<QueryModel<T>, bool>> predicate) =>
        (await CreatePagedList(new PredicateFilter<QueryModel<T>>(predicate)).ReturnOnAnyThread())
        .ToArray();

    private async Task<QueryModel<T>[]> GetExecutedQueryResult() =>
        (await CreatePagedList(new NoFilter<QueryModel<T>>()).ReturnOnAnyThread())
        .ToArray();

    private async Task Store(T projection)
    {
        try
        {
            using IAsyncDocumentSession session = _sessionProvider.OpenSession();

            var queryModel = projection.FromProjection();
            var etag = _advancedOptions.ETag(projection);
            var id = _advancedOptions.Id(projection);
            var expiration = _advancedOptions.Expiration(projection);

            _log.This(() => $"Storing a projection {queryModel} with {JsonConvert.SerializeObject(new { id, etag, expiration })}")
                .Trace()
                .Ignore();

            // Passing the ETag as the expected change vector makes RavenDB reject the save with a
            // ConcurrencyException if the document changed after it was loaded.
            await session.StoreAsync(queryModel, etag, $"{typeof(T)}/{id}").ReturnOnAnyThread();

            if (expiration.HasValue)
            {
                var metadata = session.Advanced.GetMetadataFor(queryModel);

                // RavenDB removes the document once this time has passed. The metadata can only be
                // read after StoreAsync, because the session must already track the entity.
                metadata["@expires"] = expiration;
            }

            await session.SaveChangesAsync().ReturnOnAnyThread();
        }
        catch (Raven.Client.Exceptions.ConcurrencyException co)
        {
            // Callers see the domain exception with both change vectors instead of the RavenDB
            // type.
            throw new ETagMismatchException(co.ExpectedChangeVector, co.ActualChangeVector);
        }
    }
}
