using System;
using System.IO;
using System.Text;
using JalvaTec.Core.Helpers.i18n;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers
{
    /// <summary>
    /// Reads the whole stream and passes its text to Manager.GetDataFile to unzip (GZip, no
    /// cryptography, as SyncQuotas.SendDebits packs its own attachment); a null stream gives an
    /// empty string.
    /// </summary>
    public class DataAttachmentParser
    {
        public object Parse(Stream stream)
        {
            string result = string.Empty;
            if (stream != null)
            {
                byte[] data = new byte[stream.Length];
                int read = 0, n;
                while (read < data.Length && (n = stream.Read(data, read, data.Length - read)) > 0)
                    read += n;
                // Code page 28591 maps each byte to exactly one character, so every byte value
                // survives the conversion.
                result = Manager.GetDataFile(Encoding.GetEncoding(28591).GetString(data), false, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone);
            }

            return result;
        }
    }
}
