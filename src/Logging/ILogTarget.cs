/*
 * Somewhere log entries are written to.
 */
namespace Lantenix.Common.Logging;

public interface ILogTarget
{
    Task Log(LogEntry entry);

    void LogSync(LogEntry entry);
}
