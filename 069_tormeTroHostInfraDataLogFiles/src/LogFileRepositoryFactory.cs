using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.LogFileModule;

namespace tormeTro.Host.Infra.Data.LogFiles
{
    public class LogFileRepositoryFactory : ILogFileRepositoryFactory
    {
        /// <summary>
        /// Callers must check for null: only PrintLog and StatusLog map to a writer, and every other
        /// LogFileType gets no repository.
        /// </summary>
        public ILogFileRepository Create(LogFileType logFileType)
        {
            switch (logFileType)
            {
                case LogFileType.PrintLog:
                    return new PrintLogFileRepository();
                case LogFileType.StatusLog:
                    return new StatusLogFileRepository();
                default:
                    return null;
            }
        }


    }
}
