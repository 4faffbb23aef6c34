/*
 * The guards build the named exception type from a formatted message and return it as a failed
 * Result; when the check passes they return Unit.Successful. Callers can chain or inspect the
 * results without try/catch.
 */
using System;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Guards that return the failure of the given exception type instead of throwing it; the
    /// exception is built from its message constructor.
    /// </summary>
    internal static class Throw
    {
        public static Result<BusinessException, Unit> IfNullOrEmpty<TException>(string value, string propertyName)
            where TException : BusinessException
        {
            if (string.IsNullOrEmpty(value))
                return Create<TException>($"{propertyName} cannot be null or empty.");

            return Unit.Successful;
        }

        /// <summary>
        /// Both limits are allowed values.
        /// </summary>
        public static Result<BusinessException, Unit> IfOutOfRange<TException>(int value, int minimum, int maximum, string propertyName)
            where TException : BusinessException
        {
            // For example, value 0 with limits 1 and 10 fails with "... must be between 1 and 10,
            // but was 0."; a value of 1 or 10 passes.
            if (value < minimum || value > maximum)
                return Create<TException>($"{propertyName} must be between {minimum} and {maximum}, but was {value}.");

            return Unit.Successful;
        }

        public static Result<BusinessException, Unit> IfLessThan<TException>(int value, int minimum, string propertyName)
            where TException : BusinessException
        {
            if (value < minimum)
                return Create<TException>($"{propertyName} must be at least {minimum}, but was {value}.");

            return Unit.Successful;
        }

        private static BusinessException Create<TException>(string message)
            where TException : BusinessException
        {
            // The type needs a public constructor that takes one string, as the SDK's exceptions
            // have; without one, Activator throws MissingMethodException at run time.
            return (BusinessException)Activator.CreateInstance(typeof(TException), message);
        }
    }
}
