/*
 * Something with an identity.
 */
namespace Lantenix.Common.DomainDriven;

public interface IEntity<TId>
{
    TId Id { get; }
}
