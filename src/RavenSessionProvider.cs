/*
 * Opens async RavenDB sessions on one database whose name is fixed when the provider is built.
 * Every repository operation calls it to get a fresh session.
 */
using Lantenix.Common.RavenDb;
using Raven.Client.Documents;
using Raven.Client.Documents.Session;

namespace Lantenix.Common.Projections.RavenDb;

public class RavenSessionProvider : IRavenSessionProvider
{
    private readonly string _databaseName;
    private readonly IDocumentStore _store;

    public RavenSessionProvider(IDocumentStore store, string databaseName)
    {
        _store = store;
        _databaseName = databaseName;
    }

    public IAsyncDocumentSession OpenSession() => _store.OpenAsyncSession(_databaseName);
}
