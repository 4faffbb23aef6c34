using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// Unexpected failure while checking the work folder.
    /// </summary>
    public class WorkFolderUnhandledException : BusinessException
    {
        public WorkFolderUnhandledException(string message = "The work folder could not be validated.")
            : base(ErrorCodes.WorkFolderUnhandled, message)
        {
        }
    }
}
