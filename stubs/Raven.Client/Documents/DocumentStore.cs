/*
 * Stand-in for the RavenDB client and server together: keeps every named database in memory and
 * makes each on first use. Sessions of one store may run at once.
 */
using System.Collections.Concurrent;
using Raven.Client.Documents.Session;

namespace Raven.Client.Documents;

public class DocumentStore : IDocumentStore
{
    private readonly ConcurrentDictionary<string, Database> _databases = new();

    public IAsyncDocumentSession OpenAsyncSession(string database) =>
        new AsyncDocumentSession(_databases.GetOrAdd(database, _ => new Database()));
}
