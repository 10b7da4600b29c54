using Lantenix.Common.Logging;


namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Repository for log entries using the default options, with no expiry.
    /// </summary>
    public class RavenLogRepository : GenericProjectionRepository<Log>, IRavenLogRepository
    {
        public RavenLogRepository(RavenSessionProvider sessionProvider, ILog log)
            : base(sessionProvider, log)
        {
        }

    }
}
