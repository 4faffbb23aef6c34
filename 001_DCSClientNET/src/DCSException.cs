namespace DCSClientNET
{
    /// <summary>
    /// Basic exception class for super class of all other client exceptions
    /// </summary>
    public class DCSException : System.Exception
    {
        /// <summary>
        /// The three constructors mirror System.Exception; each subclass repeats the same set and
        /// passes through to it.
        /// </summary>
        public DCSException ()
            : base () { }

        public DCSException (string message)
            : base(message) { }

        public DCSException (string message, System.Exception innerException)
            : base(message, innerException)
        { }

        /// <summary>
        /// Static factory method.
        /// </summary>
        /// <param name="ret">Return code from DCSClient shared library.</param>
        /// <returns>Never returns; an instance of DCSException or one of its subclasses, depending on <paramref name="ret"/>, is thrown.</returns>
        public static DCSException fromRet(DCSClientRET ret) { return fromRet(ret, string.Empty); }

        /// <summary>
        /// Static factory method.
        /// </summary>
        /// <param name="ret">Return code from DCSClient shared library.</param>
        /// <param name="errorMessage">Error message</param>
        /// <returns>Never returns; an instance of DCSException or one of its subclasses, depending on <paramref name="ret"/>, is thrown.</returns>
        public static DCSException fromRet(DCSClientRET ret, string errorMessage)
        {
            // Every branch throws, so the return type is never produced; it only lets a caller
            // write throw fromRet(...) so the compiler sees the path end.
            switch (ret)
            {
                // Mapped codes raise a subclass carrying only errorMessage, not the code; from the
                // one-argument overload that message is empty, and the exception type alone
                // identifies the code.
                case DCSClientRET.CHANNEL_INITIALIZATION_ERROR:
                    throw new DCSChannelInitializationException(errorMessage);
                case DCSClientRET.CHANNEL_NOT_FOUND:
                    throw new DCSChannelNotFoundException(errorMessage);
                case DCSClientRET.FILE_EXIST:
                    throw new DCSFileExistsException(errorMessage);
                case DCSClientRET.FILE_NOT_FOUND:
                    throw new DCSFileNotFoundException(errorMessage);
                case DCSClientRET.FILEBOX_NOT_FOUND:
                    throw new DCSFileboxNotFoundException(errorMessage);
                case DCSClientRET.SERVER_NOT_FOUND:
                    throw new DCSServerNotFoundException(errorMessage);
                // Any code without its own subclass lands here, including values outside the enum,
                // for which ToString yields the number rather than a name.
                default:
                    // A null errorMessage concatenates as empty, so this never fails. Example:
                    // code X with message "boom" gives "X: boom", and the one-argument overload
                    // gives "X: ".
                    throw new DCSException(ret.ToString() + ": " + errorMessage);
            }
        }
    }

    /// <summary>
    /// Exception thrown if a channel cannot be found.
    /// </summary>
    public class DCSChannelNotFoundException : DCSException
    {
        /// <summary>
        /// Each subclass derives from DCSException, so a single catch of DCSException also covers
        /// this and every other typed failure.
        /// </summary>
        public DCSChannelNotFoundException()
            : base() { }

        public DCSChannelNotFoundException(string message)
            : base(message) { }

        public DCSChannelNotFoundException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Exception thrown if a filebox doesn't exist on the server.
    /// </summary>
    public class DCSFileboxNotFoundException : DCSException
    {
        public DCSFileboxNotFoundException()
            : base() { }

        public DCSFileboxNotFoundException(string message)
            : base(message) { }

        public DCSFileboxNotFoundException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Exception thrown if a file doesn't exist on the server.
    /// </summary>
    public class DCSFileNotFoundException : DCSException
    {
        public DCSFileNotFoundException()
            : base() { }

        public DCSFileNotFoundException(string message)
            : base(message) { }

        public DCSFileNotFoundException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Exception thrown if DCS server is unreachable when attempting a connection.
    /// </summary>
    public class DCSServerNotFoundException : DCSException
    {
        public DCSServerNotFoundException()
            : base() { }

        public DCSServerNotFoundException(string message)
            : base(message) { }

        public DCSServerNotFoundException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Exception thrown if a channel cannot be initialized.
    /// </summary>
    public class DCSChannelInitializationException : DCSException
    {
        public DCSChannelInitializationException()
            : base() { }

        public DCSChannelInitializationException(string message)
            : base(message) { }

        public DCSChannelInitializationException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }

    /// <summary>
    /// Exception thrown if a file already exists on a filebox.
    /// </summary>
    public class DCSFileExistsException : DCSException
    {
        public DCSFileExistsException()
            : base() { }

        public DCSFileExistsException(string message)
            : base(message) { }

        public DCSFileExistsException(string message, System.Exception innerException)
            : base(message, innerException)
        { }
    }
}
