/*
 * Supplies the database name that LogSessionProvider opens sessions against.
 */
using Raven.Client.Documents;

namespace Lantenix.Common.Projections.RavenDb;

public interface IRavenLogConfiguration
{
    string DatabaseName { get; }
}
