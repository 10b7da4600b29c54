/*
 * Fetches page n of a paged result, counted from 0.
 */
namespace Lantenix.Common.Utilities;

public interface IPageFetcher<T>
{
    IReadOnlyList<T> Fetch(int pageNumber);
}
