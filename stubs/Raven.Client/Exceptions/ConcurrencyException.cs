/*
 * Stand-in for the RavenDB client's exception for a save whose expected change vector is not the
 * stored document's.
 */
namespace Raven.Client.Exceptions;

public class ConcurrencyException(string? expectedChangeVector, string? actualChangeVector)
    : Exception($"Expected change vector {expectedChangeVector}, but the document has {actualChangeVector ?? "none"}.")
{
    public string? ExpectedChangeVector { get; } = expectedChangeVector;

    public string? ActualChangeVector { get; } = actualChangeVector;
}
