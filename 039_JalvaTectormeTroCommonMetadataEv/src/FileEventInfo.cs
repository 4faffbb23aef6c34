using System;
using System.IO;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    /// <summary>
    /// Builds or parses an event log file name of the form
    /// "02-CK-yyyyMMddHHmmssfff-IIIIIIIIIIII-NNN.npa", where C and K are the compression and
    /// encryption digits. Temporary files carry the same name with the ".nph" extension.
    /// </summary>
    public class FileEventInfo
    {
        #region Fields
        /// <summary>
        /// One shared generator guarded by a lock, so names made close together do not repeat the
        /// same suffix.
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
        /// <summary>
        /// Parses a name made by Generate. A full path is accepted; only its file name is read.
        /// A name with fewer than five dash-separated fields throws.
        /// </summary>
        public FileEventInfo(string fileName)
        {
            int index = 0;
            _fileName = fileName;
            string[] fields = Path.GetFileName(fileName).Split('-');

            _version = fields.GetValue(index++).ToString();
            GetAttributes(fields.GetValue(index++).ToString());
            _dateTimeFile = GetDateTime(fields.GetValue(index++).ToString());
            _ipAddress = GetIPAddress(fields.GetValue(index++).ToString());
            // The last field still ends in the extension; only its first three characters are
            // the suffix.
            _hash = fields.GetValue(index++).ToString().Substring(0, 3);
        }

        /// <summary>
        /// Names a new event log for this machine's address, stamped with the current time.
        /// </summary>
        public FileEventInfo(string ipAddress, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            _fileName = Generate(ipAddress, DateTime.Now, compressionMethod, cryptographyMethod);
        }
        #endregion

        #region Properties
        public string Name
        {
            get { return _fileName; }
        }

        public int Version
        {
            // Parses the stored two-digit text, so "02" gives 2.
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
        /// <summary>
        /// Each enum is written as one digit from its underlying value, so only values 0 to 9 can
        /// be read back.
        /// </summary>
        public string Generate(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {
            _version = "02";
            _compressionMethod = compressionMethod;
            _cryptographyMethod = cryptographyMethod;
            _dateTimeFile = dateTimeFile;
            _ipAddress = ipAddress;
            _hash = GenerateHash();

            _fileName = _version + "-" + _compressionMethod.GetHashCode().ToString() + _cryptographyMethod.GetHashCode().ToString() + "-" +
                        _dateTimeFile.ToString("yyyyMMddHHmmssfff") + "-" + GenerateNameIP(ipAddress) + "-" + _hash + ".npa";
            return _fileName;
        }

        /// <summary>
        /// Pads each octet to three digits, so "10.0.40.66" becomes "010000040066".
        /// </summary>
        private string GenerateNameIP(string ip)
        {
            string name = string.Empty;
            string[] values = ip.Split('.');
            for (int i = 0; i < 4; i++)
            {
                name += values[i].PadLeft(3, '0');
            }
            return name;
        }

        private string GenerateHash()
        {
            lock (_randomLock)
            {
                return _random.Next(0, 9).ToString() + _random.Next(0, 9).ToString() + _random.Next(0, 9).ToString();
            }
        }

        private DateTime GetDateTime(string dateTimeFromFileName)
        {
            int year = Convert.ToInt32(dateTimeFromFileName.Substring(0, 4));
            int month = Convert.ToInt32(dateTimeFromFileName.Substring(4, 2));
            int day = Convert.ToInt32(dateTimeFromFileName.Substring(6, 2));
            int hour = Convert.ToInt32(dateTimeFromFileName.Substring(8, 2));
            int minute = Convert.ToInt32(dateTimeFromFileName.Substring(10, 2));
            int second = Convert.ToInt32(dateTimeFromFileName.Substring(12, 2));
            int millisecond = Convert.ToInt32(dateTimeFromFileName.Substring(14));

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        private string GetIPAddress(string ipFromFileName)
        {
            return Convert.ToInt32(ipFromFileName.Substring(0, 3)).ToString() + "." +
                   Convert.ToInt32(ipFromFileName.Substring(3, 3)).ToString() + "." +
                   Convert.ToInt32(ipFromFileName.Substring(6, 3)).ToString() + "." +
                   Convert.ToInt32(ipFromFileName.Substring(9, 3)).ToString();
        }

        /// <summary>
        /// An undefined digit keeps the enum default instead of an invalid value.
        /// </summary>
        private void GetAttributes(string attributes)
        {
            _compressionMethod = default(CompressionMethod);
            _cryptographyMethod = default(CryptographyMethod);

            CompressionMethod compressionMethod = (CompressionMethod)Convert.ToInt32(attributes.Substring(0, 1));
            if (Enum.IsDefined(typeof(CompressionMethod), compressionMethod))
            {
                _compressionMethod = compressionMethod;
            }

            CryptographyMethod cryptographyMethod = (CryptographyMethod)Convert.ToInt32(attributes.Substring(1, 1));
            if (Enum.IsDefined(typeof(CryptographyMethod), cryptographyMethod))
            {
                _cryptographyMethod = cryptographyMethod;
            }
        }
        #endregion
    }
}
