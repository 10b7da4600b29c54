/*
 * Enumerates every item of a paged result, page after page, until a page comes back empty.
 */
using System.Collections;

namespace Lantenix.Common.Utilities;

public class PagedList<T> : IEnumerable<T>
{
    private readonly IPageFetcher<T> _fetcher;

    public PagedList(IPageFetcher<T> fetcher) => _fetcher = fetcher;

    public IEnumerator<T> GetEnumerator()
    {
        for (var pageNumber = 0; ; pageNumber++)
        {
            var page = _fetcher.Fetch(pageNumber);
            if (page.Count == 0) yield break;
            foreach (var item in page) yield return item;
        }
    }

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
