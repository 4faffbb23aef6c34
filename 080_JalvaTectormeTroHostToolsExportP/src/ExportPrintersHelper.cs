/*
 * Writes a list of printer devices to a text file, one comma-separated line per printer, so that
 * an import can read them back. ExportData opens the file and asks GetPrinterLine for each
 * printer's text. GetPrinterLine writes the address, the web-login fields and the SNMP settings,
 * and passes the stored passwords through Cryptography.Encrypt before they are written. The only
 * state the helper keeps is the target path, which is set in the constructor.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Security;

namespace JalvaTec.tormeTro.Host.Tools.ExportPrintersData
{
    public class ExportPrintersHelper
    {
        private string _filePath;
        private string _fileContent;

        public ExportPrintersHelper(string filePath)
        {
            _filePath = filePath;
            _fileContent = string.Empty;
        }

        public void ExportData(List<PrinterDevice> printers)
        {
            StreamWriter writer = null;

            try
            {
                // Passing false for append truncates any existing file, so each export replaces
                // the file's contents; an empty list leaves an empty file.
                writer = new StreamWriter(_filePath, false, Encoding.UTF8);
                // Lines end in CR LF on every system: the import splits the file on the CRs.
                writer.NewLine = "\r\n";

                for (int i = 0; i < printers.Count; i++)
                {
                    // Every line except the last gets a line break, so the file does not end with
                    // an empty trailing line.
                    if (i != (printers.Count - 1))
                    {
                        writer.WriteLine(GetPrinterLine(printers[i]));
                    }
                    else
                    {
                        writer.Write(GetPrinterLine(printers[i]));
                    }
                }

                writer.Flush();
                writer.Close();
            }
            finally
            {
                if (writer != null) writer.Dispose();
            }
        }

        private string GetPrinterLine(PrinterDevice pd)
        {
            StringBuilder line = null;

            try
            {
                line = new StringBuilder();

                line.Append(pd.AddressName).Append(",");

                // A credential whose Id is 0 counts as absent. The three empty fields written
                // instead keep the later columns in the same positions, e.g. "addr,,,,name,…".
                if (pd.HttpCredential != null && pd.HttpCredential.Id != 0)
                {
                    line.Append(pd.HttpCredential.Name).Append(",");
                    line.Append(pd.HttpCredential.UserName).Append(",");
                    line.Append(Cryptography.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", pd.HttpCredential.Password)).Append(",");
                }
                else 
                {
                    line.Append(",,,");
                }

                // SnmpEntry is read without a null check, so every printer must have one.
                line.Append(pd.SnmpEntry.Name).Append(",");
                line.Append((int)pd.SnmpEntry.Version).Append(",");

                // A V3 line has 16 fields: address, three web-login fields, SNMP name, version,
                // then ten V3 fields. Any other version gives 8 fields, ending with the two
                // community strings.
                if (pd.SnmpEntry.Version == SnmpVersion.Version3)
                {
                    line.Append(pd.SnmpEntry.UserReadV3).Append(",");
                    line.Append(pd.SnmpEntry.UserWriteV3).Append(",");
                    line.Append(Cryptography.Encrypt("ENCRYPTION_KEY_PLACEHOLDER",pd.SnmpEntry.PassUserReadV3)).Append(",");
                    line.Append(Cryptography.Encrypt("ENCRYPTION_KEY_PLACEHOLDER", pd.SnmpEntry.PassUserWriteV3)).Append(",");
                    line.Append((int)pd.SnmpEntry.AuthenticationHashV3).Append(",");
                    line.Append((int)pd.SnmpEntry.AuthenticationLevelV3).Append(",");
                    // bool.GetHashCode gives 1 for true and 0 for false, so these flags are
                    // written as 1 or 0.
                    line.Append(pd.SnmpEntry.UseAuthentication.GetHashCode()).Append(",");
                    line.Append(pd.SnmpEntry.UsePrivacy.GetHashCode()).Append(",");
                    line.Append(pd.SnmpEntry.Retries).Append(",");
                    line.Append(pd.SnmpEntry.Timeout);
                }
                else 
                {
                    line.Append(pd.SnmpEntry.CommunityRead).Append(",");
                    line.Append(pd.SnmpEntry.CommunityWrite);
                }

                return line.ToString();
            }
            finally
            {
                // ToString has already produced the returned string, so clearing the builder here
                // does not change the result.
                if (line != null) line.Clear();
                line = null;
            }
        }
    }
}
