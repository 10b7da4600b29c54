/*
 * The levels a log entry is written at.
 */
namespace Lantenix.Common.Logging;

public enum LogLevel
{
    Trace,
    Error
}
