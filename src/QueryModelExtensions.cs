/*
 * Converts between values and QueryModel wrappers. The projection pair carries the ETag in both
 * directions. The entity pair drops it and uses ETag.Empty, so entity round trips carry no
 * version.
 */
using Lantenix.Common.DomainDriven;

namespace Lantenix.Common.Projections.RavenDb;

public static class QueryModelExtensions
{
    public static T ToProjection<T>(this QueryModel<T> queryModel)
        where T : IProjection<T, Guid> => queryModel.Cargo.WithETag(queryModel.ETag);

    public static QueryModel<T> FromProjection<T>(this T model)
        where T : IProjection<T, Guid> => new(model.Id, model, model.ETag);

    public static T FromQueryModel<T>(this QueryModel<T> queryModel)
        where T : IEntity<Guid> => queryModel.Cargo;


    public static QueryModel<T> ToQueryModel<T>(this T model)
        where T : IEntity<Guid> => new(model.Id, model, ETag.Empty);
}
