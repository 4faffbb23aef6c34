namespace torrelio.SharedKernel.Exceptions
{
    /// <summary>
    /// Codes shared by every service; a service adds its own codes beside these.
    /// </summary>
    public enum ErrorCodes
    {
        Unhandled = 0
    }
}
