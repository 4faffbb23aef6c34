/*
 * Turns the lists of one import into an XML document in memory and writes it to disk. WriteFile
 * builds the document with an XmlWriter over a StringBuilder that already holds the declaration.
 * It writes a fixed ROOT/UserImporter envelope, the header values and then one section per list,
 * and WriteIDs writes each nested list of IDs. The finished text goes with the file's compression
 * and encryption methods to Manager.SetDataFile, and that result is encoded as ISO-8859-1 and
 * written to FullPath. Set FileASDName and fill the lists before calling WriteFile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using JalvaTec.tormeTro.Common.Metadata.General;

namespace JalvaTec.tormeTro.Common.Metadata.UserImporter
{
    /// <summary>
    /// Writes a user import file (.nui): the header values, then the domains, accounts, groups,
    /// users and selectable accounts of one import, linked by their IDs. The compression and
    /// encryption come from the file name (<see cref="FileASDInfo"/>).
    /// </summary>
    public class UserImporterManager
    {
        /// <summary>
        /// Put by hand at the start of the builder, so the file carries one declaration, and it
        /// names the same ISO-8859-1 encoding used for the bytes written at the end.
        /// </summary>
        private const string Header = "<?xml version=\"1.0\" encoding=\"ISO-8859-1\" standalone=\"yes\"?>";

        public UserImporterManager()
        {
            // Version has a private setter and nothing in this class changes it, so every file
            // written says 1.
            Version = 1;
            EnterpriseKey = string.Empty;
            CreatedDate = DateTime.Now;
            AHB = AccountsHistoryBehavior.NoHistory;
            DomainsList = new List<Domain>();
            AccountsList = new List<Account>();
            GroupsList = new List<Group>();
            UsersList = new List<User>();
            SelectablesAccountsList = new List<SelectableAccount>();
        }

        public int Version { get; private set; }

        public string EnterpriseKey { get; set; }

        public DateTime CreatedDate { get; set; }

        public AccountsHistoryBehavior AHB { get; set; }

        /// <summary>
        /// Name made by <see cref="FileASDInfo.Generate"/>.
        /// </summary>
        public string FileASDName { get; set; }

        public string Folder { get; set; }

        public string FullPath
        {
            // A null Folder leaves just the file name, which then resolves against the current
            // directory; FileASDName must be set, since Path.Combine rejects null.
            get { return Path.Combine(Folder ?? string.Empty, FileASDName); }
        }

        public List<Domain> DomainsList { get; set; }

        public List<Account> AccountsList { get; set; }

        public List<Group> GroupsList { get; set; }

        public List<User> UsersList { get; set; }

        public List<SelectableAccount> SelectablesAccountsList { get; set; }

        /// <summary>
        /// Writes the file at <see cref="FullPath"/>, replacing one of that name.
        /// </summary>
        public void WriteFile()
        {
            FileASDInfo info = new FileASDInfo(FileASDName);
            StringBuilder content = new StringBuilder(Header);
            // The header is already in the builder, so the writer must add no declaration of its
            // own; it appends its output after that text.
            XmlWriterSettings settings = new XmlWriterSettings { OmitXmlDeclaration = true, ConformanceLevel = ConformanceLevel.Fragment };
            using (XmlWriter xml = XmlWriter.Create(content, settings))
            {
                xml.WriteStartElement("ROOT");
                xml.WriteStartElement("UserImporter");
                xml.WriteElementString("Version", Version.ToString());
                xml.WriteElementString("EnterpriseKey", EnterpriseKey ?? string.Empty);
                // The fixed pattern and invariant culture give year-month-day and then 24-hour
                // time, the same on every machine whatever its regional settings.
                xml.WriteElementString("CreatedDate", CreatedDate.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
                // Writes the enum member's name, such as NoHistory for the default.
                xml.WriteElementString("AccountsHistoryBehavior", AHB.ToString());

                xml.WriteStartElement("DomainsList");
                foreach (Domain domain in DomainsList)
                {
                    xml.WriteStartElement("Domain");
                    xml.WriteElementString("DomainID", domain.DomainID.ToString());
                    xml.WriteElementString("DomainName", domain.DomainName ?? string.Empty);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();

                xml.WriteStartElement("AccountsList");
                foreach (Account account in AccountsList)
                {
                    xml.WriteStartElement("Account");
                    xml.WriteElementString("AccountID", account.AccountID.ToString());
                    xml.WriteElementString("DomainID", account.DomainID.ToString());
                    xml.WriteElementString("Name", account.Name ?? string.Empty);
                    xml.WriteElementString("Code", account.Code ?? string.Empty);
                    xml.WriteElementString("AccountIdParent", account.AccountIdParent.ToString());
                    // Each account lists its managers by UserID, the IDs the users section writes
                    // under ID.
                    WriteIDs(xml, "ManagerList", "UserID", account.ManagerList);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();

                xml.WriteStartElement("GroupsList");
                foreach (Group group in GroupsList)
                {
                    xml.WriteStartElement("Group");
                    xml.WriteElementString("GroupID", group.GroupID.ToString());
                    xml.WriteElementString("GroupName", group.GroupName ?? string.Empty);
                    xml.WriteElementString("DomainID", group.DomainID.ToString());
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();

                xml.WriteStartElement("UsersList");
                foreach (User user in UsersList)
                {
                    xml.WriteStartElement("User");
                    xml.WriteElementString("ID", user.ID.ToString());
                    xml.WriteElementString("Logon", user.Logon ?? string.Empty);
                    xml.WriteElementString("DomainID", user.DomainID.ToString());
                    xml.WriteElementString("FullName", user.FullName ?? string.Empty);
                    xml.WriteElementString("Email", user.Email ?? string.Empty);
                    xml.WriteElementString("AccountID", user.AccountID.ToString());
                    WriteIDs(xml, "GroupsList", "GroupID", user.GroupsList);
                    WriteIDs(xml, "ManagedAccounts", "AccountID", user.ManagedAccounts);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();

                xml.WriteStartElement("SelectableAccountsList");
                foreach (SelectableAccount selectable in SelectablesAccountsList)
                {
                    xml.WriteStartElement("SelectableAccount");
                    xml.WriteElementString("UserID", selectable.UserID.ToString());
                    WriteIDs(xml, "AllowedAccountsList", "AccountID", selectable.AllowedAccountsList);
                    WriteIDs(xml, "DeniedAccountsList", "AccountID", selectable.DeniedAccountsList);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();

                // Closes UserImporter and then ROOT. The builder holds the whole document only
                // once the using block disposes and flushes the writer, which is why the text is
                // read after the block.
                xml.WriteEndElement();
                xml.WriteEndElement();
            }

            // Code page 28591 is ISO-8859-1, the encoding the header declares.
            byte[] bytes = Encoding.GetEncoding(28591).GetBytes(Manager.SetDataFile(content.ToString(), info.CompMethod, info.CryptoMethod));
            // Replaces any file of that name. The buffer size must be positive, hence at least 1
            // for an empty result. WriteThrough asks the system to pass the writes through its
            // cache to the disk.
            using (FileStream file = File.Create(FullPath, Math.Max(bytes.Length, 1), FileOptions.WriteThrough))
            {
                file.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Always writes the list element, so an empty list still appears as an empty element; for
        /// example, ids 3 and 7 with GroupsList and GroupID give a GroupsList holding two GroupID
        /// elements, 3 and 7.
        /// </summary>
        private static void WriteIDs(XmlWriter xml, string listName, string itemName, List<int> ids)
        {
            xml.WriteStartElement(listName);
            // A null list is written like an empty one; the top-level lists in WriteFile have no
            // such check and must not be null.
            if (ids != null)
            {
                foreach (int id in ids)
                {
                    xml.WriteElementString(itemName, id.ToString());
                }
            }
            xml.WriteEndElement();
        }
    }
}
