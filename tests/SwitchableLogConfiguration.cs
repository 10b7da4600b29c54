/*
 * A log configuration whose database name a test can change.
 */
namespace Lantenix.Common.Projections.RavenDb.Tests;

public class SwitchableLogConfiguration : IRavenLogConfiguration
{
    public string DatabaseName { get; set; } = "";
}
