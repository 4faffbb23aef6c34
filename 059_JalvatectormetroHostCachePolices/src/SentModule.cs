/*
 * Accepts an uploaded file over POST and writes the first attached file into a Logs folder under
 * the configured work folder. The request, the file name and the outcome are recorded in Nancy's
 * trace log. The response body is empty on success and holds the exception message on failure.
 */
using System;
using System.IO;
using System.Linq;
using Nancy;
using JalvaTec.tormeTro.Host.Business;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class SentModule : NancyModule
    {
        public SentModule()
        {
            Post("/JalvaTec/tormeTro/Host/Cache/SendFile", (x =>
            {
                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine("SendFile/");
                });
                var ret = "";
                try
                {
                    // With no uploaded file nothing is written and the response is still an empty
                    // string.
                    var file = Request.Files.FirstOrDefault();
                    if (file != null)
                    {
                        this.Context.Trace.TraceLog.WriteLog(s =>
                        {
                            s.AppendLine("FileName: " + file.Name);
                        });
                        var dir = Settings.WorkFolder + @"\Logs";
                        CreateFolder(dir);
                        // Path.GetFileName keeps only the last segment of the client-supplied
                        // name, so the file is written directly inside the Logs folder,
                        // overwriting any file of that name.
                        File.WriteAllBytes(dir + @"\" + Path.GetFileName(file.Name), ReadFully(file.Value));
                    }
                }
                catch (Exception ex)
                {
                    ret = ex.Message;
                }
                this.Context.Trace.TraceLog.WriteLog(s =>
                {
                    s.AppendLine(ret);
                });
                return ret;
            }));
        }

        private static byte[] ReadFully(Stream input)
        {
            // Copies in 16 KB chunks until Read returns 0; a 40 KB stream takes reads of 16, 16
            // and 8 KB, then a fourth that returns 0.
            byte[] buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        private void CreateFolder(string path)
        {
            try
            {
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
            }
        }
    }
}
