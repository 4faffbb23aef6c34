/*
 * A BusinessException whose fixed error code lets callers tell this missing-setup failure apart
 * from the SDK's other errors.
 */
using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// Start was called without the organization and tenant.
    /// </summary>
    public class AuthPropertiesNotSetupException : BusinessException
    {
        /// <summary>
        /// A caller's message replaces the default text, but the error code stays
        /// AuthPropertiesNotSetUp.
        /// </summary>
        public AuthPropertiesNotSetupException(string message = "The organization and tenant must be set before Start: call Setup with authentication properties or Start(tenantName, organizationId).")
            : base(ErrorCodes.AuthPropertiesNotSetUp, message)
        {
        }
    }
}
