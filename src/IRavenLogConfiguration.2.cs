namespace Lantenix.Common.Projections.RavenDb
{
    public interface IRavenLogConfiguration
    {
        /// <summary>
        /// Name of the database that log sessions open.
        /// </summary>
        string DatabaseName { get; }
    }
}
