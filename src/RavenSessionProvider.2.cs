using Raven.Client.Documents;
using Raven.Client.Documents.Session;
using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Opens async sessions on one database fixed when the provider is built.
    /// </summary>
    public class RavenSessionProvider : IRavenSessionProvider
    {
        private readonly string _databaseName;
        private readonly IDocumentStore _store;

        public RavenSessionProvider(IDocumentStore store, string databaseName)
        {
            _store = store;
            _databaseName = databaseName;
        }

        public IAsyncDocumentSession OpenSession()
        {
            // Each call returns a new session; the caller owns it and must dispose it.
            return _store.OpenAsyncSession(_databaseName);
        }
    }
}
