using Newtonsoft.Json;

namespace tormeTro.Host.Domain.ResultModule
{
    /// <summary>
    /// Holds either a failure or a success. A value converts implicitly into the side of its type,
    /// so a method returns the exception or the value itself; IsFailure tells which side is set.
    /// The three stored members are written to JSON and read back, so a Result crosses HTTP as it
    /// is. The default value is a failure with no failure value.
    /// </summary>
    public struct Result<TFailure, TSuccess>
    {
        [JsonProperty]
        public TFailure Failure { get; private set; }

        [JsonProperty]
        public TSuccess Success { get; private set; }

        [JsonProperty]
        public bool IsSuccess { get; private set; }

        [JsonIgnore]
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
