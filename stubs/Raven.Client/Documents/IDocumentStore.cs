/*
 * Stand-in for the RavenDB client's document store interface: opens sessions on a named database.
 */
using Raven.Client.Documents.Session;

namespace Raven.Client.Documents;

public interface IDocumentStore
{
    IAsyncDocumentSession OpenAsyncSession(string database);
}
