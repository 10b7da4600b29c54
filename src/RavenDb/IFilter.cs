/*
 * Narrows or orders a query before it is paged.
 */
namespace Lantenix.Common.RavenDb;

public interface IFilter<T>
{
    IQueryable<T> Map(IQueryable<T> items);
}
