/*
 * Stand-in for the RavenDB client's async session: loads, queued stores and deletes that take
 * effect at SaveChangesAsync, and queries of the documents of one type.
 */
namespace Raven.Client.Documents.Session;

public interface IAsyncDocumentSession : IDisposable
{
    IAdvancedSessionOperations Advanced { get; }

    Task<T?> LoadAsync<T>(string id);

    Task StoreAsync(object entity, string? changeVector, string id);

    void Delete(string id);

    Task SaveChangesAsync();

    IQueryable<T> Query<T>();
}
