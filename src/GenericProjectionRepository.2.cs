using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Lantenix.Common.DomainDriven;
using Lantenix.Common.ExtensionMethods;
using Lantenix.Common.Logging;
using Lantenix.Common.RavenDb;
using Lantenix.Common.Utilities;

namespace Lantenix.Common.Projections.RavenDb;

public class GenericProjectionRepository<T> where T: class, IProjection<T, Guid>
    { 
        /// <summary>
        /// Number of documents fetched per page when reading query results.
        /// </summary>
        private const int _pageSize = 120;
        private readonly IRavenSessionProvider _sessionProvider;
        private readonly AdvancedOptions<T> _advancedOptionsOptions;
        private readonly ILog _log;


        protected GenericProjectionRepository(IRavenSessionProvider sessionProvider, ILog log, AdvancedOptions<T>? advancedOptions = null)
        {
            _sessionProvider = sessionProvider;
            // With no options given, the defaults take id and ETag from the projection and set no
            // expiry.
            _advancedOptionsOptions = advancedOptions ?? AdvancedOptions<T>.Empty;
            _log = log.For(this);
        }

        public Task Add(T moldingModel)
        {
            return Store(moldingModel);
        }

        public async Task<IReadOnlyCollection<T>> All()
        {
            // Every page is loaded into an array here, so the whole collection ends up in memory.
            return (await GetExecutedQueryResult().ReturnOnAnyThread()).Select(item => item.ToProjection()).ToArray();
        }

        public async Task<T> Get(Guid id)
        {
            using var session = _sessionProvider.OpenSession();
            // Document ids have the form "{type full name}/{guid}", the same form QueryModel
            // builds.
            var value = await session.LoadAsync<QueryModel<T>>($"{typeof(T)}/{id}").ReturnOnAnyThread();

            if (value == null)
            {
                // A missing document is logged as an error before throwing, since callers of Get
                // expect it to exist.
                _log.This(()=>$"Querymodel {typeof(T).GetFriendlyName()} with id {id} not found in the datastore, are the projections out of sync").Error().Ignore();
                throw new ProjectionNotFoundException<T, Guid>(id);
            }
            
            // The change vector of the loaded document becomes the ETag, so a later Update can
            // detect concurrent writes.
            var etag = new ETag(session.Advanced.GetChangeVectorFor(value)!);

            var projection = value.WithETag(etag);

            _log.This(()=>$"Projection retrieved {projection}").Trace().Ignore();

            return projection.ToProjection();
        }

        public async Task<T?> Find(Guid id)
        {
            using var session = _sessionProvider.OpenSession();
            var maybe = (Maybe<QueryModel<T>>)await session.LoadAsync<QueryModel<T>>($"{typeof(T)}/{id}").ReturnOnAnyThread();
            return (T)maybe.IfHasValueThenReturn(value =>
                {
                    var projection = value.WithETag(new ETag(session.Advanced.GetChangeVectorFor(value)!));

                    _log.This(() => $"Projection searched and found {projection}").Trace();

                    return projection.ToProjection().ToMaybe();
                })
                .ElseReturn(() =>
                {
                    _log.This(()=>$"Projection searched and not found {id}").Trace();
                    // Returns null for a missing projection instead of throwing, unlike Get.
                    return default;
                });
        }

        public async Task Remove(Guid id)
        {
            using var session = _sessionProvider.OpenSession();
            _log.This(()=>$"Projection delete and not found {id}").Trace().Ignore();
            // Delete by id string does not require loading the document first.
            session.Delete($"{typeof(T)}/{id}");
            await session.SaveChangesAsync().ReturnOnAnyThread();
        }

        public Task Update(T moldingModel)
        {
            return Store(moldingModel);
        }

        protected async Task<IReadOnlyCollection<T>> Query(Expression<Func<QueryModel<T>, bool>> predicate)
        {
            var queryModelArray = await GetExecutedQueryResult(predicate).ReturnOnAnyThread();

            IReadOnlyCollection<T> asNonNullableForAll = queryModelArray.Select(item => item.ToProjection()).ToArray();

            _log.This(()=>$"Projections queried {asNonNullableForAll.Count} items found of type {typeof(T)}").Trace().Ignore();

            return asNonNullableForAll;
        }
        protected async Task<IReadOnlyCollection<TOut>> Query<TOut>(Expression<Func<QueryModel<T>, bool>> predicate, Func<QueryModel<T>, TOut> map)
        {
            var queryModelArray = await GetExecutedQueryResult(predicate).ReturnOnAnyThread();
            IReadOnlyCollection<TOut> asNonNullableForAll = queryModelArray.Select(map).ToArray();

            _log.This(()=>$"Projections queried {asNonNullableForAll.Count} items found and mapped from {typeof(T)} to {typeof(TOut)}").Trace().Ignore();
            return asNonNullableForAll;
        }

        private Task<IReadOnlyCollection<TPageItem>> CreatePagedList<TPageItem>(IPageLoader<TPageItem> pageLoader)
        {
            // Pages are loaded on demand in pages of _pageSize, and the last fetched page is
            // cached.
            return Task.FromResult<IReadOnlyCollection<TPageItem>>(new PagedList<TPageItem>(new LastPageCachingPageFetcher<TPageItem>(new PageFetcherUsingPageLoader<TPageItem>(pageLoader, _pageSize))));
        }

        private Task<IReadOnlyCollection<QueryModel<T>>> CreatePagedList(IFilter<QueryModel<T>> predicateFilter)
        {
            return CreatePagedList(new TrackingProjectionPageLoader<T>(_sessionProvider, predicateFilter));
        }

        private async Task<QueryModel<T>[]> GetExecutedQueryResult(Expression<Func<QueryModel<T>, bool>> predicate)
        {
            return (await CreatePagedList(new PredicateFilter<QueryModel<T>>(predicate)).ReturnOnAnyThread()).ToArray();
        }
        private async Task<QueryModel<T>[]> GetExecutedQueryResult()
        {
            return (await CreatePagedList(new NoFilter<QueryModel<T>>()).ReturnOnAnyThread()).ToArray();
        }

        private async Task Store(T moldingModel)
        {
            try
            {
                using var session = _sessionProvider.OpenSession();

                var queryModel = moldingModel.FromProjection();
                // The options' ETag, id and expiration are only logged; the store call below uses
                // the query model's own ETag and Id.
                var etag = _advancedOptionsOptions.ETag(moldingModel);

                var id = _advancedOptionsOptions.Id(moldingModel);
                var expiration = _advancedOptionsOptions.Expiration(moldingModel);
                _log.This(() => $"Storing a projection {queryModel} with {JsonConvert.SerializeObject(new { id, etag, expiration })}").Trace().Ignore();

                // Passing the ETag as change vector makes the database reject the write if the
                // stored document has changed since it was read.
                await session.StoreAsync(queryModel, (string)queryModel.ETag, queryModel.Id).ReturnOnAnyThread();

                // The "@expires" metadata is only set when an expiration is given; otherwise the
                // document does not expire.
                if (expiration != null) session.Advanced.GetMetadataFor(queryModel)["@expires"] = expiration;

                await session.SaveChangesAsync().ReturnOnAnyThread();
            }
            catch (Raven.Client.Exceptions.ConcurrencyException co)
            {
                throw new ETagMismatchException(co.ExpectedChangeVector, co.ActualChangeVector);
            }
        }
    }
