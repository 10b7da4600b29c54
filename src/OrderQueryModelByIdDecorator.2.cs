using Raven.Client.Documents;
using Raven.Client.Documents.Linq;
using Raven.Client.Documents.Session;
using System.Linq;
using Lantenix.Common.RavenDb;

namespace Lantenix.Common.Projections.RavenDb
{
    /// <summary>
    /// Wraps a filter and sorts its result alphanumerically by document id, so paging gets a stable
    /// order.
    /// </summary>
    public class OrderQueryModelByIdDecorator<T> : IFilter<QueryModel<T>>
    {
        private readonly IFilter<QueryModel<T>> _toDecorate;
        public OrderQueryModelByIdDecorator(IFilter<QueryModel<T>> toDecorate)
        {
            _toDecorate = toDecorate;
        }

        public IQueryable<QueryModel<T>> Map(IQueryable<QueryModel<T>> items)
        {
            // Throws InvalidCastException if the wrapped filter is not also an IMap of query
            // models.
            return ((IMap<QueryModel<T>, QueryModel<T>>)_toDecorate).Map(items).OrderBy(entry => entry.Id, OrderingType.AlphaNumeric);
        }
    }
}
