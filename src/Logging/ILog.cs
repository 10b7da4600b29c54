/*
 * A logger. This takes the message and, through the compiler, the caller's member name and file
 * path; the level is chosen on what it returns.
 */
using System.Runtime.CompilerServices;

namespace Lantenix.Common.Logging;

public interface ILog
{
    ILog For(object owner);

    LogMessage This(Func<string> message, [CallerMemberName] string memberName = "", [CallerFilePath] string filePath = "");
}
