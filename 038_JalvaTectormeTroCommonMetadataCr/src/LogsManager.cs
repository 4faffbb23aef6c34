/*
 * Reads and writes an encoded credential import file whose XML holds import settings and a list of
 * Credential records. Both non-default constructors first build a FileLogInfo from the file name.
 * They use its compression and crypto methods to decode the data through Manager.GetDataFile, then
 * parse the XML into the header fields, sync flags and CredentialList. WriteFile goes the other
 * way: it rebuilds the same tags from the current state, encodes them with the same FileLogInfo
 * methods and writes the result to FullPath. An instance from the parameterless constructor has no
 * FileLogInfo, so Filename must be set before WriteFile.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using JalvaTec.tormeTro.Common.Metadata.General;
using Pollux.Parser;

namespace JalvaTec.tormeTro.Common.Metadata.CredentialsImporter
{
    public class LogsManager
    {
        #region Constants
        /// <summary>
        /// Process and WriteFile share these tag names, so a file written here is read back under
        /// the same names.
        /// </summary>
        private const string TagIsSyncPIN = "IsSyncPIN";
        private const string TagIsSyncPhysicalAccess = "IsSyncPhysicalAccess";
        private const string TagIsSyncSecurePIN = "IsSyncSecurePIN";
        private const string TagIsSynchrony = "IsSynchrony";
        private const string TagIsSynchronyPassword = "IsSynchronyPassword";
        /// <summary>
        /// Declares ISO-8859-1, which matches code page 28591 used when WriteFile turns the encoded
        /// text into bytes.
        /// </summary>
        private const string Header = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>";
        #endregion Constants

        /// <summary>
        /// Built from the file name, this object supplies CompMethod and CryptoMethod for both
        /// decoding and encoding.
        /// </summary>
        private FileLogInfo _fileLogInfo;
        /// <summary>
        /// Holds the decoded XML that Process parses.
        /// </summary>
        private StringBuilder _fileContent;
        private XmlManipulation _xman;
        
        private int _version;
        private string _enterpriseKey;
        private DateTime _createdDate;
        private List<Credential> _credentialList;

        private string _folder;
        private string _filename;
        private string _contentXML;
        private bool _syncPhysicalAccess;
        private bool _syncPIN;
        private bool _syncSecurePIN;
        private bool _syncPassword;
        private bool _isSinchronizeImportation;
        private bool _isIncrement;
        private bool _isSynchrony;

        /// <summary>
        /// Starts an empty log with version 1 and the current time as creation date. Folder and
        /// Filename must still be set before WriteFile can build FullPath and encode.
        /// </summary>
        public LogsManager()
        {
            _fileLogInfo = null;
            _fileContent = new StringBuilder(204800);
            _version = 1;
            _enterpriseKey = string.Empty;
            _createdDate = DateTime.Now;
            _credentialList = new List<Credential>();
        }

        /// <summary>
        /// Passes an empty file name, which selects the path mode of the two-argument constructor.
        /// </summary>
        public LogsManager(string filePath)
            : this(string.Empty, filePath)
        {
        }

        /// <summary>
        /// With an empty filename, sourceContent must be the path of an existing file, and the name
        /// and folder are taken from it. Otherwise sourceContent is the data itself and filename
        /// names it. Each stage wraps its exception in a new one that carries the file name.
        /// </summary>
        public LogsManager(string filename, string sourceContent)
        {
            _filename = filename;
            _fileContent = new StringBuilder(204800);

            // ignore is true only in path mode and is handed to GetDataFile together with
            // sourceContent.
            bool ignore = string.IsNullOrEmpty(_filename);
            if (ignore)
            {
                if (!File.Exists(sourceContent))
                {
                    throw new Exception("Caminho do arquivo inválido ou inexistente! Nome do arquivo: " + sourceContent);
                }

                FileInfo fileInfo = new FileInfo(sourceContent);
                _filename = fileInfo.Name;

                // FileInfo.Directory can be null; in that case _folder is left unset.
                if (fileInfo.Directory != null) _folder = fileInfo.Directory.FullName;
            }
            else
            {
                if (string.IsNullOrEmpty(_filename) || string.IsNullOrEmpty(sourceContent))
                {
                    throw new Exception("LogName ou conteúdo da mensagem é inválido.");
                }
            }

            try
            {
                // This must succeed before decoding, because the compression and crypto methods
                // come from it.
                _fileLogInfo = new FileLogInfo(_filename);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao carregar informações referente ao nome do arquivo: " + _filename + ". Descrição: " + ex.Message + ". Stacktrace: " + ex.StackTrace);
            }

            try
            {
                // Clears the buffer before appending. _contentXML keeps the decoded text for the
                // ContentXML property.
                _fileContent.Remove(0, _fileContent.Length);
                _fileContent.Append(Manager.GetDataFile(sourceContent, ignore, _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod));
                _contentXML = _fileContent.ToString();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao descriptografar arquivo: " + _filename + ". Descrição: " + ex.Message);
            }

            try
            {
                // Parsing runs inside the constructor, so a malformed file makes construction
                // throw instead of returning a half-filled instance.
                Process();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao processar arquivo " + _filename + ". Descrição: " + ex.Message + ". Stacktrace: " + ex.StackTrace);
            }
        }

        #region Properties
        public int Version
        {
            get { return _version; }
        }

        public string EnterpriseKey
        {
            get {return _enterpriseKey;}
            set {_enterpriseKey = value;}
        }

        public DateTime CreatedDateTime
        {
            get { return _createdDate; }
            set { _createdDate = value; }
        }

        public string Folder
        {
            get { return _folder; }
            // A path to a directory that does not exist is ignored silently, and the old folder
            // stays.
            set
            {
                if (Directory.Exists(value))
                {
                    _folder = value;
                }
            }
        }

        public string Filename
        {
            get { return _filename; }
            // A name is stored only if FileLogInfo accepts it, and the file info is replaced at
            // the same time. A rejected name leaves both the name and the info unchanged.
            set
            {
                FileLogInfo fileLogInfo = null;
                try
                {
                    fileLogInfo = new FileLogInfo(value);
                }
                catch
                {
                    return;
                }
                _fileLogInfo = fileLogInfo;
                _filename = value;
            }
        }

        public string FullPath
        {
            get { return _folder + @"\" + _filename; }
        }

        public FileLogInfo FileLogInfo
        {
            get { return _fileLogInfo; }
            set { _fileLogInfo = value; }
        }

        public string ContentXML
        {
            get { return _contentXML; }
        }

        public List<Credential> CredentialList
        {
            get { return _credentialList; }
            set { _credentialList = value; }
        }

        public bool IsSyncPhysicalAccess
        {
            get { return _syncPhysicalAccess; }
            set { _syncPhysicalAccess = value; }
        }

        public bool IsSyncPIN
        {
            get { return _syncPIN; }
            set { _syncPIN = value; }
        }

        public bool IsSyncSecurePIN
        {
            get { return _syncSecurePIN; }
            set { _syncSecurePIN = value; }
        }

        public bool IsSynchrony
        {
            get { return _isSynchrony; }
            set { _isSynchrony = value; }
        }

        public bool IsSyncPassword
        {
            get { return _syncPassword; }
            set { _syncPassword = value; }
        }
        #endregion Properties

        /// <summary>
        /// Replaces CredentialList and fills the header fields and flags from the decoded XML.
        /// Version, EnterpriseKey and CreatedDate are read with IsSerialized on, and it is switched
        /// off before the flags and credentials are read.
        /// </summary>
        private void Process()
        {
            string xml = _fileContent.ToString();
            _credentialList = new List<Credential>();
            _xman = new XmlManipulation {IsSerialized = true};

            _xman.InitializeComponent();

            try
            {
                _version = Convert.ToInt32(_xman.TagSeek(xml, "Version"));
                // EnterpriseKey is optional: if its opening tag is absent, the key is empty and no
                // lookup is made.
                _enterpriseKey = xml.IndexOf("<EnterpriseKey>") > -1 ? _xman.TagSeek(xml, "EnterpriseKey") : string.Empty;
                // GetDate expects the date, a space, then the time, which is the layout
                // GetStringDate writes.
                _createdDate = GetDate(_xman.TagSeek(xml, "CreatedDate"));

                _xman.IsSerialized = false;

                // Each flag is false when its tag name does not occur, because && skips TagSeek
                // then. A present value goes through Convert.ToBoolean, so it must read as "True"
                // or "False" in any case.
                IsSyncPIN             = xml.IndexOf(TagIsSyncPIN) > -1                  && Convert.ToBoolean(_xman.TagSeek(xml, TagIsSyncPIN));
                IsSyncSecurePIN       = xml.IndexOf(TagIsSyncSecurePIN) > -1            && Convert.ToBoolean(_xman.TagSeek(xml, TagIsSyncSecurePIN));
                IsSyncPhysicalAccess  = xml.IndexOf(TagIsSyncPhysicalAccess) > -1       && Convert.ToBoolean(_xman.TagSeek(xml, TagIsSyncPhysicalAccess));
                IsSynchrony           = xml.IndexOf(TagIsSynchrony) > -1                && Convert.ToBoolean(_xman.TagSeek(xml, TagIsSynchrony));
                
                // This flag has no else branch, so when its tag is absent _syncPassword keeps its
                // current value.
                if (xml.IndexOf(TagIsSynchronyPassword) > -1)
                    _syncPassword = Convert.ToBoolean(_xman.TagSeek(xml, TagIsSynchronyPassword));

                // Opens a reader over the Credential elements inside CredentialsList. Each Read
                // below exposes one element's text in XMLResult, and the loop adds one Credential
                // per element.
                _xman.ExecuteXMLReaderWithAttribute(xml, "CredentialsList", "Credential");

                while (_xman.Read())
                {
                    Credential credential = new Credential();
                    credential.UserLogin = _xman.TagSeek(_xman.XMLResult, "UserLogin");
                    credential.UserFullName = _xman.TagSeek(_xman.XMLResult, "UserFullName");
                    credential.UserEmail = _xman.TagSeek(_xman.XMLResult, "UserEmail");

                    credential.CodePin = _xman.TagSeek(_xman.XMLResult, "CodePin");
                    // Without the secure PIN flag, CodePinSecurity keeps the empty default from
                    // the Credential constructor.
                    if (IsSyncSecurePIN)
                        credential.CodePinSecurity = _xman.TagSeek(_xman.XMLResult, "CodePinSecurity");

                    credential.PhysicalAccess = _xman.TagSeek(_xman.XMLResult, "PhysicalAccess");
                    credential.PhysicalAccessType = GetPhysicalAccessType(_xman.TagSeek(_xman.XMLResult, "PhysicalAccessType"));
                    // Convert.ToDateTime parses with the current culture, unlike the
                    // separator-driven parsing used for CreatedDate.
                    credential.PhysicalAccessExpirationDate = Convert.ToDateTime(_xman.TagSeek(_xman.XMLResult, "PhysicalAccessExpiredDay"));                    

                    // Password is optional per credential. It becomes an empty string when the
                    // word does not occur in the element text.
                    if (_xman.XMLResult.IndexOf("Password") > -1)
                        credential.Password = _xman.TagSeek(_xman.XMLResult, "Password");
                    else
                        credential.Password = "";

                    _credentialList.Add(credential);
                }
            }
            catch (Exception ex)
            {
                // Any parse failure, such as a bad number, date or boolean, is rethrown with its
                // message and stack trace appended.
                throw new Exception("Erro ao processar o XML! Descrição: " + ex.Message + "StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Matching ignores case, so "EXPIRABLE" maps to Expirable, and any other text falls back
        /// to Permanent.
        /// </summary>
        private PhysicalAccessType GetPhysicalAccessType(string p)
        {
            switch (p.ToLower())
            {
                case "permanent":
                    return PhysicalAccessType.Permanent;
                case "expirable":
                    return PhysicalAccessType.Expirable;
            }

            return PhysicalAccessType.Permanent;
        }

        /// <summary>
        /// Writes the header, flags and credentials under the same tag names Process reads, so the
        /// two-argument constructor can load the result.
        /// </summary>
        public void WriteFile()
        {
            StringBuilder fileContent = new StringBuilder(204800);

            fileContent.Append(Header);
            fileContent.Append("<ROOT>");
            fileContent.Append("<CredentialsImporter>");
            fileContent.Append(XMLManager.BuilElement("Version", _version.ToString(), false));
            fileContent.Append(XMLManager.BuilElement("EnterpriseKey", _enterpriseKey, false));
            fileContent.Append(XMLManager.BuilElement("CreatedDate", GetStringDate(_createdDate), false));
            fileContent.Append(XMLManager.BuilElement(TagIsSyncPhysicalAccess, IsSyncPhysicalAccess.ToString(), false));
            fileContent.Append(XMLManager.BuilElement(TagIsSyncPIN, IsSyncPIN.ToString(), false));
            fileContent.Append(XMLManager.BuilElement(TagIsSyncSecurePIN, IsSyncSecurePIN.ToString(), false));
            fileContent.Append(XMLManager.BuilElement(TagIsSynchrony, IsSynchrony.ToString(), false));
            fileContent.Append(XMLManager.BuilElement(TagIsSynchronyPassword, _syncPassword.ToString(), false));

            fileContent.Append("<CredentialsList>");
            fileContent.Append(XMLManager.BuildXMLCredentials(_credentialList));
            fileContent.Append("</CredentialsList>");

            fileContent.Append("</CredentialsImporter>");

            fileContent.Append("</ROOT>");

            // Encodes with the compression and crypto methods from _fileLogInfo, the same ones
            // decoding uses. _fileLogInfo must be set before this call.
            string encodedContent = Manager.SetDataFile(fileContent.ToString(), _fileLogInfo.CompMethod, _fileLogInfo.CryptoMethod);

            if (System.Diagnostics.Process.GetCurrentProcess().ProcessName.Contains("vshost"))
                File.WriteAllText(@"C:\xy.xml", encodedContent);

            // Code page 28591 is ISO-8859-1, matching the declared XML encoding.
            byte[] fileToWrite = Encoding.GetEncoding(28591).GetBytes(encodedContent);

            // File.Create replaces any existing file at FullPath. WriteThrough asks the system to
            // write through its cache to disk.
            FileStream fileToExport = File.Create(FullPath, fileToWrite.Length, FileOptions.WriteThrough);
            fileToExport.Write(fileToWrite, 0, fileToWrite.Length);

            try
            {
                fileToExport.Flush();
                fileToExport.Close();
            }
            finally
            {
                fileToExport = null;
            }
        }

        /// <summary>
        /// Produces zero-padded yyyy-MM-dd HH:mm:ss text that does not depend on culture, so
        /// GetDate can parse it back; 9:05:03 becomes "09:05:03".
        /// </summary>
        public static string GetStringDate(DateTime date)
        {
            return date.Year.ToString("0000") + "-" +
                 date.Month.ToString("00") + "-" +
                 date.Day.ToString("00") + " " +
                 date.Hour.ToString("00") + ":" +
                 date.Minute.ToString("00") + ":" +
                 date.Second.ToString("00");
        }

        /// <summary>
        /// Splits date and time at the space and reads both separators from the text itself. The
        /// character at index 4, right after a four-digit year, splits the date, and the one at
        /// index 2 splits the time. So "yyyy/MM/dd HH.mm.ss" parses as well as the dash-and-colon
        /// form, and missing or non-numeric parts throw.
        /// </summary>
        private static DateTime GetDate(string date) 
        {
            string[] date_time = date.Split(new[] {' '});
            char sechar = Convert.ToChar(date_time[0].Substring(4, 1));
            char chltime = Convert.ToChar(date_time[1].Substring(2, 1));
            string[] dtsplit = date_time[0].Split(new[] {sechar});
            string[] tisplit = date_time[1].Split(new[] {chltime});

            return new DateTime(Convert.ToInt32(dtsplit[0]), Convert.ToInt32(dtsplit[1]), Convert.ToInt32(dtsplit[2]), Convert.ToInt32(tisplit[0]), Convert.ToInt32(tisplit[1]), Convert.ToInt32(tisplit[2]));
        }
    }
}
