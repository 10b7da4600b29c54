/*
 * Loads one page of items.
 */
namespace Lantenix.Common.Utilities;

public interface IPageLoader<T>
{
    IReadOnlyList<T> Load(int pageNumber, int pageSize);
}
