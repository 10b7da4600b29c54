/*
 * Stand-in for one RavenDB server database: the documents by id, each with its change vector and
 * metadata. Saves check every expected change vector before applying anything, so a session's
 * changes land all or nothing. A document whose "@expires" time has passed is found by nothing.
 */
using Raven.Client.Exceptions;

namespace Raven.Client.Documents;

internal class Database
{
    private readonly Dictionary<string, StoredDocument> _documents = [];
    private long _lastChange;

    public StoredDocument? Load(string id)
    {
        lock (_documents) return _documents.TryGetValue(id, out var document) && !document.IsExpired ? document : null;
    }

    public IReadOnlyList<StoredDocument> All()
    {
        lock (_documents) return [.. _documents.Values.Where(document => !document.IsExpired)];
    }

    /// <summary>
    /// Applies the changes in order and returns the documents stored; a change without an entity
    /// deletes its id.
    /// </summary>
    public IReadOnlyList<StoredDocument> Save(IReadOnlyList<Change> changes)
    {
        lock (_documents)
        {
            foreach (var change in changes.Where(change => change.ExpectedChangeVector is not null))
            {
                var actual = Load(change.Id)?.ChangeVector;
                if (actual != change.ExpectedChangeVector) throw new ConcurrencyException(change.ExpectedChangeVector, actual);
            }

            var stored = new List<StoredDocument>();
            foreach (var change in changes)
            {
                if (change.Entity is null)
                {
                    _documents.Remove(change.Id);
                    continue;
                }

                var document = new StoredDocument(change.Entity, $"A:{++_lastChange}", new Dictionary<string, object?>(change.Metadata));
                _documents[change.Id] = document;
                stored.Add(document);
            }

            return stored;
        }
    }
}
