using System;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.CredentialsImporter
{
    /// <summary>
    /// Classe responsável por converter o nome de um arquivo 
    /// .nci em informação relevante ao Sistema de Gerenciamento de Documentos Impressos.
    /// </summary>
    public class FileLogInfo
    {
        private string _fileName;
        private string _version;
        private CompressionMethod _compressionMethod;
        private CryptographyMethod _cryptographyMethod;
        private DateTime _dateTimeFile;
        private string _ipAddress;        
        private string _hash;      

        public FileLogInfo()
        {

        }

        /// <summary>
        /// Método construtor da classe. Repassa atributos 
        /// com informações relevantes referentes ao arquivo .nci.
        /// </summary>
        public FileLogInfo(string fileName)
        {
            int cont = 0;

            // The name is split on '-' into five fields read in order: version, attributes,
            // timestamp, IP, check number plus extension; a name with fewer fields throws.
            this._fileName = fileName;

            //versão
            this._version = this._fileName.Split('-').GetValue(cont++).ToString();

            //tipo de criptografia/compactação
            this.GetAttributes(this._fileName.Split('-').GetValue(cont++).ToString());

            //Repassa a Data para a classe
            this._dateTimeFile = this.GetDateTime(this._fileName.Split('-').GetValue(cont++).ToString());

            //Repassa o IP para a classe
            this._ipAddress = this.GetIPAddress(this._fileName.Split('-').GetValue(cont++).ToString());
           
            //Repassa o hash
            this._hash = this._fileName.Split('-').GetValue(cont++).ToString().Substring(0,3);

        }

        /// <summary>
        /// Holds the full name as given to the constructor or built by Generate, including the
        /// ".nci" extension.
        /// </summary>
        public string Name
        {
            get { return this._fileName; }
        }

        /// <summary>
        /// Converts on each read, so the stored "01" comes back as 1; a non-numeric version throws
        /// here, not at parse time.
        /// </summary>
        public int Version
        {
            get { return Convert.ToInt32(this._version); }
        }

        public CompressionMethod CompMethod
        {
            get { return this._compressionMethod; }
        }

        public CryptographyMethod CryptoMethod
        {
            get { return this._cryptographyMethod; }
        }

        /// <summary>
        /// Método para acesso a propriedade DateTimeFile (DateTime)
        /// </summary>
        public DateTime DateTimeFile
        {
            get { return this._dateTimeFile; }
        }

        /// <summary>
        /// Método para acesso a propriedade IPAddress (string)
        /// </summary>
        public string IPAddress
        {
            get { return this._ipAddress; }
        }

        public string Hash
        {
            get { return this._hash; }
        }

        /// <summary>
        /// Método gerador da convenção denominada para 
        /// nomeaçaõ de arquivos no formato .nci (tormeTro Credentials Import).
        /// Ex: 01-00-19800227120000001-002007193001-655.nci
        /// Versão:            01
        /// Atributos:         00
        /// Data e Hora:       19800227120000001
        /// IP:                002007193001
        /// Hash:              655
        /// Extensão:          .nci
        /// </summary>
        public string Generate(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod)
        {            
            /* Identificação */
            this._ipAddress = ipAddress;

            /* Versão */
            this._version = "01";
            
            /* Atributos */
            this._compressionMethod = compressionMethod;
            // Each enum's GetHashCode returns its underlying value, so the two values are written
            // side by side as the attributes field; this assumes both are single digits to match
            // the two-character parse in GetAttributes.
            this._cryptographyMethod = cryptographyMethod;

            /* Identificação */
            string NameIP = this.GenerateNameIP(ipAddress);

            /* Parametro */
            this._dateTimeFile = dateTimeFile;

            /* Hash */           
            this._hash = this.GenerateHash();

            /* Nomeação do arquivo */
            //      Versão   Atributos      DataHora                IP      Hash  
            this._fileName = this._version + "-" + this._compressionMethod.GetHashCode() +
                                                   this._cryptographyMethod.GetHashCode() + "-" +
                                                   this._dateTimeFile.ToString("yyyyMMddHHmmssfff") + "-" +
                                                   NameIP + "-" +
                                                   this._hash + ".nci";

            return this._fileName;
        }
        
        /// <summary>
        /// Método para converter o IP em String com cada parte completada para três dígitos
        /// Ex: 11.0.40.66 > "011000040066"
        /// </summary>
        /// <returns>string com as quatro partes do ip completadas com zeros</returns>
        private string GenerateNameIP(string ip)
        {
            // Each octet is left-padded to three digits so the IP field always has a fixed length
            // of twelve characters, which GetIPAddress relies on when it slices at offsets 0, 3, 6
            // and 9.
            string name = string.Empty;
            string[] values = new string[4];

            // The input must contain at least four dot-separated parts, or indexing throws; extra
            // parts are ignored.
            values = ip.Split('.');
            for (int cont = 0; cont < 4; cont++)
            {
                switch (values[cont].Length)
                {
                    case 1:
                        name += "00" + values[cont];
                        break;
                    case 2:
                        name += "0" + values[cont];
                        break;
                    // Parts of three or more characters are copied as they are, so a longer part
                    // would shift every later slice when the name is parsed.
                    default:
                        name += values[cont];
                        break;
                }
            }

            return name;
        }

        /// <summary>
        /// Gerador Randomico de Hash para controle
        /// </summary>
        private string GenerateHash()
        {
            // Random.Next(0, 9) excludes the upper bound, so each digit is between 0 and 8. A new
            // Random is seeded from the clock, so calls made close together can produce the same
            // three digits.
            Random random = new Random();
            string s = random.Next(0, 9).ToString(); 
                   s += random.Next(0, 9).ToString();
                   s += random.Next(0, 9).ToString();

            return s;
        }
        
        /// <summary>
        /// Obter DateTime a partir de string contendo Data e Hora
        /// </summary>
        private DateTime GetDateTime(string dateTimeFromFileName)
        {            
            // The string is expected in yyyyMMddHHmmssfff form. The milliseconds are taken from
            // offset 14 to the end, so "19800227120000001" gives 1 ms.
            int iYear = Convert.ToInt32(dateTimeFromFileName.Substring(0, 4));
            int iMount = Convert.ToInt32(dateTimeFromFileName.Substring(4, 2));
            int iDay = Convert.ToInt32(dateTimeFromFileName.Substring(6, 2));
            int iHour = Convert.ToInt32(dateTimeFromFileName.Substring(8, 2));
            int iMinute = Convert.ToInt32(dateTimeFromFileName.Substring(10, 2));
            int iSecond = Convert.ToInt32(dateTimeFromFileName.Substring(12, 2));
            // Invalid calendar values make the DateTime constructor throw.
            int iMillisecond = Convert.ToInt32(dateTimeFromFileName.Substring(14));

            return new DateTime(iYear, iMount, iDay, iHour, iMinute, iSecond, iMillisecond);
        }

        /// <summary>
        /// Obter IP em stirng a partir da identificação do nomedo arquivo
        /// </summary>
        private string GetIPAddress(string ipFromFileName)
        {
            //Isolando os trechos
            string ipPart1 = ipFromFileName.Substring(0, 3);
            string ipPart2 = ipFromFileName.Substring(3, 3);
            string ipPart3 = ipFromFileName.Substring(6, 3);
            string ipPart4 = ipFromFileName.Substring(9, 3);

            //Transforma String em Inteiro 
            string sIP = Convert.ToInt32(ipPart1).ToString() + "."; 
                   sIP += Convert.ToInt32(ipPart2).ToString() + ".";
                   sIP += Convert.ToInt32(ipPart3).ToString() + ".";
                   sIP += Convert.ToInt32(ipPart4).ToString();

            return sIP;
        }

        private void GetAttributes(string attributes)
        {
            // Both start at 0, which stays in place when a digit does not map to a defined enum
            // member.
            this._compressionMethod = CompressionMethod.cmpNone;
            this._cryptographyMethod = CryptographyMethod.crtNone;

            //Compression Method
            CompressionMethod cpMethod = (CompressionMethod)Convert.ToInt32(attributes.Substring(0, 1));
            // A digit without a matching enum member is ignored rather than rejected; a non-digit
            // character makes Convert throw.
            if (Enum.IsDefined(typeof(CompressionMethod), cpMethod))
            {
                this._compressionMethod = cpMethod;
            }

            //Cryptography Method
            CryptographyMethod crMethod = (CryptographyMethod)Convert.ToInt32(attributes.Substring(1, 1));
            if (Enum.IsDefined(typeof(CryptographyMethod), crMethod))
            {
                this._cryptographyMethod = crMethod;
            }
        }
    }
}
