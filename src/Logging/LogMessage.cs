/*
 * A message waiting for its level: Trace and Error each build the entry, hand it to every target
 * and return the task of those writes.
 */
namespace Lantenix.Common.Logging;

public class LogMessage
{
    private readonly IReadOnlyCollection<ILogTarget> _targets;
    private readonly Func<string> _message;
    private readonly CallerInfo _caller;

    public LogMessage(IReadOnlyCollection<ILogTarget> targets, Func<string> message, CallerInfo caller)
    {
        _targets = targets;
        _message = message;
        _caller = caller;
    }

    public Task Trace() => Write(LogLevel.Trace);

    public Task Error() => Write(LogLevel.Error);

    private Task Write(LogLevel level)
    {
        var entry = new LogEntry(_message(), _caller, level);
        return Task.WhenAll(_targets.Select(target => target.Log(entry)));
    }
}
