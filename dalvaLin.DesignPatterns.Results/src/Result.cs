namespace dalvaLin.DesignPatterns.Results
{
    /// <summary>
    /// Holds either a failure or a success. A value converts implicitly into the side of its type,
    /// so a method can simply return the failure or the success; IsFailure tells which side is set.
    /// The default value is a failure with no failure value.
    /// </summary>
    public struct Result<TFailure, TSuccess>
    {
        public TFailure Failure { get; private set; }

        public TSuccess Success { get; private set; }

        public bool IsSuccess { get; private set; }

        public bool IsFailure => !IsSuccess;

        public static implicit operator Result<TFailure, TSuccess>(TFailure failure)
        {
            return new Result<TFailure, TSuccess> { Failure = failure, IsSuccess = false };
        }

        public static implicit operator Result<TFailure, TSuccess>(TSuccess success)
        {
            return new Result<TFailure, TSuccess> { Success = success, IsSuccess = true };
        }
    }
}
