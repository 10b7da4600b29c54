using System;
using Lantenix.Common.DomainDriven;

namespace Lantenix.Common.Projections.RavenDb
{
    
    /// <summary>
    /// Supplies how a projection's id, ETag and expiry are read when storing it; every instance is
    /// immutable and the With methods return copies.
    /// </summary>
    public class AdvancedOptions<TProjection> where TProjection:IProjection<TProjection, Guid>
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

        /// <summary>
        /// Default options take id and ETag from the projection itself and set no expiry.
        /// </summary>
        public static AdvancedOptions<TProjection> Empty { get; } = new AdvancedOptions<TProjection>(projection => projection.Id, projection => projection.ETag, _ => default);

        public AdvancedOptions<TProjection> WithId(Func<TProjection, Guid> func)
        {
            return new AdvancedOptions<TProjection>(func, ETag, Expiration);
        }
        public AdvancedOptions<TProjection> WithEtag(Func<TProjection, ETag> func)
        {
            return new AdvancedOptions<TProjection>(Id, func, Expiration);
        }
        public AdvancedOptions<TProjection> WithExpiration(Func<TProjection, DateTimeOffset?> func)
        {
            return new AdvancedOptions<TProjection>(Id, ETag, func);
        }
    }
}
