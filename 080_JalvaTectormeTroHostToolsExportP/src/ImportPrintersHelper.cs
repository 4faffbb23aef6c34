/*
 * Imports printers from a .txt or .csv file, where each comma-separated line becomes a saved
 * printer device with an HTTP credential and an SNMP entry. The constructor only checks the file,
 * and LoadFile must run before ImportLine or ImportAllData, because it fills the line array and
 * the two lookup lists. Both lists are shared across lines and grow as new records are saved, so a
 * later line naming an existing credential or entry reuses it instead of creating a duplicate.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Tools.ExportPrintersData
{
    public class ImportPrintersHelper
    {
        private int _fileEntries;
        public int FileEntries { get { return _fileEntries; } }

        private string _fileContent;
        private string[] _fileLines;
        private System.IO.FileInfo _fInfo;
        List<JalvaTec.tormeTro.Host.Business.HttpCredential> _httpCredentials;
        List<JalvaTec.tormeTro.Host.Business.SnmpEntry> _snmpEntries;

        /// <summary>
        /// Instancia o objeto e valida o arquivo texto ou csv
        /// </summary>
        /// <param name="filePath">Caminho do arquivo</param>
        public ImportPrintersHelper(string filePath)
        {
            if (System.IO.File.Exists(filePath))
            {
                _fInfo = new System.IO.FileInfo(filePath);
                // The extension is lowercased before comparing, so a name like "data.CSV" is
                // accepted.
                if (_fInfo.Extension.ToLower() != ".txt" && _fInfo.Extension.ToLower() != ".csv" )
                    throw new Exception("Extesão do arquivo inválida!");
                
            }
            else
                throw new Exception("Arquivo não encontrado!");
        }

        /// <summary>
        /// Ler o arquivo aberto
        /// </summary>
        public void LoadFile()
        {
            // Removing "\n" and then splitting on "\r" gives one entry per line for CRLF or CR
            // endings. For example, "a\r\nb\r\n" becomes ["a","b",""], and FileEntries is 3. The
            // empty last entry splits into one field, so ParseLine ignores it.
            _fileContent = System.IO.File.ReadAllText(_fInfo.FullName).Replace("\n", "");
            _fileLines = _fileContent.Split('\r');
            _fileEntries = _fileLines.Length;
            // Only the split lines are kept; the whole text is dropped once it has been split.
            _fileContent = string.Empty;
            // Both lists are read once per LoadFile and then updated in memory as lines create new
            // records.
            _httpCredentials = JalvaTec.tormeTro.Host.Business.HttpCredential.GetAllHttpCredential();
            _snmpEntries = JalvaTec.tormeTro.Host.Business.SnmpEntry.GetAllEntries();
        }

        /// <summary>
        /// Importa uma linha do arquivo
        /// </summary>
        /// <param name="lineIndex"></param>
        public void ImportLine(int lineIndex)
        {
            try
            {
                ParseLine(_fileLines[lineIndex]);
            }
            catch (Exception ex)
            {
                // Adds the 1-based line number to the message, so index 0 is reported as
                // "ErrorLine: 1".
                throw new Exception(ex.Message + "\r\n" + "ErrorLine: " + (lineIndex + 1));
            }

        }
        
        /// <summary>
        /// Importa todas as linhas do arquivo
        /// </summary>
        public void ImportAllData()
        {
            // Stops at the first line that throws, and lines before it stay saved.
            for (int i = 0; i < _fileEntries; i++)
            {
                ImportLine(i);
            }
        }

        private void ParseLine(string line)
        {
            string[] fields = line.Split(',');

            if (fields != null)
            {
                // Lines with any other field count are skipped without an error. The 8-field form
                // carries read and write communities in fields 6 and 7, and the 16-field form adds
                // the SNMPv3 settings in fields 8 to 15.
                if (fields.Length == 8 || fields.Length == 16)
                {
                    JalvaTec.tormeTro.Host.Business.PrinterDevice d = new JalvaTec.tormeTro.Host.Business.PrinterDevice();
                    d.AddressName = fields[0];


                    //HttpCredintial
                    //Se o acesso http estiver habilitado para esta impressora...
                    if (!string.IsNullOrEmpty(fields[1]))
                    {
                        // Names are matched without regard to case. When a match is found, the
                        // user name and password fields on this line are not used.
                        JalvaTec.tormeTro.Host.Business.HttpCredential credential = _httpCredentials.Find(
                            delegate (JalvaTec.tormeTro.Host.Business.HttpCredential c) {
                                
                                return c.Name.ToLower().Equals(fields[1].ToLower());
                            });
                        if (credential == null)
                        {
                            credential = new JalvaTec.tormeTro.Host.Business.HttpCredential();                            
                            credential.Name = fields[1];
                            credential.UserName = fields[2];
                            credential.Password = JalvaTec.Core.Security.Cryptography.Decrypt("ENCRYPTION_KEY_PLACEHOLDER", fields[3]);
                            credential.Save();
                            // Caching the new credential lets later lines with the same name reuse
                            // it without saving it again.
                            _httpCredentials.Add(credential);
                        }
                        d.HttpCredential = credential;
                    }

                    //SnmpEntry
                    JalvaTec.tormeTro.Host.Business.SnmpEntry s = _snmpEntries.Find(
                            delegate (JalvaTec.tormeTro.Host.Business.SnmpEntry sn)
                            {
                                return sn.Name.ToLower().Equals(fields[4].ToLower());
                            });
                    if (s == null)
                    {
                        s = new JalvaTec.tormeTro.Host.Business.SnmpEntry();
                        s.Name = fields[4];

                        // Enum.Parse accepts a member name or a numeric string and throws on
                        // anything unknown, so the import stops with this line number.
                        JalvaTec.tormeTro.Host.Business.SnmpVersion sversion = (JalvaTec.tormeTro.Host.Business.SnmpVersion)Enum.Parse(typeof(JalvaTec.tormeTro.Host.Business.SnmpVersion), fields[5]);
                        s.Version = sversion;

                        if (s.Version == JalvaTec.tormeTro.Host.Business.SnmpVersion.Version3)
                        {
                            s.UserReadV3 = fields[6];
                            s.UserWriteV3 = fields[7];
                            s.PassUserReadV3 = JalvaTec.Core.Security.Cryptography.Decrypt("ENCRYPTION_KEY_PLACEHOLDER", fields[8]);
                            s.PassUserWriteV3 = JalvaTec.Core.Security.Cryptography.Decrypt("ENCRYPTION_KEY_PLACEHOLDER", fields[9]);

                            s.AuthenticationHashV3 = (JalvaTec.tormeTro.Host.Business.AuthenticationDigests)Enum.Parse(typeof(JalvaTec.tormeTro.Host.Business.AuthenticationDigests), fields[10]);
                            s.AuthenticationLevelV3 = (JalvaTec.tormeTro.Host.Business.PrivacyProtocols)Enum.Parse(typeof(JalvaTec.tormeTro.Host.Business.PrivacyProtocols), fields[11]);
                            // Only the exact text "1" turns the flag on; "true" or " 1" leave it
                            // off.
                            s.UseAuthentication = fields[12] == "1";
                            s.UsePrivacy = fields[13] == "1";

                            // Convert.ToInt32 throws a FormatException on non-numeric text.
                            s.Retries = Convert.ToInt32(fields[14]);
                            s.Timeout = Convert.ToInt32(fields[15]);
                        }
                        else
                        {
                            s.CommunityRead = fields[6];
                            s.CommunityWrite = fields[7];
                        }

                        s.Save();
                        _snmpEntries.Add(s);
                    }
                    d.SnmpEntry = s;

                    // The device is saved last, after its credential and SNMP entry have been
                    // saved or found.
                    d.Save();

                }
            }
        }

        /// <summary>
        /// After this call, LoadFile and ImportLine have no file info or lines to work from.
        /// </summary>
        public void Dispose()
        {
            _fileContent = string.Empty;
            _fileLines = null;
            _fInfo = null;
            _httpCredentials = null;
            _snmpEntries = null;
        }

    }
}
