/*
 * A log target that keeps what it is given, so tests can read what was logged.
 */
using System.Collections.Concurrent;
using Lantenix.Common.Logging;

namespace Lantenix.Common.Projections.RavenDb.Tests;

public class RecordingTarget : ILogTarget
{
    public ConcurrentQueue<LogEntry> Entries { get; } = new();

    public Task Log(LogEntry entry)
    {
        Entries.Enqueue(entry);
        return Task.CompletedTask;
    }

    public void LogSync(LogEntry entry) => Entries.Enqueue(entry);
}
