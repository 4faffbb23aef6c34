using System;

namespace tormeTro.TroubleshootTool.Presentation.Exceptions
{
    /// <summary>
    /// The server answered the authentication test with an Access_error: the login was refused,
    /// as opposed to a failure to reach the server.
    /// </summary>
    public class InvalidLoginException : Exception
    {
        public InvalidLoginException(string message) : base(message)
        {
        }
    }
}
