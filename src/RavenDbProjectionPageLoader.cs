/*
 * Binds the generic RavenDB page loader to QueryModel<T> items and adds no behavior of its own.
 */
using Lantenix.Common.NonNullable;
using Lantenix.Common.RavenDb;
using Lantenix.Common.Utilities;

namespace Lantenix.Common.Projections.RavenDb
{
    class RavenDbProjectionPageLoader<T> : RavenDbPageLoader<QueryModel<T>>
    {
        /// <summary>
        /// Passes both arguments unchanged to the base loader.
        /// </summary>
        public RavenDbProjectionPageLoader(
            _<IRavenSessionProvider> sessionProvider
            , _<IFilter<QueryModel<T>>> filter
        ) : base(
            sessionProvider
            , filter)
        {
        }
    }
}
