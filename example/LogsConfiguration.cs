/*
 * The example's log configuration: logs go to the "Logs" database.
 */
using Lantenix.Common.Projections.RavenDb;

public class LogsConfiguration : IRavenLogConfiguration
{
    public string DatabaseName => "Logs";
}
