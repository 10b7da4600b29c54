/*
 * Stand-in for one change a session sends at SaveChangesAsync: a store of Entity under Id, or a
 * delete of Id where Entity is null.
 */
namespace Raven.Client.Documents;

internal record Change(string Id, object? Entity, string? ExpectedChangeVector, IDictionary<string, object?> Metadata);
