using Raven.Client.Documents;
using Raven.Client.Documents.Session;
using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Opens sessions on the database named by the log configuration, so log entries can go to
    /// their own database.
    /// </summary>
    public class LogSessionProvider : IRavenSessionProvider
    {
        private readonly IDocumentStore _store;
        private readonly IRavenLogConfiguration _ravenlogConfiguration;

        public LogSessionProvider(IDocumentStore store, IRavenLogConfiguration ravenlogConfiguration)
        {
            _store = store;
            _ravenlogConfiguration = ravenlogConfiguration;
        }

        public IAsyncDocumentSession OpenSession()
        {
            // The database name is read again each time a session is opened.
            return _store.OpenAsyncSession(_ravenlogConfiguration.DatabaseName);
        }
    }
}
