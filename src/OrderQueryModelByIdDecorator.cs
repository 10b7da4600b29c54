/*
 * An IFilter decorator that runs the wrapped filter and then adds an ordering.
 */
using Lantenix.Common.RavenDb;
using Raven.Client.Documents;
using Raven.Client.Documents.Session;
using System.Linq.Expressions;

namespace Lantenix.Common.Projections.RavenDb;

/// <summary>
/// Order by id to get 'stable pagination'
/// </summary>
public class OrderQueryModelByIdDecorator<T> : IFilter<QueryModel<T>>
{
    private readonly IFilter<QueryModel<T>> _toDecorate;

    public OrderQueryModelByIdDecorator(IFilter<QueryModel<T>> toDecorate) => _toDecorate = toDecorate;

    /// <summary>
    /// The inner filter runs first and the ordering is applied last. Ids have the form
    /// "TypeName/Guid", so they are compared as alphanumeric strings and each page fetch sees the
    /// same sequence.
    /// </summary>
    public IQueryable<QueryModel<T>> Map(IQueryable<QueryModel<T>> items) =>
        _toDecorate
        .Map(items)
        .OrderBy(entry => entry.Id, OrderingType.AlphaNumeric);
}
