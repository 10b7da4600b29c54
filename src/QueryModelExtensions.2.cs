using Lantenix.Common.DomainDriven;

namespace Lantenix.Common.Projections.RavenDb
{
    public static class QueryModelExtensions
    {
        public static T ToProjection<T>(this QueryModel<T> queryModel) where T: IProjection<T, System.Guid>
        {
            // Passes the database ETag on to the projection so a later update checks against it.
            return queryModel.Cargo.WithETag(queryModel.ETag);
        }

        public static QueryModel<T> FromProjection<T>(this T model) where T: IProjection<T, System.Guid>
        {
            // Keeps the projection's ETag so the store call can do a concurrency check.
            return new QueryModel<T>(model.Id, model, model.ETag);
        }

        public static T FromQueryModel<T>(this QueryModel<T> queryModel) where T: IEntity<System.Guid>
        {
            return queryModel.Cargo;
        }

        public static QueryModel<T> ToQueryModel<T>(this T model) where T : IEntity<System.Guid>
        {
            // Empty ETag, so storing it carries no concurrency check.
            return new QueryModel<T>(model.Id, model, ETag.Empty);
        }
    }
}
