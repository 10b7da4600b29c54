/*
 * Stand-in for the RavenDB client's advanced session operations: the change vector and metadata of
 * an entity the session tracks.
 */
namespace Raven.Client.Documents.Session;

public interface IAdvancedSessionOperations
{
    string? GetChangeVectorFor(object entity);

    IDictionary<string, object?> GetMetadataFor(object entity);
}
