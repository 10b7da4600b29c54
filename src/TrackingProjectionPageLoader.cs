/*
 * Gives the repository a page loader for QueryModel documents built from a session provider and a
 * filter.
 */
using Lantenix.Common.RavenDb;
using Lantenix.Common.Utilities;

namespace Lantenix.Common.Projections.RavenDb;
internal class TrackingProjectionPageLoader<T>
    : TrackingPageLoader<QueryModel<T>>
{
    public TrackingProjectionPageLoader(IRavenSessionProvider sessionProvider, IFilter<QueryModel<T>> filter)
        : base(sessionProvider, filter)
    {
    }
}
