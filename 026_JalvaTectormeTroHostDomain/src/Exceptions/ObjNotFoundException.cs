/*
 * Exception for a missing object, carrying an ErrorCode that its constructor hands unchanged to
 * ErrorException.
 */
using JalvaTec.tormeTro.Host.Domain.Exceptions.Errors;
using System.Linq.Expressions;


namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    public class ObjNotFoundException : ErrorException
    {
        public ObjNotFoundException(string message, ErrorCode errorCode) : base(message, errorCode) { }
    }
}
