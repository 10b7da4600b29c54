/*
 * Loads one page of the documents of T through a filter, each in its own session, and gives every
 * item the ETag of its change vector in that session.
 */
using Lantenix.Common.DomainDriven;
using Lantenix.Common.Utilities;

namespace Lantenix.Common.RavenDb;

public class TrackingPageLoader<T> : IPageLoader<T>
    where T : ICanSetETag<T>
{
    private readonly IRavenSessionProvider _sessionProvider;
    private readonly IFilter<T> _filter;

    public TrackingPageLoader(IRavenSessionProvider sessionProvider, IFilter<T> filter)
    {
        _sessionProvider = sessionProvider;
        _filter = filter;
    }

    public IReadOnlyList<T> Load(int pageNumber, int pageSize)
    {
        using var session = _sessionProvider.OpenSession();
        return [.. _filter.Map(session.Query<T>())
            .Skip(pageNumber * pageSize)
            .Take(pageSize)
            .AsEnumerable()
            .Select(item => item.WithETag(new(session.Advanced.GetChangeVectorFor(item!))))];
    }
}
