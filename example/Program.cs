/*
 * Example caller: logs each argument through RavenLog into the "Logs" database of the stand-in
 * store, then prints every Log and the Error entries.
 */
using Lantenix.Common.Logging;
using Lantenix.Common.Projections.RavenDb;
using Raven.Client.Documents;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: dotnet run --project example -- MESSAGE... (prefix a message with error: to log it as an error)");
    return 1;
}

var store = new DocumentStore();
var repository = new RavenLogRepository(new RavenSessionProvider(store, "Logs"), new Logger());
ILog log = new Logger(new RavenLog(repository));

foreach (var argument in args)
{
    await (argument.StartsWith("error:")
        ? log.This(() => argument["error:".Length..]).Error()
        : log.This(() => argument).Trace());
}

foreach (var entry in await repository.All())
    Console.WriteLine($"{entry.Level} {entry.CallerName}: {entry.Message}");

foreach (var error in await new ErrorLogRepository(new LogSessionProvider(store, new LogsConfiguration())).Errors())
    Console.WriteLine($"error: {error.Message}");

return 0;
