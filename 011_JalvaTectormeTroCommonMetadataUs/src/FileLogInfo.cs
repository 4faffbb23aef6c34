/*
 * Builds and parses synchronization file names that carry their own metadata: a version,
 * compression and cryptography digits, content type, IP address, timestamp and a random suffix,
 * joined by '-' and ending in .nsu. The constructor taking a name splits it on '-' and fills each
 * field in segment order. The other constructor calls Generate, which sets every field and
 * assembles a new name. GenerateNameIP with GetIPAddress, and the timestamp format with
 * GetDateTime, are matching pairs, so an IP and a timestamp written by Generate parse back to the
 * same values. RandomGen supplies the suffix from one shared, locked Random.
 */
using JalvaTec.tormeTro.Common.Metadata.General;
using System;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public class FileLogInfo
    {
        #region Attributes

        private string _fileName;
        private string _version;
        private SynchronizationType _contentDataType;
        private CompressionMethod _compressionMethod;
        private CryptographyMethod _cryptographyMethod;
        private DateTime _dateTimeFile;
        private string _ipAddress;
        private string _hash;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Parses a name laid out as Generate writes it, with i advancing through the '-' segments
        /// in that order; a name with fewer than six segments, or a segment that fails to convert,
        /// throws.
        /// </summary>
        public FileLogInfo(string fileName)
        {
            int i = 0;
                  
            this._fileName = fileName;
            
            this._version = this._fileName.Split('-').GetValue(i++).ToString();

            this.LoadCryptAttributes(this._fileName.Split('-').GetValue(i++).ToString());

            this.LoadContentDataTyep(this._fileName.Split('-').GetValue(i++).ToString());

            this._ipAddress = GetIPAddress(this._fileName.Split('-').GetValue(i++).ToString());

            this._dateTimeFile = GetDateTime(this._fileName.Split('-').GetValue(i++).ToString());

            // The last segment still carries the .nsu extension, so only its first three
            // characters, the random suffix, are kept.
            this._hash = this._fileName.Split('-').GetValue(i++).ToString().Substring(0, 3);
            
        }

        private void LoadContentDataTyep(string type)
        {
            // Enum.Parse accepts the zero-padded numeric text that Generate writes as well as a
            // member name, so "004" yields Users.
            this._contentDataType = (SynchronizationType)Enum.Parse(typeof(SynchronizationType), type);
        }

        /// <summary>
        /// Generate stores every field, including the version and a fresh random suffix, besides
        /// returning the name.
        /// </summary>
        public FileLogInfo(SynchronizationType type, string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            this._compressionMethod = compressionMethod;
            this._cryptographyMethod = cryptographyMethod;

            this._fileName = Generate(type, ipAddress, dateTimeFile, compressionMethod, cryptographyMethod);

        }

        #endregion

        #region Properties


        public string Name { get { return _fileName; } }

        /// <summary>
        /// Converts the stored text, so the "01" written by Generate gives 1.
        /// </summary>
        public int Version { get { return Convert.ToInt32(this._version); } }

        public SynchronizationType SyncType { get { return this._contentDataType; } }

        public CompressionMethod CompMethod { get { return this._compressionMethod; } }

        public CryptographyMethod CryptoMethod { get { return _cryptographyMethod; } }

        public DateTime DateTimeFile { get { return this._dateTimeFile; } }

        public string IPAddress { get { return this._ipAddress; } }

        public string Hash { get { return _hash; } }

        #endregion

        #region Methods

        public string Generate(SynchronizationType type, string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            this._version = "01";

            this._contentDataType = type;
            // For this int-based enum GetHashCode returns the numeric value; padding to three
            // digits gives a fixed width, so Accounts becomes 001 and UsersIncludeGroups becomes
            // 256.
            string strContentType = this._contentDataType.GetHashCode().ToString().PadLeft(3, '0');


            this._ipAddress = ipAddress;
            string strIP = GenerateNameIP(ipAddress);

            this._dateTimeFile = dateTimeFile;

            // RandomGen.Next yields 0 to 998, so padding gives a three-character suffix from 000
            // to 998.
            this._hash = RandomGen.Next().ToString().PadLeft(3, '0');

            this._compressionMethod = compressionMethod;
            this._cryptographyMethod = cryptographyMethod;

            // The timestamp keeps milliseconds, which GetDateTime reads back from position 14
            // onward.
            this._fileName = _version + "-" +
                            this._compressionMethod.GetHashCode().ToString() + this._cryptographyMethod.GetHashCode().ToString() + "-" +
                            strContentType + "-" +
                            strIP + "-" +
                            this._dateTimeFile.ToString("yyyyMMddHHmmssfff") + "-" +
                            this._hash + ".nsu";

            return this._fileName;
        }

        private string GenerateNameIP(string ip)
        {

            string nameIP = string.Empty;
            
            string[] strLstIP = new string[4];
            strLstIP = ip.Split('.');

            for (int i = 0; i < 4; i++)
            {
                switch(strLstIP[i].Length)
                {
                    case 1: nameIP = nameIP + "00" + strLstIP[i];  break; //1
                    case 2: nameIP = nameIP + "0"  + strLstIP[i];  break; //10
                    default: nameIP += strLstIP[i]; break; 

                }
            }

            return nameIP;

        }

        private string GenerateHash()
        {
            Random rand = new Random();
            string strSequencial = rand.Next(0, 9).ToString();
            strSequencial += rand.Next(0, 9).ToString();
            strSequencial += rand.Next(0, 9).ToString();

            return strSequencial;
        }

        /// <summary>
        /// Reads fixed positions of yyyyMMddHHmmssfff text; everything after the seconds is taken
        /// as milliseconds.
        /// </summary>
        private DateTime GetDateTime(string dateTimeFromFileName)
        {
            int year = Convert.ToInt32(dateTimeFromFileName.Substring(0, 4));
            int month = Convert.ToInt32(dateTimeFromFileName.Substring(4, 2));
            int day = Convert.ToInt32(dateTimeFromFileName.Substring(6, 2));
            int hour = Convert.ToInt32(dateTimeFromFileName.Substring(8, 2));
            int minute = Convert.ToInt32(dateTimeFromFileName.Substring(10, 2));
            int second = Convert.ToInt32(dateTimeFromFileName.Substring(12, 2));
            int milisec = Convert.ToInt32(dateTimeFromFileName.Substring(14));

            return new DateTime(year, month, day, hour, minute, second, milisec);
        }

        private string GetIPAddress(string ipFromFileName)
        {
            string ipPart1 = ipFromFileName.Substring(0, 3);
            string ipPart2 = ipFromFileName.Substring(3, 3);
            string ipPart3 = ipFromFileName.Substring(6, 3);
            string ipPart4 = ipFromFileName.Substring(9, 3);

            return Convert.ToInt32(ipPart1) + "." +
                   Convert.ToInt32(ipPart2) + "." +
                   Convert.ToInt32(ipPart3) + "." +
                   Convert.ToInt32(ipPart4);
        }

        /// <summary>
        /// Reads the first character as the compression code and the second as the cryptography
        /// code. Both fields are reset to their defaults first, so a digit that is not a defined
        /// member leaves the default in place; a non-digit character throws.
        /// </summary>
        private void LoadCryptAttributes(string attributes)
        {
            this._compressionMethod = default(CompressionMethod);
            this._cryptographyMethod = default(CryptographyMethod);

            CompressionMethod compressionMethod = (CompressionMethod)Convert.ToInt32(attributes.Substring(0, 1));
            if (Enum.IsDefined(typeof(CompressionMethod), compressionMethod))
            {
                this._compressionMethod = compressionMethod;
            }

            CryptographyMethod cryptographyMethod = (CryptographyMethod)Convert.ToInt32(attributes.Substring(1, 1));
            if (Enum.IsDefined(typeof(CryptographyMethod), cryptographyMethod))
            {
                this._cryptographyMethod = cryptographyMethod;
            }
        }

        #endregion
    }

    public static class RandomGen
    {
        /// <summary>
        /// One instance is shared by all callers and locked in Next, because Random is not safe for
        /// concurrent use.
        /// </summary>
        private static Random _inst = new Random();

        public static int Next()
        {
            lock (_inst) // synchronize
            {
                return _inst.Next(999);
            }
        }
    }
}
