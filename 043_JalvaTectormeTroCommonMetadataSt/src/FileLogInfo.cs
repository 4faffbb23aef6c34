using System;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
  /// <summary>
  /// File info class.
  /// </summary>
  public class FileLogInfo
  {
    /// <summary>
    /// Private file name.
    /// </summary>
    private string _fileName;
    /// <summary>
    /// Private version.
    /// </summary>
    private string _version;
    /// <summary>
    /// Private compression method.
    /// </summary>
    CompressionMethod _compressionMethod;
    /// <summary>
    /// Private cryptography method.
    /// </summary>
    CryptographyMethod _cryptographyMethod;
    /// <summary>
    /// Private message UTC date and time..
    /// </summary>
    private DateTime _dateTimeFile;
    /// <summary>
    /// Private ip address.
    /// </summary>
    private string _ipAddress;
    /// <summary>
    /// Private hash string.
    /// </summary>
    private string _hash;

    /// <summary>
    /// Default constructor.
    /// </summary>
    public FileLogInfo()
    {
    }

    /// <summary>
    /// Constructor that parses the informed file name.
    /// </summary>
    /// <param name="fileName">Name of the file with wich log need to be processed.</param>
    public FileLogInfo(string fileName)
    {
      // i walks through the dash-separated fields. Version 4 names have no attributes field, so
      // every later field sits one place earlier for them.
      int i = 0;
      _fileName = fileName;

      // Definindo a versão.
      _version = _fileName.Split('-').GetValue(i++).ToString();

      // Definindo os atributos (caso não seja a versão 4).
      if (_version.Equals("04"))
      {
        _compressionMethod = CompressionMethod.cmpStatusLogs4;
        _cryptographyMethod = CryptographyMethod.crtNone;
      }
      else
      {
        // Only non-04 names carry the two-digit attributes field, for example "06-12-...".
        GetAttributes(_fileName.Split('-').GetValue(i++).ToString());
      }
      
      // Definindo o DateTime.
      _dateTimeFile = GetDateTime(_fileName.Split('-').GetValue(i++).ToString());

      // Definindo o endereço IP.
      _ipAddress = GetIPAddress(_fileName.Split('-').GetValue(i++).ToString());

      // Definindo o HASH.
      _hash = _fileName.Split('-').GetValue(i++).ToString().Substring(0, 3);
    }

    /// <summary>
    /// Gets the value for this property.
    /// </summary>
    public string Name
    {
      get { return _fileName; }
    }

    /// <summary>
    /// Gets the value for this property.
    /// </summary>
    public int Version
    {
      // Parses the stored text, so "06" gives 6; a name with a non-numeric version throws here
      // rather than in the constructor.
      get { return Convert.ToInt32(_version); }
    }

    /// <summary>
    /// Gets the value for this property.
    /// </summary>
    public CompressionMethod CompMethod
    {
      get { return _compressionMethod; }
    }

    /// <summary>
    /// Gets the value for this property.
    /// </summary>
    public CryptographyMethod CryptoMethod
    {
      get { return _cryptographyMethod; }
    }

    /// <summary>
    /// Gets the date and time that the file was captured in UTC.
    /// </summary>
    public DateTime DateTimeFile
    {
      get { return _dateTimeFile; }
    }

    /// <summary>
    /// Gets the IP address of the computer that has sent the file.
    /// </summary>
    public string IPAddress
    {
      get { return _ipAddress; }
    }

    /// <summary>
    /// Gets the hash corresponding to the file name.
    /// </summary>
    public string Hash
    {
      get { return _hash; }
    }

    /// <summary>
    /// Generates a human read compliant file name.
    /// </summary>
    /// <param name="ipAddress">IP address of the source machine.</param>
    /// <param name="dateTimeFile">Date and time UTC that the file was generated.</param>
    /// <param name="compressionMethod">Compression method used.</param>
    /// <param name="cryptographyMethod">Cryptography method used.</param>
    /// <returns>The file name generated.</returns>
    public string Generate(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
    {
      // This builder writes only the version 6 layout; version 4 names need their own generator.
      if (compressionMethod == CompressionMethod.cmpStatusLogs4)
      {
        throw new Exception("Use o gerador de nome NSL para a versão 4.");
      }
      _ipAddress = ipAddress;
      _version = "06";
      _compressionMethod = compressionMethod;
      _cryptographyMethod = cryptographyMethod;
      string ipAddressGenerated = GenerateNameIP(ipAddress);
      _dateTimeFile = dateTimeFile;
      _hash = GenerateHash();
      // Layout: version-CompCrypto-timestamp-ip-hash.nsl. Example:
      // "06-12-20240101120000123-192168001010-457.nsl". Each method writes its enum value;
      // GetHashCode on an enum yields that value, and the parser reads one digit each, so values
      // must stay 0 to 9.
      _fileName = _version + "-" +
                  _compressionMethod.GetHashCode().ToString() +
                  _cryptographyMethod.GetHashCode().ToString() + "-" +
                  _dateTimeFile.ToString("yyyyMMddHHmmssfff") +
                  "-" + ipAddressGenerated + "-" + _hash + ".nsl";
      return _fileName;
    }

    /// <summary>
    /// Generates an IP formated string from informed IP address.
    /// </summary>
    /// <param name="ip">IP address to be formated.</param>
    /// <returns>The IP address generated.</returns>
    private string GenerateNameIP(string ip)
    {
      string ipAddressGenerated = string.Empty;
      string[] address;

      address = ip.Split('.');
      for (int i = 0; i < 4; i++)
      {
        switch (address[i].Length)
        {
          case 1:
            ipAddressGenerated += "00" + address[i];
            break;
          case 2:
            ipAddressGenerated += "0" + address[i];
            break;
          default:
            ipAddressGenerated += address[i];
            break;
        }
      }
      return ipAddressGenerated;
    }

    /// <summary>
    /// Generates a hash string that compounds the file name.
    /// </summary>
    /// <returns>The hash generated.</returns>
    private string GenerateHash()
    {
      // Each digit comes from Next(0, 9), whose upper bound is exclusive, so the result is three
      // digits from 0 to 8. A new Random for each call can repeat the same tag for calls close
      // together.
      Random rnd = new Random();
      string hash = rnd.Next(0, 9).ToString();
      hash += rnd.Next(0, 9).ToString();
      hash += rnd.Next(0, 9).ToString();
      return hash;
    }

    /// <summary>
    /// Formats the date and time portion of the file name into a Date and Time.
    /// </summary>
    /// <param name="dateTimeFromFileName">Date and time from file name.</param>
    /// <returns>The date and time object.</returns>
    private DateTime GetDateTime(string dateTimeFromFileName)
    {
      // Fixed positions follow the "yyyyMMddHHmmssfff" layout. The rest, from index 14, is taken
      // as the milliseconds, so "123" gives 123 ms. A shorter or non-numeric field throws.
      int year = Convert.ToInt32(dateTimeFromFileName.Substring(0, 4));
      int month = Convert.ToInt32(dateTimeFromFileName.Substring(4, 2));
      int day = Convert.ToInt32(dateTimeFromFileName.Substring(6, 2));
      int hour = Convert.ToInt32(dateTimeFromFileName.Substring(8, 2));
      int minute = Convert.ToInt32(dateTimeFromFileName.Substring(10, 2));
      int second = Convert.ToInt32(dateTimeFromFileName.Substring(12, 2));
      int millisecond = Convert.ToInt32(dateTimeFromFileName.Substring(14));
      return new DateTime(year, month, day, hour, minute, second, millisecond);
    }

    /// <summary>
    /// Formats the IP address portion of the file name into an real IP address.
    /// </summary>
    /// <param name="ipFromFileName">IP address portion of the file name.</param>
    /// <returns>The IP address.</returns>
    private string GetIPAddress(string ipFromFileName)
    {
      string firstTerm = ipFromFileName.Substring(0, 3);
      string secondTerm = ipFromFileName.Substring(3, 3);
      string thirdTerm = ipFromFileName.Substring(6, 3);
      string fourthTerm = ipFromFileName.Substring(9, 3);
      return Convert.ToInt32(firstTerm).ToString() + "." + Convert.ToInt32(secondTerm).ToString() + "." + Convert.ToInt32(thirdTerm).ToString() + "." + Convert.ToInt32(fourthTerm).ToString();
    }

    /// <summary>
    /// Formats the attributes portion of the file name into an object instances of the compress mehod and cryptography method.
    /// </summary>
    /// <param name="attributes">Attributes portion of the file name.</param>
    private void GetAttributes(string attributes)
    {
      // Both methods default to value 0 first, so an undefined digit leaves 0 instead of an
      // invalid enum value.
      _compressionMethod = CompressionMethod.cmpNone;
      _cryptographyMethod = CryptographyMethod.crtNone;

      // The first character is the compression digit and the second the cryptography digit; a
      // non-digit character throws FormatException.
      CompressionMethod cm = (CompressionMethod)Convert.ToInt32(attributes.Substring(0, 1));
      if (Enum.IsDefined(typeof(CompressionMethod), cm))
      {
        _compressionMethod = cm;
      }

      CryptographyMethod crypm = (CryptographyMethod)Convert.ToInt32(attributes.Substring(1, 1));
      if (Enum.IsDefined(typeof(CryptographyMethod), crypm))
      {
        _cryptographyMethod = crypm;
      }
    }
  }
}
