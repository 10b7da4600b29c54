/*
 * Fetches each page through a page loader with a fixed page size.
 */
namespace Lantenix.Common.Utilities;

public class PageFetcherUsingPageLoader<T> : IPageFetcher<T>
{
    private readonly IPageLoader<T> _loader;
    private readonly int _pageSize;

    public PageFetcherUsingPageLoader(IPageLoader<T> loader, int pageSize)
    {
        _loader = loader;
        _pageSize = pageSize;
    }

    public IReadOnlyList<T> Fetch(int pageNumber) => _loader.Load(pageNumber, _pageSize);
}
