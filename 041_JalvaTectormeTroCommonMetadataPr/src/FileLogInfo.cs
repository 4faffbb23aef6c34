/*
 * Builds and parses log file names of the form version-[attributes-]timestamp-ip-hash.npl, where
 * version 09 adds a two-digit compression and cryptography segment and 08 has none. The generating
 * constructors and GenerateV8/GenerateV9 set every field and build the name, while the string
 * constructor splits an existing name on '-' and rebuilds the same fields. GetDateTime,
 * GetIPAddress and GetAttributes invert the formatting done by GenerateV8/GenerateV9 and
 * GenerateNameIP. A static Random guarded by a lock supplies the three-digit suffix for every
 * instance.
 */
using System;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    public class FileLogInfo
    {
        #region Fields
        /// <summary>
        /// Shared by all instances so names generated in quick succession draw from one sequence;
        /// only used inside the lock on _randomLock.
        /// </summary>
        private static readonly Random _random = new Random();
        private static readonly object _randomLock = new object();

        private string _fileName;
        private string _version;
        private CompressionMethod _compressionMethod;
        private CryptographyMethod _cryptographyMethod;
        private DateTime _dateTimeFile;
        private string _ipAddress;
        private string _hash;
        #endregion

        #region Constructors
        public FileLogInfo(string fileName)
        {
            // Segment cursor: each read advances it, so whether the attribute segment was consumed
            // shifts where the timestamp, IP and hash are read.
            int index = 0;
            _fileName = fileName;
            _version = _fileName.Split('-').GetValue(index++).ToString();

            // Only version 09 names carry the attribute segment; any other version is treated as
            // having no compression or cryptography.
            if (_version.Equals("09"))
            {
                GetAttributes(_fileName.Split('-').GetValue(index++).ToString());
            }
            else
            {
                _compressionMethod = CompressionMethod.cmpNone;
                _cryptographyMethod = CryptographyMethod.crtNone;
            }
            
            // The timestamp segment has 17 digits; GetDateTime reads fixed offsets, so a shorter
            // segment makes Substring throw.
            _dateTimeFile = GetDateTime(_fileName.Split('-').GetValue(index++).ToString());
            _ipAddress = GetIPAddress(_fileName.Split('-').GetValue(index++).ToString());
            // The last segment is the hash plus ".npl", e.g. "456.npl"; taking three characters
            // drops the extension.
            _hash = _fileName.Split('-').GetValue(index++).ToString().Substring(0, 3);
        }

        public FileLogInfo(string ipAddress, DateTime dateTimeFile)
        {
            // GenerateV8 fills IP, timestamp, version and hash; compression and cryptography keep
            // their default enum values.
            _fileName = GenerateV8(ipAddress, dateTimeFile);
        }

        public FileLogInfo(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            _fileName = GenerateV9(ipAddress, dateTimeFile, compressionMethod, cryptographyMethod);
        }
        #endregion

        #region Properties
        public string Name
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Parses the stored version text, so "08" gives 8 and "09" gives 9.
        /// </summary>
        public int Version
        {
            get { return Convert.ToInt32(_version); }
        }

        public CompressionMethod CompMethod
        {
            get { return _compressionMethod; }
        }

        public CryptographyMethod CryptoMethod
        {
            get { return _cryptographyMethod; }
        }

        public DateTime DateTimeFile
        {
            get { return _dateTimeFile; }
        }

        public string IPAddress
        {
            get { return _ipAddress; }
        }

        public string Hash
        {
            get { return _hash; }
        }
        #endregion

        #region Methods
        public string GenerateV8(string ipAddress, DateTime dateTimeFile)
        {
            _ipAddress = ipAddress;
            _version = "08";
            String tIP = this.GenerateNameIP(this._ipAddress);
            this._dateTimeFile = dateTimeFile;
            this._hash = this.GenerateHash();

            // The timestamp is formatted to milliseconds and the random hash is appended so that
            // two names built in the same millisecond usually differ.
            _fileName = _version + "-" + _dateTimeFile.ToString("yyyyMMddHHmmssfff") + "-" + tIP + "-" + _hash + ".npl";
            return _fileName;
        }

        public string GenerateV9(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            _version = "09";
            _compressionMethod = compressionMethod;
            _cryptographyMethod = cryptographyMethod;
            _dateTimeFile = dateTimeFile;
            _ipAddress = ipAddress;
            _hash = this.GenerateHash();

            // The attribute segment is the two enum hash codes concatenated; GetAttributes reads
            // it back one character each, first compression then cryptography.
            _fileName = _version + "-" + _compressionMethod.GetHashCode().ToString() + _cryptographyMethod.GetHashCode().ToString() + "-" + _dateTimeFile.ToString("yyyyMMddHHmmssfff") + "-" + this.GenerateNameIP(_ipAddress) + "-" + _hash + ".npl";
            return _fileName;
        }

        /// <summary>
        /// Left-pads each octet to three characters: "1" becomes "001", "10" becomes "010", and
        /// three-character parts are kept as is. Fewer than four dot-separated parts throws
        /// IndexOutOfRangeException.
        /// </summary>
        private String GenerateNameIP(String ip)
        {
            String tIP = String.Empty;
            String[] tListRangeIP = new String[4];
            tListRangeIP = ip.Split('.');
            for (int i = 0; i < 4; i++)
            {
                switch (tListRangeIP[i].Length)
                {
                    case 1:
                        tIP += "00" + tListRangeIP[i];
                        break;
                    case 2:
                        tIP += "0" + tListRangeIP[i];
                        break;
                    default:
                        tIP += tListRangeIP[i];
                        break;
                }
            }
            return tIP;
        }

        /// <summary>
        /// Gera um sufixo randomico com três dígitos para o nome do arquivo de log. Esse sufixo é importante para
        /// que quando o spool for processado não acorra em sobrescrita do arquivo, já que no mesmo mili segundo o
        /// arquivo de log possa ter sido gerado mais de uma vez.
        /// </summary>
        /// <returns>Uma string trimada com três dígitos.</returns>
        private String GenerateHash()
        {
            // Random is not thread-safe, so concurrent callers are serialized on the shared
            // instance.
            lock (_randomLock)
            {
                Random tRandom = _random;
                // Each digit comes from Next(0, 9), whose upper bound is exclusive, so each digit
                // lies in 0 through 8.
                String tHash = tRandom.Next(0, 9).ToString();
                tHash += tRandom.Next(0, 9).ToString();
                tHash += tRandom.Next(0, 9).ToString();
                return tHash;
            }
        }

        /// <summary>
        /// Retorna o datetime gerado no nome do arquivo.
        /// </summary>
        /// <param name="dateTimeFromFileName">String formada pelo datetime.</param>
        /// <returns></returns>
        private DateTime GetDateTime(String dateTimeFromFileName)
        {
            Int32 year = Convert.ToInt32(dateTimeFromFileName.Substring(0, 4));
            Int32 month = Convert.ToInt32(dateTimeFromFileName.Substring(4, 2));
            Int32 day = Convert.ToInt32(dateTimeFromFileName.Substring(6, 2));
            Int32 hour = Convert.ToInt32(dateTimeFromFileName.Substring(8, 2));
            Int32 minute = Convert.ToInt32(dateTimeFromFileName.Substring(10, 2));
            Int32 second = Convert.ToInt32(dateTimeFromFileName.Substring(12, 2));
            // Takes everything after the seconds, so a 17-digit timestamp "…123" yields 123
            // milliseconds.
            Int32 millisecond = Convert.ToInt32(dateTimeFromFileName.Substring(14));

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        /// <summary>
        /// Obtem o IP gerado no nome do arquivo
        /// </summary>
        /// <param name="ipFromFileName">String formada pelo IP.</param>
        /// <returns>Endereço IP.</returns>
        private String GetIPAddress(String ipFromFileName)
        {
            String firstBlock = ipFromFileName.Substring(0, 3);
            String secondBlock = ipFromFileName.Substring(3, 3);
            String thirdBlock = ipFromFileName.Substring(6, 3);
            String fourBlock = ipFromFileName.Substring(9, 3);
            return Convert.ToInt32(firstBlock).ToString() + "." + Convert.ToInt32(secondBlock).ToString() + "." + Convert.ToInt32(thirdBlock).ToString() + "." + Convert.ToInt32(fourBlock).ToString();
        }

        /// <summary>
        ///  Recebe os attributos do arquivo de log.
        /// </summary>
        /// <param name="attributes">String formada pelos atributos do arquivo de log</param>
        private void GetAttributes(String attributes)
        {
            // Resetting first means an undefined digit leaves the default value rather than a
            // value from an earlier parse.
            _compressionMethod = default(CompressionMethod);
            _cryptographyMethod = default(CryptographyMethod);

            //Compression
            CompressionMethod compressionMethod = (CompressionMethod)Convert.ToInt32(attributes.Substring(0, 1));
            // A digit that does not map to a defined member is ignored; a non-digit character
            // makes Convert.ToInt32 throw a FormatException before this check.
            if (Enum.IsDefined(typeof(CompressionMethod), compressionMethod))
            {
                _compressionMethod = compressionMethod;
            }

            //Crypto
            CryptographyMethod cryptographyMethod = (CryptographyMethod)Convert.ToInt32(attributes.Substring(1, 1));
            if (Enum.IsDefined(typeof(CryptographyMethod), cryptographyMethod))
            {
                _cryptographyMethod = cryptographyMethod;
            }
        }
        #endregion
    }
}
