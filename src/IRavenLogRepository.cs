/*
 * The repository of Log documents, as RavenLogRepository offers it.
 */
namespace Lantenix.Common.Projections.RavenDb;

public interface IRavenLogRepository
{
}
