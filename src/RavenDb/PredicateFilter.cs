/*
 * A filter that keeps the items matching a predicate.
 */
using System.Linq.Expressions;

namespace Lantenix.Common.RavenDb;

public class PredicateFilter<T> : IFilter<T>
{
    private readonly Expression<Func<T, bool>> _predicate;

    public PredicateFilter(Expression<Func<T, bool>> predicate) => _predicate = predicate;

    public IQueryable<T> Map(IQueryable<T> items) => items.Where(_predicate);
}
