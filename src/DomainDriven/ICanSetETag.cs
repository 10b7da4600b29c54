/*
 * An immutable value that gives a copy of itself carrying another ETag.
 */
namespace Lantenix.Common.DomainDriven;

public interface ICanSetETag<T>
{
    T WithETag(ETag eTag);
}
