// Stand-in for Nancy 2.x: MimeTypes, the content type of a file by its extension.
using System;
using System.Collections.Generic;
using System.IO;

namespace Nancy
{
    public static class MimeTypes
    {
        /// <summary>
        /// Only these few dozen common extensions are known. Any other extension that Nancy's much
        /// longer table maps gets application/octet-stream from this stub.
        /// </summary>
        private static readonly IDictionary<string, string> Types = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "bmp", "image/bmp" },
            { "css", "text/css" },
            { "csv", "text/csv" },
            { "doc", "application/msword" },
            { "docx", "application/vnd.openxmlformats-officedocument.wordprocessingml.document" },
            { "gif", "image/gif" },
            { "gz", "application/x-gzip" },
            { "htm", "text/html" },
            { "html", "text/html" },
            { "ico", "image/x-icon" },
            { "jpe", "image/jpeg" },
            { "jpeg", "image/jpeg" },
            { "jpg", "image/jpeg" },
            { "js", "application/javascript" },
            { "json", "application/json" },
            { "log", "text/plain" },
            { "mp3", "audio/mpeg" },
            { "mp4", "video/mp4" },
            { "pdf", "application/pdf" },
            { "png", "image/png" },
            { "ppt", "application/vnd.ms-powerpoint" },
            { "pptx", "application/vnd.openxmlformats-officedocument.presentationml.presentation" },
            { "rtf", "application/rtf" },
            { "svg", "image/svg+xml" },
            { "tar", "application/x-tar" },
            { "tif", "image/tiff" },
            { "tiff", "image/tiff" },
            { "txt", "text/plain" },
            { "wav", "audio/wav" },
            { "xls", "application/vnd.ms-excel" },
            { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
            { "xml", "application/xml" },
            { "zip", "application/zip" }
        };

        /// <summary>
        /// The content type for the file name's extension; application/octet-stream when unknown.
        /// </summary>
        public static string GetMimeType(string fileName)
        {
            var extension = Path.GetExtension(fileName ?? string.Empty).TrimStart('.');
            string type;
            return Types.TryGetValue(extension, out type) ? type : "application/octet-stream";
        }

        public static void AddType(string extension, string type)
        {
            Types[extension.TrimStart('.')] = type;
        }
    }
}
