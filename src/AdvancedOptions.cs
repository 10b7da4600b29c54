/*
 * Holds three selector functions that read a projection's id, ETag and optional expiry time. The
 * repository calls them when it stores a projection. Each With method returns a new instance with
 * one selector replaced, so an instance never changes once built.
 */
using Lantenix.Common.DomainDriven;

namespace Lantenix.Common.Projections.RavenDb;

public class AdvancedOptions<TProjection> where TProjection : IProjection<TProjection, Guid>
{
    public AdvancedOptions(
        Func<TProjection, Guid> id,
        Func<TProjection, ETag> eTag,
        Func<TProjection, DateTimeOffset?> expiration)
    {
        ETag = eTag;
        Id = id;
        Expiration = expiration;
    }

    public Func<TProjection, ETag> ETag { get; }

    public Func<TProjection, Guid> Id { get; }

    public Func<TProjection, DateTimeOffset?> Expiration { get; }

    public AdvancedOptions<TProjection> WithId(Func<TProjection, Guid> func) => new(func, ETag, Expiration);

    public AdvancedOptions<TProjection> WithEtag(Func<TProjection, ETag> func) => new(Id, func, Expiration);

    public AdvancedOptions<TProjection> WithExpiration(Func<TProjection, DateTimeOffset?> func) => new(Id, ETag, func);

    /// <summary>
    /// The default reads the projection's own Id and ETag and always returns null for expiry, so
    /// stored documents never get an expiry unless another selector is supplied.
    /// </summary>
    public static AdvancedOptions<TProjection> Empty { get; } = new(
        projection => projection.Id,
        projection => projection.ETag,
        _ => null);
}
