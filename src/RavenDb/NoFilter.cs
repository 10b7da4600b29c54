/*
 * A filter that leaves the items unchanged.
 */
namespace Lantenix.Common.RavenDb;

public class NoFilter<T> : IFilter<T>
{
    public IQueryable<T> Map(IQueryable<T> items) => items;
}
