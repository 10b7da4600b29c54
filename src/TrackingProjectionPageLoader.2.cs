using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Page loader for query models, based on the tracking page loader.
    /// </summary>
    class TrackingProjectionPageLoader<T>: TrackingPageLoader<QueryModel<T>>
    {
        public TrackingProjectionPageLoader(IRavenSessionProvider sessionProvider,IFilter<QueryModel<T>> filter) : base(sessionProvider, filter)
        {
        }
    }
}
