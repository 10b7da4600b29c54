using System;
using Lantenix.Common.DomainDriven;


namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Log entry stored as a projection so the generic repository can write it.
    /// </summary>
    public class Log : IProjection<Log, Guid>
    {
        public string Message { get; }
        public string CallerName { get; }
        public string CallerFilePath { get; }
        public string Level { get; }
        /// <summary>
        /// Always empty, so log writes carry no concurrency check.
        /// </summary>
        public ETag ETag { get; } = ETag.Empty;

        public Log(string message, string callerName, string callerFilePath, string level)
        {
            Message = message;
            CallerName = callerName;
            CallerFilePath = callerFilePath;
            Level = level;
        }

        /// <summary>
        /// Never assigned, so every log entry has the default Guid.
        /// </summary>
        public Guid Id { get; }
        public Log WithETag(ETag eTag)
        {
            // Ignores the given ETag; log entries stay unchanged.
            return this;
        }
    }
}
