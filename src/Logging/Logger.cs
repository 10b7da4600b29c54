/*
 * The logger that hands every entry to the log targets it was made with.
 */
using System.Runtime.CompilerServices;

namespace Lantenix.Common.Logging;

public class Logger : ILog
{
    private readonly IReadOnlyCollection<ILogTarget> _targets;

    public Logger(params ILogTarget[] targets) => _targets = targets;

    public ILog For(object owner) => this;

    public LogMessage This(Func<string> message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "") =>
        new(_targets, message, new(memberName, filePath));
}
