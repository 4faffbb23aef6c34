using System;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// Builds and reads the names of the user import files (.nui), laid out like the other
    /// exchange files: version, compression and encryption digits, content flags, date and time,
    /// IP and a check number.
    /// Ex: 01-12-101-20240131154502123-010000000001-417.nui
    /// Versão:            01
    /// Atributos:         12 (compression 1, encryption 2)
    /// Conteúdo:          101 (accounts, groups, users)
    /// Data e Hora:       20240131154502123
    /// IP:                010000000001
    /// Hash:              417
    /// </summary>
    public class FileASDInfo
    {
        private static readonly Random Random = new Random();

        private string _fileName;
        private string _version;
        private CompressionMethod _compressionMethod;
        private CryptographyMethod _cryptographyMethod;
        private bool _hasAccounts;
        private bool _hasGroups;
        private bool _hasUsers;
        private DateTime _dateTimeFile;
        private string _ipAddress;
        private string _hash;

        public FileASDInfo()
        {
        }

        /// <summary>
        /// Reads a name made by <see cref="Generate"/>; a name with fewer fields throws.
        /// </summary>
        public FileASDInfo(string fileName)
        {
            string[] fields = fileName.Split('-');
            _fileName = fileName;
            _version = fields[0];
            _compressionMethod = (CompressionMethod)Convert.ToInt32(fields[1].Substring(0, 1));
            _cryptographyMethod = (CryptographyMethod)Convert.ToInt32(fields[1].Substring(1, 1));
            _hasAccounts = fields[2][0] == '1';
            _hasGroups = fields[2][1] == '1';
            _hasUsers = fields[2][2] == '1';
            _dateTimeFile = DateTime.ParseExact(fields[3], "yyyyMMddHHmmssfff", System.Globalization.CultureInfo.InvariantCulture);
            _ipAddress = Convert.ToInt32(fields[4].Substring(0, 3)) + "." + Convert.ToInt32(fields[4].Substring(3, 3)) + "." +
                         Convert.ToInt32(fields[4].Substring(6, 3)) + "." + Convert.ToInt32(fields[4].Substring(9, 3));
            _hash = fields[5].Substring(0, 3);
        }

        public string Name { get { return _fileName; } }

        public int Version { get { return Convert.ToInt32(_version); } }

        public CompressionMethod CompMethod { get { return _compressionMethod; } }

        public CryptographyMethod CryptoMethod { get { return _cryptographyMethod; } }

        public bool HasAccounts { get { return _hasAccounts; } }

        public bool HasGroups { get { return _hasGroups; } }

        public bool HasUsers { get { return _hasUsers; } }

        public DateTime DateTimeFile { get { return _dateTimeFile; } }

        public string IPAddress { get { return _ipAddress; } }

        public string Hash { get { return _hash; } }

        /// <summary>
        /// Makes the name of a new file; the IP needs four dotted parts.
        /// </summary>
        public string Generate(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod,
                               bool hasAccounts, bool hasGroups, bool hasUsers)
        {
            _version = "01";
            _ipAddress = ipAddress;
            _dateTimeFile = dateTimeFile;
            _compressionMethod = compressionMethod;
            _cryptographyMethod = cryptographyMethod;
            _hasAccounts = hasAccounts;
            _hasGroups = hasGroups;
            _hasUsers = hasUsers;
            lock (Random)
            {
                _hash = Random.Next(0, 1000).ToString("000");
            }

            string nameIP = string.Empty;
            string[] parts = ipAddress.Split('.');
            for (int i = 0; i < 4; i++)
            {
                nameIP += parts[i].PadLeft(3, '0');
            }

            _fileName = _version + "-" +
                        (int)_compressionMethod + (int)_cryptographyMethod + "-" +
                        (hasAccounts ? "1" : "0") + (hasGroups ? "1" : "0") + (hasUsers ? "1" : "0") + "-" +
                        _dateTimeFile.ToString("yyyyMMddHHmmssfff") + "-" +
                        nameIP + "-" +
                        _hash + ".nui";

            return _fileName;
        }
    }
}
