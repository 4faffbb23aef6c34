namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    using System;

    /// <summary>
    /// This exceptions if thrown when theres a update or delete request for a route that was not 
    /// registered on the server 
    /// </summary>
    public class RouteNotFoundException : Exception
    {
        public RouteNotFoundException() : base()
        {
        }

        public RouteNotFoundException(string message) : base(message)
        {
        }

        /// <summary>
        /// Use this overload when the route lookup fails with another error, so that error is kept
        /// as InnerException.
        /// </summary>
        public RouteNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
