/*
 * Exception that names the friendly type name and the id that could not be loaded.
 */
using Lantenix.Common.DomainDriven;
using Lantenix.Common.ExtensionMethods;

namespace Lantenix.Common.Projections.RavenDb;

public partial class ProjectionNotFoundException<T, TId> : Exception
where T : IProjection<T, TId>
{
    public ProjectionNotFoundException(TId id)
        : base($"{typeof(T).GetFriendlyName()} with id {id} could not be found")
    {
    }
}
