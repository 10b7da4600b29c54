/*
 * Repository for Log documents that uses default advanced options and the supplied session
 * provider.
 */
using Lantenix.Common.Logging;

namespace Lantenix.Common.Projections.RavenDb;

public class RavenLogRepository : GenericProjectionRepository<Log>, IRavenLogRepository
{
    public RavenLogRepository(RavenSessionProvider sessionProvider, ILog log) : base(sessionProvider, log)
    {
    }
}
