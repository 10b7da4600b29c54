/*
 * RavenLog fed by the logger: every entry becomes its own Log document.
 */
using Lantenix.Common.Logging;
using Raven.Client.Documents;

namespace Lantenix.Common.Projections.RavenDb.Tests;

/// <summary>
/// Checks that RavenLog behind a Logger stores each entry as a separate Log document with its level
/// and caller, whether it is written asynchronously or through LogSync.
/// </summary>
public class RavenLogTests
{
    [Fact]
    public async Task Each_entry_logged_becomes_its_own_log_document()
    {
        var repository = new RavenLogRepository(new RavenSessionProvider(new DocumentStore(), "Logs"), new Logger());
        var target = new RavenLog(repository);
        ILog log = new Logger(target);

        await log.This(() => "first").Trace();
        await log.This(() => "second").Error();
        target.LogSync(new LogEntry("third", new("Member", "File.cs"), LogLevel.Trace));

        var logs = await repository.All();
        // Sorted before comparing, so the test does not rely on the order All returns.
        Assert.Equal(["first", "second", "third"], logs.Select(entry => entry.Message).Order());
        var second = logs.Single(entry => entry.Message == "second");
        Assert.Equal("Error", second.Level);
        // The compiler fills in the caller member name at the This call, so it is this test
        // method.
        Assert.Equal(nameof(Each_entry_logged_becomes_its_own_log_document), second.CallerName);
        Assert.EndsWith("RavenLogTests.cs", second.CallerFilePath);
    }
}
