/*
 * Converts between a list of Alias records and ALD files, which are XML documents passed through
 * Manager with GZip and no cryptography. Open takes the stored data through Manager.GetDataFile
 * and fills the typed AliasesData DataSet. It then copies the enterprise key and every Account row
 * into EnterpriseKey and AliasCollection. Save goes the other way: it builds the DataSet from
 * those two members and writes the result to FullPathALD. Generate builds a file name from the
 * method digits, the local IPv4 address and the current time.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Data;
using System.Xml;
using JalvaTec.tormeTro.Common.Metadata.General;
using System.Net.Sockets;

namespace JalvaTec.tormeTro.Common.Metadata.AliasesData
{
    /// <summary>
    /// Classe responsável por consumir o XML dos Aliases Data (ALD) recebidos do Master
    /// </summary>
    public class AliasesManager
    {
        #region "Fields"

        /// <summary>
        /// Besides naming the file, this field selects the source in Open. When it is null or
        /// empty, data comes from _fullPathALD; otherwise it comes from _xml. The content
        /// constructor sets it to the path, so a non-empty path makes Open use the passed content.
        /// </summary>
        private string _fileName;
        private string _enterpriseKey;
        private Aliases _aliasCollection;
        private string _fullPathALD;
        private string _xml;
        /// <summary>
        /// Set by Generate or GetAttributes; Open and Save always pass GZip and no cryptography,
        /// whatever these hold.
        /// </summary>
        private CompressionMethod _compressionMethod;
        private CryptographyMethod _cryptographyMethod;

        #endregion

        #region "Properties"

        public string ContentXML { get; private set; }

        #endregion

        /// <summary>
        /// Reads nothing. To write a file, fill AliasCollection and EnterpriseKey, set FullPathALD,
        /// then call Save.
        /// </summary>
        public AliasesManager()
        {
            _aliasCollection = new Aliases();
        }

        /// <summary>
        /// Calls Open at once, so an unreadable source makes construction throw.
        /// </summary>
        public AliasesManager(string filePath, string content)
        {
            _enterpriseKey = "";
            _aliasCollection = new Aliases();
            _fullPathALD = filePath;
            _xml = content;
            _fileName = filePath;
            Open();
        }

        #region "Properties"

        public string EnterpriseKey
        {
            get { return _enterpriseKey; }
            set { _enterpriseKey = value; }
        }

        public Aliases AliasCollection
        {
            get { return _aliasCollection; }
            set { _aliasCollection = value; }
        }

        public string FullPathALD
        {
            get { return _fullPathALD; }
            set { _fullPathALD = value; }
        }

        public CompressionMethod CompMethod { get { return _compressionMethod; } }

        public CryptographyMethod CryptoMethod { get { return _cryptographyMethod; } }

        #endregion

        #region "Methods"

        /// <summary>
        /// Este método gera o nome do arquivo ALD, a partir do IP local e da data e hora atuais
        /// </summary>
        public string Generate()
        {
            _compressionMethod = CompressionMethod.cmpGZipStream;
            _cryptographyMethod = CryptographyMethod.crtNone;

            // For an enum, GetHashCode gives its underlying integer value, so the two characters
            // after "01-" record the compression and cryptography methods. This is the layout
            // GetAttributes parses, for example
            // "01-<c><k>-AliasesData-<IPv4>-<yyyyMMddHHmmss>.ald".
            _fileName = string.Concat("01-", _compressionMethod.GetHashCode(), _cryptographyMethod.GetHashCode(), "-", GetFileName(), ".ald");

            return _fileName;
        }

        /// <summary>
        /// Este método é o responsável por ler os arquivos ALD da pasta e extrair os registros que serão
        /// utilizados pelo tormeTro
        /// Será utilizado somente pelo Master ou Slave RT
        /// </summary>
        public void Open()
        {
            bool isSaveMode = string.IsNullOrEmpty(_fileName);
            string xml = string.Empty;
            Stream stream = null;
            XmlTextReader xmlReader = null;

            if (isSaveMode)
            {
                xml = Manager.GetDataFile(_fullPathALD, isSaveMode, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone);

                // Code page 28591 is ISO-8859-1, which turns each character from 0 to 255 into
                // exactly one byte. This matches the declaration that Save writes.
                var byteArray = Encoding.GetEncoding(28591).GetBytes(xml);
                stream = new MemoryStream(byteArray);
            }
            else
            {
                xml = Manager.GetDataFile(_xml, isSaveMode, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone);

                var byteArray = Encoding.GetEncoding(28591).GetBytes(xml);
                stream = new MemoryStream(byteArray);
                xmlReader = new XmlTextReader(stream);
                // With no resolver, the reader does not fetch external DTDs or entities named in
                // the content.
                xmlReader.XmlResolver = null;
            }

            AliasesData.AliasesData aliasesDataDataSet = new AliasesData.AliasesData();

            //setting the aliasDataDataSet
            try
            {
                if (xmlReader == null)
                {
                    aliasesDataDataSet.ReadXml(stream);
                }
                else
                {
                    aliasesDataDataSet.ReadXml(xmlReader);
                }

                ContentXML = aliasesDataDataSet.GetXml();

            }
            catch (Exception ex)
            {
                // Only the message text of the failure is kept. It is combined with _fullPathALD
                // into a new Exception.
                throw new Exception("Erro ao ler o arquivo ALD: " + _fullPathALD + ". Detalhes: " + ex.Message + ".");
            }

            // Rows[0] requires at least one XMLSync row and one Accounts row. An empty table
            // throws here, outside the try block.
            AliasesData.AliasesData.XMLSyncRow xmlSyncRow = (AliasesData.AliasesData.XMLSyncRow)aliasesDataDataSet.XMLSync.Rows[0];
            _enterpriseKey = xmlSyncRow.EnterpriseKey;

            AliasesData.AliasesData.AccountsRow accountRow = (AliasesData.AliasesData.AccountsRow)aliasesDataDataSet.Accounts.Rows[0];
            // Aliases are appended without clearing the collection, so a second Open on the same
            // instance adds the entries again.
            foreach (AliasesData.AliasesData.AccountRow aliasRow in accountRow.GetAccountRows())
            {
                Alias alias = new Alias();
                alias.MainDomainName = aliasRow.MainDomainName;
                alias.MainLogonName = aliasRow.MainLogonName;
                alias.MainFullName = aliasRow.MainFullName;
                alias.SlaveDomainName = aliasRow.SlaveDomainName;
                alias.SlaveLogonName = aliasRow.SlaveLogonName;
                _aliasCollection.Add(alias);
            }
        }

        /// <summary>
        /// Este método atribui os métodos de compressão e de criptografia contidos no attribute do arquivo
        /// </summary>
        private void GetAttributes(string attributes)
        {
            // Each attribute falls back to cmpNone/crtNone when its digit is not a defined enum
            // value.
            _compressionMethod = CompressionMethod.cmpNone;
            _cryptographyMethod = CryptographyMethod.crtNone;

            // Example: attributes "23" set compression to 2 and cryptography to 3, if those values
            // are defined. The string needs at least two characters, and a non-digit makes
            // Convert.ToInt32 throw.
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

        /// <summary>
        /// Este método é o responsável por montar o XML e salvar o arquivo ALD que será enviado aos pontos
        /// de serviço.
        /// Será utilizado somente pelo Master
        /// </summary>
        public void Save()
        {
            AliasesData.AliasesData aliasesDataDataSet = new AliasesData.AliasesData();

            //Populando o XMLSync com a chave da empresa
            AliasesData.AliasesData.XMLSyncRow xmlSyncRow = aliasesDataDataSet.XMLSync.AddXMLSyncRow("AliasesData", this._enterpriseKey);

            AliasesData.AliasesData.AccountsRow accountsRow = aliasesDataDataSet.Accounts.NewAccountsRow();
            accountsRow.XMLSyncRow = xmlSyncRow;
            aliasesDataDataSet.Accounts.AddAccountsRow(accountsRow);

            foreach (Alias alias in this._aliasCollection)
            {
                AliasesData.AliasesData.AccountRow accountRow = aliasesDataDataSet.Account.NewAccountRow();
                accountRow.AccountsRow = accountsRow;
                accountRow.MainDomainName = alias.MainDomainName;
                accountRow.MainLogonName = alias.MainLogonName;
                // Only MainFullName is replaced with an empty string when it is null; the other
                // values are copied as they are.
                if (alias.MainFullName != null)
                    accountRow.MainFullName = alias.MainFullName;
                else
                    accountRow.MainFullName = "";

                accountRow.SlaveDomainName = alias.SlaveDomainName;
                accountRow.SlaveLogonName = alias.SlaveLogonName;
                aliasesDataDataSet.Account.AddAccountRow(accountRow);
            }

            try
            {
                StringBuilder sbXml = new StringBuilder();
                // GetXml returns no declaration, so one is added here. It names ISO-8859-1 to
                // match the 28591 byte encoding below.
                sbXml.Append("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
                sbXml.Append(aliasesDataDataSet.GetXml());

                // Each character of the string from SetDataFile becomes one Latin-1 byte, the
                // reverse of the conversion in Open.
                byte[] xml = Encoding.GetEncoding(28591).GetBytes(Manager.SetDataFile(sbXml.ToString(), CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone));
                // File.Create replaces any existing file at the path. WriteThrough sends writes
                // through the system cache to the disk.
                FileStream file = File.Create(_fullPathALD, xml.Length, FileOptions.WriteThrough);
                file.Write(xml, 0, xml.Length);
                file.Flush();
                file.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao escrever o arquivo ALD: " + _fullPathALD + ". Detalhes: " + ex.Message + ".");
            }
        }

        private string GetFileName()
        {
            string fileName = "AliasesData" + "-";
            fileName = fileName + LocalIPAddress() + "-";
            // The timestamp is to the second, so two calls from the same address within one second
            // produce the same name.
            fileName += System.DateTime.Now.ToString("yyyyMMddHHmmss");

            return fileName;
        }

        public static string LocalIPAddress()
        {
            try
            {
                IPHostEntry host;
                string localIP = "";
                host = Dns.GetHostEntry(Dns.GetHostName());
                // The loop overwrites localIP on each match, so the last IPv4 address in the list
                // wins and IPv6 addresses are skipped.
                foreach (IPAddress ip in host.AddressList)
                {
                    if (ip.AddressFamily == AddressFamily.InterNetwork)
                    {
                        localIP = ip.ToString();
                    }
                }

                if (String.IsNullOrEmpty(localIP))
                    return "0.0.0.0";

                return localIP;
            }
            catch
            {
                return "0.0.0.0";
            }
        }
        #endregion
    }
}
