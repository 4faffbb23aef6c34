/*
 * Installs a certificate from a file path asynchronously, returning a Result that holds either an
 * Exception or a string.
 */
using tormeTro.Host.Domain.ResultModule;
using System;
using System.Threading.Tasks;

namespace JalvaTec.tormeTro.Host.Domain.Interfaces.ApiHelpers
{
    public interface ICertificateApiService
    {
        Task<Result<Exception, string>> Install(string certificatePath);
    }
}
