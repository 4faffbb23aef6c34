/*
 * Reads and writes one sync package holding account, group and user synchronization data as JSON.
 * The file name, parsed by FileLogInfo, supplies the compression and cryptography methods and the
 * sync type. Reading undoes those methods through Manager.GetDataFile before deserializing, and
 * writing serializes and then applies them through Manager.SetDataFile. Both directions share one
 * static settings object, so references written as ids on save are resolved on load. Content,
 * FileName and SyncType are excluded from JSON and are filled in from the file after loading.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using Newtonsoft.Json;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.UsersSync
{
    public class Nsu
    {
        private int _version;
        private string _enterpriseKey;
        private DateTime _createdDate;
        private int _hostID;
        private bool _keepHistoric;
        private SynchronizationData<Account> _accountsSyncronization;
        private SynchronizationData<Group> _groupsSyncronization;
        private SynchronizationData<User> _usersSyncronization;

        private string _content;
        private string _fileName;
        private SynchronizationType _syncType;

        /// <summary>
        /// A new package starts at version 1, stamped with local time, with three empty
        /// synchronization sets so callers can add items without null checks.
        /// </summary>
        public Nsu()
        {
            _content = string.Empty;
            _version = 1;
            _createdDate = DateTime.Now;
            _accountsSyncronization = new SynchronizationData<Account>();
            _groupsSyncronization = new SynchronizationData<Group>();
            _usersSyncronization = new SynchronizationData<User>();
        }

        [JsonIgnore]
        public SynchronizationType SyncType { get { return _syncType; } set { _syncType = value; } }
        [JsonIgnore]
        public string Content { get { return _content; } }
        [JsonIgnore]
        public string FileName { get { return _fileName; } }
        /// <summary>
        /// With no setter, deserialization leaves this at the constructor's value of 1.
        /// </summary>
        [JsonProperty("version")]
        public int Version { get { return _version; } }
        [JsonProperty("eKey")]
        public string EnterpriseKey { get { return _enterpriseKey; } set { _enterpriseKey = value; } }
        [JsonProperty("cDate")]
        public DateTime CreatedDate { get { return _createdDate; } set { _createdDate = value; } }
        /// <summary>
        /// Properties without JsonProperty are written under their C# names.
        /// </summary>
        public bool KeepHistoric { get { return _keepHistoric; } set { _keepHistoric = value; } }
        public SynchronizationData<Account> AccountsSynchronization { get { return _accountsSyncronization; } set { _accountsSyncronization = value; } }
        public SynchronizationData<Group> GroupsSynchronization { get { return _groupsSyncronization; } set { _groupsSyncronization = value; } }
        public SynchronizationData<User> UsersSynchronization { get { return _usersSyncronization; } set { _usersSyncronization = value; } }

        /// <summary>
        /// Refreshes Content from the current state; unlike Write, the text is plain JSON with no
        /// compression or encryption applied.
        /// </summary>
        public void LoadContent()
        {
            _content = JsonConvert.SerializeObject(this, _jsonSettings);
        }

        //Methods
        public static Nsu GetNsu(string fullPathFile)
        {
            FileInfo file = new FileInfo(fullPathFile);
            FileLogInfo fi = new FileLogInfo(file.Name);
            // The true flag goes with a path here, while the other overload passes the file text
            // with false.
            string fileContent = Common.Metadata.General.Manager.GetDataFile(fullPathFile, true, fi.CompMethod, fi.CryptoMethod);
            Nsu nsu = JsonConvert.DeserializeObject<Nsu>(fileContent, _jsonSettings);
            nsu._content = fileContent;
            nsu._fileName = file.Name;
            nsu._syncType = fi.SyncType;
            return nsu;
        }

        public static Nsu GetNsu(string fileName, string fileContent)
        {
            FileLogInfo fi = new FileLogInfo(fileName);
            string content = Common.Metadata.General.Manager.GetDataFile(fileContent, false, fi.CompMethod, fi.CryptoMethod);
            Nsu nsu = JsonConvert.DeserializeObject<Nsu>(content, _jsonSettings);
            nsu._content = content;
            nsu._fileName = fileName;
            nsu._syncType = fi.SyncType;
            return nsu;
        }

        public static string Write(Nsu nsu, string folderPath, SynchronizationType type, string ipAddress, DateTime dt,
            CompressionMethod comp, CryptographyMethod cryp)
        {
            FileLogInfo fileInfo = new FileLogInfo(type, ipAddress, dt, comp, cryp);
            Write(nsu, folderPath, fileInfo);
            // Returns the same folder-plus-name path that the called overload builds, joined with
            // a backslash.
            return folderPath + @"\" + fileInfo.Name;
        }

        public static string Write(Nsu nsu, string folderPath, FileLogInfo fi)
        {
            string content = JsonConvert.SerializeObject(nsu, _jsonSettings);
            content = Common.Metadata.General.Manager.SetDataFile(content, fi.CompMethod, fi.CryptoMethod);
            // WriteThrough requests that writes go straight to disk, and the buffer size is set to
            // the string length.
            FileStream file = File.Create(folderPath + @"\" + fi.Name, content.Length, FileOptions.WriteThrough);
            // The byte count passed is the string length, so the write relies on the encoding
            // giving one byte per character.
            file.Write(Encoding.GetEncoding(28591).GetBytes(content), 0, content.Length);
            file.Close();
            return folderPath + @"\" + fi.Name;
        }


        /// <summary>
        /// PreserveReferencesHandling.Objects writes each object once with an id and later
        /// occurrences as references, so an account shared by several users or used as a parent is
        /// not repeated.
        /// </summary>
        private static JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            Culture = CultureInfo.InvariantCulture,
            Formatting = Formatting.None,
            PreserveReferencesHandling = PreserveReferencesHandling.Objects
        };

    }
}
