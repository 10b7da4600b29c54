/*
 * The version of a stored document, made from its change vector. Empty holds none and converts to
 * a null change vector, so a store with it carries no concurrency check.
 */
namespace Lantenix.Common.DomainDriven;

public sealed record ETag(string? ChangeVector)
{
    public static ETag Empty { get; } = new((string?)null);

    public static implicit operator string?(ETag eTag) => eTag.ChangeVector;

    public override string ToString() => ChangeVector ?? "";
}
