/*
 * Stand-in for a document held by the in-memory server: the stored object itself, its change
 * vector and its metadata.
 */
namespace Raven.Client.Documents;

internal record StoredDocument(object Entity, string ChangeVector, IReadOnlyDictionary<string, object?> Metadata)
{
    public bool IsExpired => Metadata.TryGetValue("@expires", out var expires) && expires is DateTimeOffset time && time <= DateTimeOffset.UtcNow;
}
