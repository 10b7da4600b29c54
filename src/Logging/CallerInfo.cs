/*
 * Where a log entry was written: the caller's member name and source file path.
 */
namespace Lantenix.Common.Logging;

public sealed record CallerInfo(string MemberName, string FilePath);
