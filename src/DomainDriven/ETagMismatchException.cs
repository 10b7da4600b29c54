/*
 * Thrown when a write carries an ETag that is not the stored document's current version.
 */
namespace Lantenix.Common.DomainDriven;

public class ETagMismatchException(string? expectedChangeVector, string? actualChangeVector)
    : Exception($"Expected ETag {expectedChangeVector}, but the stored version is {actualChangeVector}")
{
    public string? ExpectedChangeVector { get; } = expectedChangeVector;

    public string? ActualChangeVector { get; } = actualChangeVector;
}
