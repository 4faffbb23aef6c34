using System;
using System.IO;
using System.Text.RegularExpressions;
using dalvaLin.Agent.SDK.Common.Exceptions;
using dalvaLin.DesignPatterns.Results;
using torrelio.SharedKernel.Exceptions;

namespace dalvaLin.Agent.SDK.Common.Helpers
{
    /// <summary>
    /// Checks of option values that return a failure instead of throwing.
    /// </summary>
    internal static class ValidationExtensions
    {
        /// <summary>
        /// Longest file path (MAX_PATH less its terminating null) and longest folder path (room left
        /// for an 8.3 file name) of the Windows API.
        /// </summary>
        private const int MaxFilePath = 259;
        private const int MaxDirectoryPath = 247;

        public static Result<BusinessException, Unit> ValidateByRegex(this string value, string pattern)
        {
            if (value == null || !Regex.IsMatch(value, pattern))
                return new RegexNotMatchException($"The value '{value}' does not match the expected format {pattern}.");

            return Unit.Successful;
        }

        /// <summary>
        /// Creates the folder when it is missing, then writes and deletes a probe file in it, so a
        /// folder this process cannot write fails here.
        /// </summary>
        public static Result<BusinessException, Unit> CheckAccessControl(this string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                var probe = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, string.Empty);
                File.Delete(probe);
                return Unit.Successful;
            }
            catch (System.UnauthorizedAccessException e)
            {
                return new Exceptions.UnauthorizedAccessException($"The work folder '{folder}' cannot be written: {e.Message}");
            }
            catch (IOException e)
            {
                return new Exceptions.UnauthorizedAccessException($"The work folder '{folder}' cannot be written: {e.Message}");
            }
        }

        /// <summary>
        /// Measures the full path against the file limit, or the folder limit when isFile is false.
        /// </summary>
        public static Result<BusinessException, Unit> CheckPathLength(this string path, bool isFile)
        {
            var length = Path.GetFullPath(path).Length;
            var limit = isFile ? MaxFilePath : MaxDirectoryPath;
            if (length > limit)
                return new Exceptions.PathTooLongException($"The path '{path}' has {length} characters; at most {limit} are allowed.");

            return Unit.Successful;
        }

        public static Result<BusinessException, Uri> TryToUri(this string value)
        {
            if (!Uri.TryCreate(value, UriKind.Absolute, out var uri))
                return new UriInvalidFormatException($"The address '{value}' is not a valid absolute URI.");

            return uri;
        }

        /// <summary>
        /// Null-safe comparison; two nulls are equal.
        /// </summary>
        public static bool IsEqual(this Uri uri, Uri other)
        {
            if (uri == null || other == null)
                return uri == null && other == null;

            return Uri.Compare(uri, other, UriComponents.AbsoluteUri, UriFormat.SafeUnescaped,
                StringComparison.OrdinalIgnoreCase) == 0;
        }
    }
}
