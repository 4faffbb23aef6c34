/*
 * Creates the log file repository that matches a log file type, print log or status log.
 */
using JalvaTec.tormeTro.Host.Domain.LogFileModule;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories
{
    public interface ILogFileRepositoryFactory
    {
        ILogFileRepository Create(LogFileType logFileType);
    }
}
