/*
 * Projection for one application log entry, holding the message, the caller's member name, the
 * caller's file path and the level as text.
 */
using Lantenix.Common.DomainDriven;

namespace Lantenix.Common.Projections.RavenDb;

public class Log : IProjection<Log, Guid>
{
    public string Message { get; }

    public string CallerName { get; }

    public string CallerFilePath { get; }

    public string Level { get; }

    public ETag ETag { get; } = ETag.Empty;

    public Log(string message, string callerName, string callerFilePath, string level)
    {
        Message = message;
        CallerName = callerName;
        CallerFilePath = callerFilePath;
        Level = level;
    }

    public Guid Id { get; } = Guid.NewGuid();

    /// <summary>
    /// Returns the same instance, so any ETag supplied after a load is dropped and ETag stays
    /// Empty.
    /// </summary>
    public Log WithETag(ETag eTag) => this;
}
