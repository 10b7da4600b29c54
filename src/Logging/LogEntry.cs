/*
 * One entry handed to the log targets.
 */
namespace Lantenix.Common.Logging;

public sealed record LogEntry(string Message, CallerInfo Caller, LogLevel LogLevel);
