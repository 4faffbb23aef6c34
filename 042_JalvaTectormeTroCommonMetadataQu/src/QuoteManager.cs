/*
 * Loads a quota file into a list of ObjectQuota objects and writes such a list back out. The
 * reading constructor parses the XML text into _root and copies the header values (EnterpriseKey,
 * ObjectQuotasType, QuotasUnit, RecurrenceEnabled and, when enabled, RecurrenceProperties) into
 * fields. It then fills _objectsQuotasList with users, groups or accounts, depending on the type.
 * To build a new file, a caller uses the parameterless constructor, sets the properties, fills
 * ObjectsQuotasList, calls Generate to set the file name and then calls Save. Save writes the same
 * element layout the readers expect. ContentXML renders the list in a second layout under a ROOT
 * element through XMLMananger.
 */
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.QuotasData2.ObjectsQuota;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2 {
    public class QuoteManager {
        /// <summary>
        /// Holds either the path of the file read by the constructor or the bare name built by
        /// Generate. Save writes to this value exactly as it is.
        /// </summary>
        private string _fullPathXML;
        private string _enterpriseKey;
        private ObjectsQuotaTypes _objectQuotasType;
        private QuotaUnits _quotasUnit;
        private bool _recurrenceEnabled;
        private List<ObjectQuota> _objectsQuotasList;
        private RecurrenceProperties _recurrenceProperties;
        private string _xmlSyncName;
        private string _content;
        private StringBuilder _fileContent;
        private string _folder;
        /// <summary>
        /// True when the constructor gets an empty fullPathXML, meaning sourceContent is a file
        /// path and not the content itself.
        /// </summary>
        private bool _isFile;
        private CompressionMethod _compressionMethod;
        private CryptographyMethod _cryptographyMethod;
        /// <summary>
        /// Root element of the parsed content. Only the reading constructor sets it, so GetBlock
        /// and the Read methods rely on that constructor having run.
        /// </summary>
        private System.Xml.Linq.XElement _root;

        /// <summary>
        /// Declaration that GetXMLContent places before ROOT. Save writes its own declaration,
        /// which has no standalone attribute.
        /// </summary>
        private const string Header = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>";

        #region propertis
        public ObjectsQuotaTypes ObjectsQuotaType {
            get { return _objectQuotasType; }
            set { _objectQuotasType = value; }
        }

        /// <summary>
        /// Rebuilt on every get, so any change to the list or to the header properties shows up on
        /// the next read.
        /// </summary>
        public string ContentXML {
            get { return GetXMLContent(); }
        }

        public QuotaUnits QuotaUnity {
            get { return _quotasUnit; }
            set { _quotasUnit = value; }
        }

        public bool RecurrenceEnabled {
            get { return _recurrenceEnabled; }
            set { _recurrenceEnabled = value; }
        }

        /// <summary>
        /// Read-only. The parameterless constructor sets it to "QuotesData", and Save writes it as
        /// the Name attribute of XMLSync.
        /// </summary>
        public string XMLSyncName {
            get { return _xmlSyncName; }
        }

        public string EnterpriseKey {
            get { return _enterpriseKey; }
            set { _enterpriseKey = value; }
        }

        public string FullPathXML {
            get { return _fullPathXML; }
            set { _fullPathXML = value; }
        }

        /// <summary>
        /// The reading constructor sets this to the source file's directory. Save only creates the
        /// directory if it is missing and does not join it to the file path.
        /// </summary>
        public string Folder {
            get { return _folder; }
            set { _folder = value; }
        }

        public RecurrenceProperties RecurrenceProperties {
            get { return _recurrenceProperties; }
            set { _recurrenceProperties = value; }
        }

        public List<ObjectQuota> ObjectsQuotasList {
            get { return _objectsQuotasList; }
            set { _objectsQuotasList = value; }
        }
        #endregion
        #region constructors
        /// <summary>
        /// Construtor que recebe o caminho do QTD
        /// </summary>
        /// <param name="fullPathXML">Caminho do arquivo QTD</param>
        /// <param name="sourceContent">Conteudo para conversão</param>
        public QuoteManager(string fullPathXML, string sourceContent) : this() {
            // An empty path means sourceContent is the path of the file to read, which then
            // becomes FullPathXML and gives the Folder.
            this._isFile = String.IsNullOrEmpty(fullPathXML);
            // Replaces the list made by the chained parameterless constructor. The Read methods
            // below append to this new list.
            this._objectsQuotasList = new List<ObjectQuota>();
            // In file mode sourceContent is the path. Otherwise fullPathXML is kept and
            // sourceContent is treated as the data.
            this._fullPathXML = this._isFile ? sourceContent : fullPathXML;

            if(this._isFile) {
                // Only file mode checks for existence. Content mode goes straight to
                // Manager.GetDataFile.
                if(!File.Exists(this._fullPathXML))
                    throw new Exception("Caminho do arquivo inválido ou inexistente! Nome do arquivo: " + this._fullPathXML);

                FileInfo fileInfo = new FileInfo(this.FullPathXML);

                // Folder is set only when a directory can be resolved; otherwise it stays null.
                if(fileInfo.Directory != null)
                    this.Folder = fileInfo.Directory.FullName;
            }

            // Manager.GetDataFile receives the source, the file flag and the same
            // GZip/no-cryptography pair that Save passes to Manager.SetDataFile. The string it
            // returns is the XML text parsed next.
            _content = Manager.GetDataFile(sourceContent, this._isFile, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone);

            // XElement.Parse throws XmlException on malformed text, so no quota is read from a bad
            // source.
            this._root = System.Xml.Linq.XElement.Parse(_content);

            // GetBlock reads direct children of the root. A missing element makes it throw a
            // NullReferenceException, so these four header elements are required.
            this.EnterpriseKey = this.GetBlock("EnterpriseKey");
            ObjectsQuotaTypes objTypes;
            // The TryParse result is ignored. Unknown text leaves objTypes at the enum's zero
            // value instead of throwing, and the same holds for QuotasUnit below.
            Enum.TryParse(GetBlock("ObjectQuotasType"), out objTypes);
            this.ObjectsQuotaType = objTypes;
            QuotaUnits quotasUnit;
            Enum.TryParse(GetBlock("QuotasUnit"), out quotasUnit);
            this.QuotaUnity = quotasUnit;
            String recEnabled = GetBlock("RecurrenceEnabled");
            // Boolean.Parse accepts "True" or "False" in any letter case, which matches what Save
            // writes, and throws FormatException on any other text.
            this.RecurrenceEnabled = Boolean.Parse(recEnabled);

            // RecurrenceProperties is non-null here because the chained parameterless constructor
            // created it. Each of the five child elements must exist, and the numbers must parse,
            // or the constructor throws.
            if(this.RecurrenceEnabled) {
                this.RecurrenceProperties.RefreshIntervalQuantity = Convert.ToInt32(this._root.Element("RecurrenceProperties").Element("RefreshIntervalQuantity").Value);
                this.RecurrenceProperties.AttempsRecurrenceHappens = Convert.ToInt32(this._root.Element("RecurrenceProperties").Element("AttempsRecurrenceHappens").Value);
                this.RecurrenceProperties.WhenRecurrenceHappens = this._root.Element("RecurrenceProperties").Element("WhenRecurrenceHappens").Value;
                this.RecurrenceProperties.IsOverrideValue = Convert.ToBoolean(this._root.Element("RecurrenceProperties").Element("IsOverrideValue").Value);

                IntervalUnits iUnit;
                Enum.TryParse(this._root.Element("RecurrenceProperties").Element("RefreshIntervalUnity").Value, out iUnit);
                this.RecurrenceProperties.RefreshIntervalUnity = iUnit;
            }

            // Only the list kind named by ObjectQuotasType is read. For any other value the list
            // stays empty, even if the file holds entries.
            switch(ObjectsQuotaType) {
                case ObjectsQuotaTypes.User:
                    this.ReadUsers();
                    break;
                case ObjectsQuotaTypes.UserGroup:
                    this.ReadUsersGroup();
                    break;
                case ObjectsQuotaTypes.Account:
                    this.ReadAccounts();
                    break;
            }
        }

        /// <summary>
        /// Construtor que recebe o caminho do QTD
        /// </summary>
        /// <param name="fullPathXML">Caminho do arquivo QTD</param>
        public QuoteManager(string fullPathXML) : this(String.Empty, fullPathXML)
        {
            // Runs after the chained constructor has already read the file, and stores the path
            // again exactly as given.
            this._fullPathXML = fullPathXML;
        }

        /// <summary>
        /// Construtor default. Utilizado para criação de um novo arquivo QTD
        /// </summary>
        public QuoteManager()
        {
            // Starting state for a new file: total-page units, recurrence off, user quotas, an
            // empty list and empty recurrence settings.
            this.ObjectsQuotasList = new List<ObjectQuota>();
            this._quotasUnit = QuotaUnits.TotalPages;
            this._recurrenceEnabled = false;
            this._objectQuotasType = ObjectsQuotaTypes.User;
            this.RecurrenceProperties = new RecurrenceProperties();
            this._fileContent = new StringBuilder();
            this._xmlSyncName = "QuotesData";
        }
        #endregion
        #region private methods
        private void ReadAccounts()
        {
            // Each Accounts element is one account, matching the per-account block Save writes. An
            // empty DateExpirate maps to DateTime.MinValue; any other text must parse under the
            // invariant culture. Calling ToString(CultureInfo) on a string returns it unchanged,
            // so int.Parse uses the current culture and needs whole-number text for PagesBoth,
            // PagesMono and PagesColor. PagesValue is parsed as a double under the invariant
            // culture.
            this._root.Descendants("Accounts").ToList().ForEach (
                x => this._objectsQuotasList.Add (
                     new AccountQuota {
                         Code = x.Element ( "Code" ).Value ,
                         Name = x.Element ( "AccountName" ).Value ,
                         DateExpire =  x.Element ( "DateExpirate" ).Value != String.Empty ? DateTime.Parse( x.Element ( "DateExpirate" ).Value, CultureInfo.InvariantCulture ):DateTime.MinValue,
                         IsUnlimited = Convert.ToBoolean ( x.Element ( "IsUnlimited" ).Value ) ,
                         IsPrivateQuota = Convert.ToBoolean ( x.Element ( "IsPrivateQuota" ).Value ) ,
                         IsExpireQuota = Convert.ToBoolean ( x.Element ( "IsExpireQuota" ).Value ) ,
                         PagesBoth = int.Parse ( x.Element ("PagesBoth").Value.ToString(CultureInfo.InvariantCulture) ),
                         PagesMono = int.Parse(x.Element("PagesMono").Value.ToString(CultureInfo.InvariantCulture) ),
                         PagesColor =  int.Parse(x.Element("PagesColor").Value.ToString(CultureInfo.InvariantCulture) ),
                         PagesValue = double.Parse(x.Element("PagesValue").Value, CultureInfo.InvariantCulture )})
            );
        }

        /// <summary>
        /// Each UsersGroup element becomes one UserGroupQuota. Missing child elements throw a
        /// NullReferenceException.
        /// </summary>
        private void ReadUsersGroup() {
            foreach(XElement element in this._root.Descendants("UsersGroup").ToList()) {
                UserGroupQuota userGroupQuota = new UserGroupQuota();
                userGroupQuota.Domain = element.Element("Domain").Value;
                userGroupQuota.Name = element.Element("UserGroupName").Value;
                userGroupQuota.IsUnlimited = Convert.ToBoolean(element.Element("IsUnlimited").Value);
                userGroupQuota.IsPrivateQuota = Convert.ToBoolean(element.Element("IsPrivateQuota").Value);
                userGroupQuota.IsExpireQuota = Convert.ToBoolean(element.Element("IsExpireQuota").Value);

                // DateExpirate is parsed only when IsExpireQuota is true. Otherwise the group
                // keeps DateTime.MinValue from ObjectQuota, and the empty tag Save writes in that
                // case is never parsed.
                if(userGroupQuota.IsExpireQuota)
                    userGroupQuota.DateExpire = DateTime.Parse(element.Element("DateExpirate").Value, CultureInfo.InvariantCulture);

                // int.Parse means these three counts must be whole numbers, even though PagesBoth
                // and PagesMono are stored as doubles.
                userGroupQuota.PagesBoth = int.Parse(element.Element("PagesBoth").Value.ToString(CultureInfo.InvariantCulture) );
                userGroupQuota.PagesMono = int.Parse(element.Element("PagesMono").Value.ToString(CultureInfo.InvariantCulture) );
                userGroupQuota.PagesColor = int.Parse(element.Element("PagesColor").Value.ToString(CultureInfo.InvariantCulture) );
                userGroupQuota.PagesValue = Convert.ToDouble(element.Element("PagesValue").Value, CultureInfo.InvariantCulture );

                this._objectsQuotasList.Add(userGroupQuota);
            }
        }

        private void ReadUsers() {
            // Descendants matches the exact name "User", so UsersGroup elements are not picked up
            // here.
            foreach( XElement element in this._root.Descendants("User").ToList()) {
                UserQuota userQuota = new UserQuota();
                userQuota.Logon = element.Element("Logon").Value;
                userQuota.IsUnlimited = Convert.ToBoolean(element.Element("IsUnlimited").Value);
                userQuota.IsExpireQuota = Convert.ToBoolean(element.Element("IsExpireQuota").Value);

                // As with groups, the date is read only for expiring quotas, so an empty
                // DateExpirate on a non-expiring user is skipped.
                if(userQuota.IsExpireQuota)
                    userQuota.DateExpire = Convert.ToDateTime(element.Element("DateExpirate").Value, CultureInfo.InvariantCulture);

                userQuota.IsPrivateQuota = Convert.ToBoolean(element.Element("IsPrivateQuota").Value);
                // Users parse PagesBoth and PagesMono as invariant-culture doubles, so fractional
                // text such as "2.5" is accepted here, unlike in the group and account readers.
                userQuota.PagesBoth = Convert.ToDouble(element.Element("PagesBoth").Value, CultureInfo.InvariantCulture );
                userQuota.PagesMono = Convert.ToDouble(element.Element("PagesMono").Value, CultureInfo.InvariantCulture);
                userQuota.PagesColor = int.Parse(element.Element("PagesColor").Value.ToString(CultureInfo.InvariantCulture) );
                userQuota.PagesValue = Convert.ToDouble(element.Element("PagesValue").Value, CultureInfo.InvariantCulture);

                this._objectsQuotasList.Add(userQuota);
            }
        }
        #endregion
        #region public methods
        /// <summary>
        /// Gera o nome do arquivo QTD
        /// </summary>
        /// <param name="ipAddress">Endereço IP do dispositivo</param>
        /// <param name="dateTimeFile">Data e hora do arquivo</param>
        /// <param name="compressionMethod">Tipo de Compressão</param>
        /// <param name="cryptographyMethod">Tipo de Criptografia</param>
        /// <returns>String contendo com o nome gerado do arquivo</returns>
        public string Generate(string ipAddress, DateTime dateTimeFile, CompressionMethod compressionMethod, CryptographyMethod cryptographyMethod) {
            // Stores GZip and no cryptography, the same pair that Save and the reading constructor
            // pass to Manager.
            this._compressionMethod = CompressionMethod.cmpGZipStream;
            this._cryptographyMethod = CryptographyMethod.crtNone;
            // Concatenates the decimal text of the two enum hash codes to form the second part of
            // the name.
            string hash = _compressionMethod.GetHashCode().ToString() + _cryptographyMethod.GetHashCode().ToString();
            // The name is "02-", the method digits, a dash, the timestamp as yyyyMMddHHmmss
            // followed by "000", a dash, the 12-digit padded address, a dash, three random digits
            // and ".qtd". This sets _fullPathXML, so a later Save writes to this bare name
            // relative to the working directory.
            this._fullPathXML = "02-" + hash + "-" + dateTimeFile.ToString("yyyyMMddHHmmss") + "000-" + GenerateNameIP(ipAddress) + "-" + GenerateHash() + ".qtd";
            return this._fullPathXML;
        }

        /// <summary>
        /// Retorna o IP formatando com 12 digitos sem os pontos.
        /// </summary>
        /// <param name="ip">Endereço IP do dispositivo</param>
        /// <returns>String contendo o endereço IP do dispositivo</returns>
        private string GenerateNameIP(string ip) {
            string nameIP = String.Empty;
            string[] parceIP = new string[4];
            // Split replaces the four-slot array. Input with fewer than four dot-separated parts
            // throws IndexOutOfRangeException in the loop, and any parts after the fourth are
            // ignored.
            parceIP = ip.Split('.');
            for(int x = 0 ; x < 4 ; x++) {
                // Pads each part to three characters. For example, "7" becomes "007", "42" becomes
                // "042" and "255" stays "255". An empty part or one longer than three characters
                // is appended as it is.
                switch(parceIP[x].Length) {
                    case 1:
                        nameIP += "00" + parceIP[x];
                        break;
                    case 2:
                        nameIP += "0" + parceIP[x];
                        break;
                    default:
                        nameIP += parceIP[x];
                        break;
                }
            }

            return nameIP;
        }

        /// <summary>
        /// Gera o hash presente no nome do arquivo QTD
        /// </summary>
        /// <returns>String contendo o hash do arquivo</returns>
        private string GenerateHash() {
            Random rnd = new Random(0);
            // Next(9) returns 0 to 8, so each of the three digits lies in that range.
            string hash = rnd.Next(9).ToString();
            hash += rnd.Next(9).ToString();
            hash += rnd.Next(9).ToString();

            return hash;
        }

        /// <summary>
        /// Concatena todos os dados da instância e cria o respectivo XML.
        /// </summary>
        /// <returns>String contendo o conteúdo do XML</returns>
        private string GetXMLContent() {
            // 204800 is only the starting capacity, and the builder grows beyond it if needed.
            StringBuilder strBuilder = new StringBuilder(204800);

            try {
                strBuilder.Append(Header);
                strBuilder.Append("<ROOT>");

                strBuilder.Append(XMLMananger.BuilElement("EnterpriseKey", _enterpriseKey));
                strBuilder.Append(XMLMananger.BuilElement("ObjectQuotasType", ObjectsQuotaType.ToString()));
                strBuilder.Append(XMLMananger.BuilElement("QuotasUnit", QuotaUnity.ToString()));

                // When recurrence is enabled, the whole recurrence block comes from XMLMananger.
                // Otherwise only a False flag is written.
                if(RecurrenceEnabled)
                    strBuilder.Append(XMLMananger.BuilElementRecurrenceProperties(this.RecurrenceProperties));
                else
                    strBuilder.AppendLine("   <RecurrenceEnabled>" + false.ToString() + "</RecurrenceEnabled>");

                strBuilder.AppendLine("<ObjectsUsersQuotasList>");

                // Items that are none of the three known quota types are skipped without output.
                foreach(ObjectQuota objectQuota in ObjectsQuotasList) {
                    if(objectQuota is UserQuota) {
                        strBuilder.Append(XMLMananger.BuilElementUser(objectQuota as UserQuota));
                    }
                    else if(objectQuota is UserGroupQuota) {
                        strBuilder.Append(XMLMananger.BuilElementGroup(objectQuota as UserGroupQuota));
                    }
                    else if(objectQuota is AccountQuota) {
                        strBuilder.Append(XMLMananger.BuilElementAccount(objectQuota as AccountQuota));
                    }
                }

                strBuilder.AppendLine("</ObjectsUsersQuotasList>");
                strBuilder.Append("</ROOT>");
            }
            catch (Exception error){
                Console.WriteLine(error);
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// Salva o arquivo QTD
        /// </summary>
        public void Save() {
            StringBuilder strBuilder = new StringBuilder();
            // Unlike Header, this declaration has no standalone attribute. ISO-8859-1 matches the
            // byte encoding used below.
            strBuilder.AppendLine("<?xml version=\"1.0\" encoding=\"ISO-8859-1\"?>");
            strBuilder.AppendLine("<XMLSync Name= \"" + _xmlSyncName + " \">");
            strBuilder.AppendLine("   <EnterpriseKey>" + _enterpriseKey + "</EnterpriseKey>");
            strBuilder.AppendLine("   <ObjectQuotasType>" + ObjectsQuotaType + "</ObjectQuotasType>");
            strBuilder.AppendLine("   <QuotasUnit>" + QuotaUnity + "</QuotasUnit>");

            // The recurrence element names and their values' ToString forms are the ones the
            // reading constructor looks up, so a saved file can be read back.
            if(RecurrenceEnabled) {
                strBuilder.AppendLine("  <RecurrenceEnabled>" + RecurrenceEnabled.ToString() + "</RecurrenceEnabled>");
                strBuilder.AppendLine("<RecurrenceProperties>");
                strBuilder.AppendLine("    <RefreshIntervalQuantity>" + RecurrenceProperties.RefreshIntervalQuantity + "</RefreshIntervalQuantity>");
                strBuilder.AppendLine("   <RefreshIntervalUnity>" + RecurrenceProperties.RefreshIntervalUnity + "</RefreshIntervalUnity>");
                strBuilder.AppendLine("   <WhenRecurrenceHappens>" + RecurrenceProperties.WhenRecurrenceHappens + "</WhenRecurrenceHappens>");
                strBuilder.AppendLine("  <AttempsRecurrenceHappens>" + RecurrenceProperties.AttempsRecurrenceHappens + "</AttempsRecurrenceHappens>");
                strBuilder.AppendLine(" <IsOverrideValue>" + RecurrenceProperties.IsOverrideValue.ToString() + "</IsOverrideValue>");
                strBuilder.AppendLine("</RecurrenceProperties>");
            }
            else
                strBuilder.AppendLine("   <RecurrenceEnabled>" + false.ToString() + "</RecurrenceEnabled>");

            strBuilder.AppendLine("<ObjectsUsersQuotasList>");

            // Writes one block per quota, using the element names ReadUsers, ReadUsersGroup and
            // ReadAccounts expect, and keeps the list order.
            foreach(ObjectQuota objectQuota in ObjectsQuotasList) {
                if(objectQuota is UserQuota) {
                    strBuilder.AppendLine("<User>");
                    strBuilder.AppendLine("<Logon>" + (objectQuota as UserQuota).Logon + "</Logon>");
                    strBuilder.AppendLine("<IsUnlimited>" + objectQuota.IsUnlimited.ToString() + "</IsUnlimited>");
                    strBuilder.AppendLine("<IsPrivateQuota>" + objectQuota.IsPrivateQuota.ToString() + "</IsPrivateQuota>");
                    strBuilder.AppendLine("<IsExpireQuota>" + objectQuota.IsExpireQuota.ToString() + "</IsExpireQuota>");
                    // DateTime.MinValue is written as an empty tag. ReadUsers never parses it
                    // unless IsExpireQuota is true.
                    strBuilder.AppendLine("<DateExpirate>" + (objectQuota.DateExpire == DateTime.MinValue ? "" : objectQuota.DateExpire.ToString(CultureInfo.InvariantCulture)) + "</DateExpirate>");
                    strBuilder.AppendLine("<PagesBoth>" + objectQuota.PagesBoth.ToString(CultureInfo.InvariantCulture) + "</PagesBoth>");
                    strBuilder.AppendLine("<PagesMono>" + objectQuota.PagesMono.ToString(CultureInfo.InvariantCulture) + "</PagesMono>");
                    strBuilder.AppendLine("<PagesColor>" + objectQuota.PagesColor.ToString(CultureInfo.InvariantCulture) + "</PagesColor>");
                    strBuilder.AppendLine("<PagesValue>" + objectQuota.PagesValue.ToString(CultureInfo.InvariantCulture) + "</PagesValue>");
                    strBuilder.AppendLine("</User>");
                }
                else if(objectQuota is UserGroupQuota) {
                    strBuilder.AppendLine("<UsersGroup>");
                    strBuilder.AppendLine("<Domain>" + (objectQuota as UserGroupQuota).Domain + "</Domain>");
                    strBuilder.AppendLine(" <UserGroupName>" + (objectQuota as UserGroupQuota).Name + "</UserGroupName>");
                    strBuilder.AppendLine("<IsUnlimited>" + objectQuota.IsUnlimited.ToString() + "</IsUnlimited>");
                    strBuilder.AppendLine("<IsPrivateQuota>" + objectQuota.IsPrivateQuota.ToString() + "</IsPrivateQuota>");
                    strBuilder.AppendLine("<IsExpireQuota>" + objectQuota.IsExpireQuota.ToString() + "</IsExpireQuota>");
                    // Same empty-tag rule as for users, with the same read-back rule in
                    // ReadUsersGroup.
                    strBuilder.AppendLine("<DateExpirate>" + (objectQuota.DateExpire == DateTime.MinValue ? "" : objectQuota.DateExpire.ToString(CultureInfo.InvariantCulture)) + "</DateExpirate>");
                    strBuilder.AppendLine("<PagesBoth>" + objectQuota.PagesBoth.ToString(CultureInfo.InvariantCulture) + "</PagesBoth>");
                    strBuilder.AppendLine("<PagesMono>" + objectQuota.PagesMono.ToString(CultureInfo.InvariantCulture) + "</PagesMono>");
                    strBuilder.AppendLine("<PagesColor>" + objectQuota.PagesColor.ToString(CultureInfo.InvariantCulture) + "</PagesColor>");
                    strBuilder.AppendLine("<PagesValue>" + objectQuota.PagesValue.ToString(CultureInfo.InvariantCulture) + "</PagesValue>");
                    strBuilder.AppendLine("</UsersGroup>");
                }
                else if(objectQuota is AccountQuota) {
                    strBuilder.AppendLine("<Accounts>");
                    strBuilder.AppendLine("<Code>" + (objectQuota as AccountQuota).Code + "</Code>");
                    strBuilder.AppendLine(" <AccountName>" + (objectQuota as AccountQuota).Name + "</AccountName>");
                    strBuilder.AppendLine("<IsUnlimited>" + objectQuota.IsUnlimited.ToString() + "</IsUnlimited>");
                    strBuilder.AppendLine("<IsPrivateQuota>" + objectQuota.IsPrivateQuota.ToString() + "</IsPrivateQuota>");
                    strBuilder.AppendLine("<IsExpireQuota>" + objectQuota.IsExpireQuota.ToString() + "</IsExpireQuota>");
                    // Accounts always write the date in the invariant format. ReadAccounts parses
                    // any non-empty text under the same culture, so MinValue round-trips.
                    strBuilder.AppendLine("<DateExpirate>" + objectQuota.DateExpire.ToString(CultureInfo.InvariantCulture) + "</DateExpirate>");
                    strBuilder.AppendLine("<PagesBoth>" + objectQuota.PagesBoth.ToString(CultureInfo.InvariantCulture) + "</PagesBoth>");
                    strBuilder.AppendLine("<PagesMono>" + objectQuota.PagesMono.ToString(CultureInfo.InvariantCulture) + "</PagesMono>");
                    strBuilder.AppendLine("<PagesColor>" + objectQuota.PagesColor.ToString(CultureInfo.InvariantCulture) + "</PagesColor>");
                    strBuilder.AppendLine("<PagesValue>" + objectQuota.PagesValue.ToString(CultureInfo.InvariantCulture) + "</PagesValue>");
                    strBuilder.AppendLine("</Accounts>");
                }
            }

            strBuilder.AppendLine("</ObjectsUsersQuotasList>");
            strBuilder.AppendLine("</XMLSync>");

            //Faz o escape characters para o editor VS XML
            string contentCoded = strBuilder.ToString().Replace("&", "&amp;");
            // Code page 28591 is ISO-8859-1. Characters outside it are replaced by "?" under the
            // default encoder fallback. The string encoded is whatever Manager.SetDataFile returns
            // for the GZip/no-cryptography pair.
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(Manager.SetDataFile(contentCoded, CompressionMethod.cmpGZipStream, CryptographyMethod.crtNone));

            // The directory is created only when Folder is set. The file itself still goes to
            // _fullPathXML.
            if(!String.IsNullOrEmpty(this.Folder) && !Directory.Exists(this.Folder))
                Directory.CreateDirectory(Folder);

            // File.Create replaces any existing file. WriteThrough asks the system to pass writes
            // straight to disk.
            FileStream fileStream = File.Create(this._fullPathXML, bytes.Length, FileOptions.WriteThrough);
            fileStream.Write(bytes, 0, bytes.Length);

            try {
                fileStream.Flush();
                fileStream.Close();
            }
            finally {
                fileStream = null;
            }
        }

        /// <summary>
        /// Retorna o conteúdo de certa tag do XML.
        /// </summary>
        /// <param name="contentsXml">String contendo o conteúdo dos dados</param>
        /// <param name="valueTag">String contendo o nome da tag do XML</param>
        /// <returns>Retorna o conteúdo da tag do XML</returns>
        private static string GetTagValue(string contentsXml, string valueTag) {
            // Parses the given text into its own document and returns the inner text of the first
            // descendant with the tag name. If nothing matches, it returns the XPath string built
            // below, not an empty value.
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities.
            xmldoc.XmlResolver = null;
            string selectsnStr = String.Format("descendant::{0}", valueTag);
            xmldoc.LoadXml(contentsXml);
            XmlNode nodeNameProduct = xmldoc.SelectSingleNode(selectsnStr);
            if(nodeNameProduct != null)
                selectsnStr = nodeNameProduct.InnerText;

            return selectsnStr;
        }

        /// <summary>
        /// Retorna valor de bloco do XML.
        /// </summary>
        /// <param name="blockName">String contendo o nome do bloco do XML</param>
        /// <returns>Retorna o valor do bloco do XML</returns>
        private string GetBlock(string blockName) {
                // Looks only at direct children of _root and returns the first match's text. A
                // missing element throws a NullReferenceException.
                return this._root.Element(blockName).Value;
        }

        /// <summary>
        /// Same text scan as the three-argument overload, with the ID discarded.
        /// </summary>
        private string GetBlock(string blockName, string buffer) {
            string result = "";

            return this.GetBlock(blockName, buffer, ref result);
        }

        /// <summary>
        /// Scans raw text instead of parsed XML. For buffer `&lt;User ID="7"&gt;abc&lt;/User&gt;`
        /// and blockName "User", the opening tag ends at index 12, so i becomes 13. ID becomes "7"
        /// once the prefix and the closing quote-bracket are stripped. The close tag starts at 16,
        /// so the result is "abc". An empty or all-space buffer gives "". The first closing tag in
        /// the buffer ends the block.
        /// </summary>
        private string GetBlock(string blockName, string buffer, ref string ID) {
            string result = "";

            int i, k, j;
            if(buffer.Trim().Length != 0) {
                i = buffer.IndexOf("<" + blockName);
                if(i != -1) {
                    j = i;
                    i = buffer.IndexOf(">", i) + 1;
                    // IndexOf returns -1 when no ">" exists, so i == 0 means the opening tag never
                    // closes and nothing is read.
                    if(i != 0) {
                        k = i;
                        string strID = buffer.Substring(j, k - j);
                        // If the opening tag has no ID attribute, neither Replace matches and ID
                        // ends up as the raw tag text, such as "<User>".
                        ID = strID.Replace("<" + blockName + " ID=\"", "");
                        ID = ID.Replace("\">", "");
                        j = buffer.IndexOf("</" + blockName + ">");
                        // Without a closing tag, result stays empty, while ID has already been
                        // set.
                        if(j != -1) {
                            result = buffer.Substring(i, j - i);
                        }
                    }
                }
            }

            return result;
        }
        #endregion 
	}
}
