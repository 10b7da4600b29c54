/*
 * An entity that is stored as a read model and carries the ETag of the version it was read at.
 */
namespace Lantenix.Common.DomainDriven;

public interface IProjection<T, TId> : IEntity<TId>, ICanSetETag<T>
{
    ETag ETag { get; }
}
