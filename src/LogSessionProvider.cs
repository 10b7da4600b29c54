/*
 * Opens async RavenDB sessions on the database named by an IRavenLogConfiguration. The name is
 * read on every OpenSession call, so each session uses the value the configuration returns at that
 * moment.
 */
using Lantenix.Common.RavenDb;
using Raven.Client.Documents;
using Raven.Client.Documents.Session;

namespace Lantenix.Common.Projections.RavenDb;

public class LogSessionProvider : IRavenSessionProvider
{
    private readonly IDocumentStore _store;
    private readonly IRavenLogConfiguration _ravenlogConfiguration;

    public LogSessionProvider(IDocumentStore store, IRavenLogConfiguration ravenlogConfiguration)
    {
        _store = store;
        _ravenlogConfiguration = ravenlogConfiguration;
    }

    public IAsyncDocumentSession OpenSession() => _store.OpenAsyncSession(_ravenlogConfiguration.DatabaseName);
}
