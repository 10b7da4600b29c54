/*
 * Stand-in for the RavenDB client's ordering of queries by a key and an ordering type.
 */
using System.Linq.Expressions;
using Raven.Client.Documents.Session;

namespace Raven.Client.Documents;

public static class OrderingExtensions
{
    public static IOrderedQueryable<T> OrderBy<T>(this IQueryable<T> source, Expression<Func<T, string>> keySelector, OrderingType ordering) =>
        source.OrderBy(keySelector, new AlphaNumericComparer());
}
