using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Exceptions
{
    /// <summary>
    /// The settings file service keeps no file for <typeparamref name="TSource"/>.
    /// </summary>
    public class FileNotFoundException<TSource> : BusinessException
    {
        public FileNotFoundException()
            : base(ErrorCodes.FileNotFound, $"There is no settings file for {typeof(TSource).Name}.")
        {
        }
    }
}
