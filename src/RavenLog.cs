/*
 * A log target that turns each LogEntry into a Log projection and adds it through the repository,
 * with the level stored as its enum name.
 */
using Lantenix.Common.ExtensionMethods;
using Lantenix.Common.Logging;

namespace Lantenix.Common.Projections.RavenDb;

public class RavenLog : ILogTarget
{
    private readonly RavenLogRepository _repository;

    public RavenLog(RavenLogRepository repository) => _repository = repository;

    public Task Log(LogEntry entry) => _repository.Add(
        new(
            entry.Message,
            entry.Caller.MemberName,
            entry.Caller.FilePath,
            entry.LogLevel.ToString()));

    /// <summary>
    /// Blocks the caller until the write finishes. Task.Wait wraps any failure in an
    /// AggregateException.
    /// </summary>
    public void LogSync(LogEntry entry) => Log(entry).Wait();
}
