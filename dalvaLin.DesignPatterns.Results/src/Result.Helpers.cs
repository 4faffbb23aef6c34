using System;

namespace dalvaLin.DesignPatterns.Results
{
    public static class Result
    {
        /// <summary>
        /// An exception thrown by func is returned as the failure instead of being rethrown.
        /// </summary>
        public static Result<Exception, TSuccess> Run<TSuccess>(Func<TSuccess> func)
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

        /// <summary>
        /// Success carries Unit; exceptions are captured as in the function overload.
        /// </summary>
        public static Result<Exception, Unit> Run(Action action)
        {
            return Run(() =>
            {
                action();
                return Unit.Successful;
            });
        }
    }
}
