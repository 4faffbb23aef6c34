/*
 * Extension methods that run code and capture either its result or a thrown exception in a Result.
 */
using System;

namespace tormeTro.Host.Domain.ResultModule
{
    public static class Result
    {
        /// <summary>
        /// Any exception is caught and returned as the failure side instead of propagating.
        /// </summary>
        public static Result<Exception, TSuccess> Run<TSuccess>(this Func<TSuccess> func)
        {
            try
            {
                return func();
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        public static Result<Exception, Unit> Run(this Action action)
        {
            return Helpers.ToFunc(action).Run();
        }

        public static Result<Exception, TSuccess> Run<TSuccess>(this Exception ex)
        {
            return ex;
        }
    }
}
