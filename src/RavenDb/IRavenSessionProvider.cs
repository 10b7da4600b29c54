/*
 * Opens a new async session; the caller owns it and disposes it.
 */
using Raven.Client.Documents.Session;

namespace Lantenix.Common.RavenDb;

public interface IRavenSessionProvider
{
    IAsyncDocumentSession OpenSession();
}
