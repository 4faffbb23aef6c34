// Stand-in for Ninject 3.x: the error raised when a service cannot be activated.
using System;

namespace Ninject
{
    [Serializable]
    public class ActivationException : Exception
    {
        public ActivationException()
        {
        }

        public ActivationException(string message)
            : base(message)
        {
        }

        public ActivationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
