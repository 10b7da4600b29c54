using Lantenix.Common.Logging;
using System.Threading.Tasks;


namespace Lantenix.Common.Projections.RavenDb
{
    public class RavenLog : ILogTarget
    {
        private readonly RavenLogRepository _repository;

        public RavenLog(RavenLogRepository repository)
        {
            _repository = repository;
        }

        /// <summary>
        /// Throws if the entry has no Caller, because Caller is dereferenced here.
        /// </summary>
        public Task Log(LogEntry entry)
        {
            return _repository.Add(new Log(
                entry.Message, 
                entry.Caller!.MemberName, 
                entry.Caller!.FilePath, 
                entry.LogLevel.ToString()!));
        }

        public void LogSync(LogEntry entry)
        {
            // Blocks the calling thread until the database write finishes.
            Log(entry).Wait();
        }
    }
}
