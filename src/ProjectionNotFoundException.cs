/*
 * Exception that names the friendly type name and the id that could not be loaded.
 */
using Lantenix.Common.DomainDriven;
using Lantenix.Common.ExtensionMethods;

namespace Lantenix.Common.Projections.RavenDb;

public class ProjectionNotFoundException<T, TId>(TId id)
    : Exception($"{typeof(T).GetFriendlyName()} with id {id} could not be found")
where T : IProjection<T, TId>
{
}
