/*
 * Stand-in for the RavenDB client's session on the in-memory database. It tracks every entity it
 * loaded, queried or stored with that entity's change vector and metadata, and sends its queued
 * changes in one save.
 */
namespace Raven.Client.Documents.Session;

/// <summary>
/// Tracks entities by reference with change vector and metadata; queued changes go in one save.
/// </summary>
internal class AsyncDocumentSession : IAsyncDocumentSession, IAdvancedSessionOperations
{
    private readonly Database _database;
    private readonly Dictionary<object, (string? ChangeVector, Dictionary<string, object?> Metadata)> _tracked = new(ReferenceEqualityComparer.Instance);
    private readonly List<Change> _pending = [];

    public AsyncDocumentSession(Database database) => _database = database;

    public IAdvancedSessionOperations Advanced => this;

    public Task<T?> LoadAsync<T>(string id) =>
        Task.FromResult(_database.Load(id) is { Entity: T entity } document ? Track(entity, document) : default);

    public Task StoreAsync(object entity, string? changeVector, string id)
    {
        if (!_tracked.ContainsKey(entity)) _tracked[entity] = (null, []);
        _pending.Add(new(id, entity, changeVector, _tracked[entity].Metadata));
        return Task.CompletedTask;
    }

    public void Delete(string id) => _pending.Add(new(id, null, null, new Dictionary<string, object?>()));

    public Task SaveChangesAsync()
    {
        foreach (var document in _database.Save(_pending))
            _tracked[document.Entity] = (document.ChangeVector, _tracked[document.Entity].Metadata);
        _pending.Clear();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Reads and tracks all live documents of T at the call; the RavenDB client queries the server
    /// on enumeration.
    /// </summary>
    public IQueryable<T> Query<T>() =>
        _database.All().Where(document => document.Entity is T).Select(document => Track((T)document.Entity, document)).ToList().AsQueryable();

    public string? GetChangeVectorFor(object entity) => _tracked.TryGetValue(entity, out var tracked) ? tracked.ChangeVector : null;

    public IDictionary<string, object?> GetMetadataFor(object entity) =>
        _tracked.TryGetValue(entity, out var tracked) ? tracked.Metadata : throw new InvalidOperationException("The session does not track this entity.");

    public void Dispose()
    {
    }

    private T Track<T>(T entity, StoredDocument document)
    {
        _tracked[entity!] = (document.ChangeVector, new(document.Metadata));
        return entity;
    }
}
