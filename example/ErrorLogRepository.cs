/*
 * The example's own repository of Log documents, querying the Error entries.
 */
using Lantenix.Common.Logging;
using Lantenix.Common.Projections.RavenDb;

public class ErrorLogRepository(LogSessionProvider sessionProvider) : GenericProjectionRepository<Log>(sessionProvider, new Logger())
{
    public Task<IReadOnlyCollection<Log>> Errors() => Query(model => model.Cargo.Level == "Error");
}
