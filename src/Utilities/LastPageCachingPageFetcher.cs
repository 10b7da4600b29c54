/*
 * Keeps the last page fetched and serves it again without a second load.
 */
namespace Lantenix.Common.Utilities;

public class LastPageCachingPageFetcher<T> : IPageFetcher<T>
{
    private readonly IPageFetcher<T> _fetcher;
    private (int Number, IReadOnlyList<T> Items)? _lastPage;

    public LastPageCachingPageFetcher(IPageFetcher<T> fetcher) => _fetcher = fetcher;

    public IReadOnlyList<T> Fetch(int pageNumber)
    {
        if (_lastPage?.Number != pageNumber) _lastPage = (pageNumber, _fetcher.Fetch(pageNumber));
        return _lastPage.Value.Items;
    }
}
