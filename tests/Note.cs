/*
 * A caller's own projection, stored through the repository in the tests.
 */
using Lantenix.Common.DomainDriven;

namespace Lantenix.Common.Projections.RavenDb.Tests;

public class Note(Guid id, string text, ETag? eTag = null) : IProjection<Note, Guid>
{
    public Guid Id { get; } = id;

    public string Text { get; } = text;

    public ETag ETag { get; } = eTag ?? ETag.Empty;

    public Note WithETag(ETag eTag) => new(Id, Text, eTag);
}
