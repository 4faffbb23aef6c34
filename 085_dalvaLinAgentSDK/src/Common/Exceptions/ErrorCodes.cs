/*
 * String error codes used by the SDK. Many values are shared by several names, such as "001" by
 * four names, so a code alone does not identify which error occurred.
 */
namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// Compare against the constant by name and not by literal, because equal literals are
    /// ambiguous.
    /// </summary>
    public static class ErrorCodes
    {
        public const string UriInvalidFormat = "001";
        public const string NullOrEmpty = "002";
        public const string OutOfRange = "003";
        public const string UnauthorizedAccess = "004";
        public const string PathTooLong = "003";
        public const string WorkFolderUnhandled = "005";
        public const string ServiceUnavailable = "503";
        public const string SetupNotCalled = "005";
        public const string NotImplemented = "002";
        public const string AgentAuthentication = "001";
        public const string AgentRemoved = "001";
        public const string FileNotFound = "001";
        public const string UnauthenticatedAgent = "002";
        public const string RestartUnhandled = "004";
        public const string WMIUnhandled = "006";
        public const string StopUnhandled = "008";
        public const string StartUnhandled = "007";
        public const string RegexNotMatch = "009";
        public const string AuthPropertiesNotSetUp = "010";
    }
}
