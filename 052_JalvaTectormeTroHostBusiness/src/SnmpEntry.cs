using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// An SNMP access profile (a row of SnmpEntries): the communities for v1/v2c, or the v3 user,
    /// passwords, digest and privacy protocol. Printers point at one by SnmpEntryID. Two entries
    /// are equal when they have the same Id, so lists loaded apart still match.
    /// </summary>
    [Serializable]
    public class SnmpEntry
    {
        public SnmpEntry()
        {
            Name = string.Empty;
            Version = SnmpVersion.Version2;
            CommunityRead = string.Empty;
            CommunityWrite = string.Empty;
            UserReadV3 = string.Empty;
            PassUserReadV3 = string.Empty;
            UserWriteV3 = string.Empty;
            PassUserWriteV3 = string.Empty;
            ContextNameV3 = string.Empty;
            PrivacyPassword = string.Empty;
            AuthenticationHashV3 = AuthenticationDigests.None;
            AuthenticationLevelV3 = PrivacyProtocols.None;
            // The defaults the schema gives existing rows (DB manager script version 4).
            Timeout = 3000;
            Retries = 3;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public SnmpVersion Version { get; set; }

        public string CommunityRead { get; set; }

        public string CommunityWrite { get; set; }

        public string UserReadV3 { get; set; }

        public string PassUserReadV3 { get; set; }

        public string UserWriteV3 { get; set; }

        public string PassUserWriteV3 { get; set; }

        public string ContextNameV3 { get; set; }

        public AuthenticationDigests AuthenticationHashV3 { get; set; }

        /// <summary>
        /// The v3 privacy protocol.
        /// </summary>
        public PrivacyProtocols AuthenticationLevelV3 { get; set; }

        public string PrivacyPassword { get; set; }

        /// <summary>
        /// Milliseconds to wait for an answer.
        /// </summary>
        public int Timeout { get; set; }

        public int Retries { get; set; }

        /// <summary>
        /// Set by the SNMP helper when it builds the v3 security for this entry.
        /// </summary>
        public bool UseAuthentication { get; set; }

        public bool UsePrivacy { get; set; }

        /// <summary>
        /// Pause before each v3 request; the monitor sets it from its settings on every device.
        /// </summary>
        public int SnmpV3WaitInterval { get; set; }

        /// <summary>
        /// Inserts a new entry (and takes its generated Id) or updates a stored one.
        /// </summary>
        public void Save()
        {
            SnmpEntriesDB snmpEntriesDB = new SnmpEntriesDB();

            if (Id == 0)
                Id = snmpEntriesDB.Insert(this);
            else
                snmpEntriesDB.Update(this);
        }

        /// <summary>
        /// True when a printer that is not removed still uses the entry.
        /// </summary>
        public bool InUse()
        {
            return new SnmpEntriesDB().InUse(Id);
        }

        /// <summary>
        /// Save for entries brought from elsewhere (a recovery file): one whose Id is stored here is
        /// updated; otherwise an entry of the same name takes it in, or it is inserted.
        /// </summary>
        public void SafeSave()
        {
            SnmpEntriesDB snmpEntriesDB = new SnmpEntriesDB();

            if (Id == 0 || snmpEntriesDB.Retrieve(Id) == null)
            {
                SnmpEntry sameName = snmpEntriesDB.Retrieve(Name);
                Id = sameName == null ? 0 : sameName.Id;
            }

            Save();
        }

        public override bool Equals(object obj)
        {
            SnmpEntry other = obj as SnmpEntry;
            return other != null && other.Id == Id;
        }

        public override int GetHashCode()
        {
            return Id;
        }

        /// <summary>
        /// The name, as lists and combo boxes show it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public static List<SnmpEntry> GetAllEntries()
        {
            return new SnmpEntriesDB().RetriveAll();
        }

        /// <summary>
        /// The v1/v2c entries, whose communities the discovery tries.
        /// </summary>
        public static List<SnmpEntry> GetAllSnmpCommunities()
        {
            return new SnmpEntriesDB().GetAllSnmpCommunities();
        }

        public static SnmpEntry GetSnmpEntry(int id)
        {
            return new SnmpEntriesDB().Retrieve(id);
        }

        public static SnmpEntry GetSnmpEntry(string name)
        {
            return new SnmpEntriesDB().Retrieve(name);
        }

        /// <summary>
        /// The first stored entry, or null when there is none.
        /// </summary>
        public static SnmpEntry GetDefault()
        {
            string id = new SnmpEntriesDB().RetriveDefault();
            return id == null ? null : GetSnmpEntry(Convert.ToInt32(id));
        }

        public static void Delete(int id)
        {
            new SnmpEntriesDB().Delete(id);
        }

        /// <summary>
        /// Deletes every entry but Settings.DefaultSnmpEntry; the printers must point at the
        /// default first (PrinterDevice.SetAllPrintersToDefaultSnmpEntry).
        /// </summary>
        public static void RemoveAllExceptDefault()
        {
            new SnmpEntriesDB().DeleteAllExceptDeafult(Settings.DefaultSnmpEntry);
        }
    }
}
