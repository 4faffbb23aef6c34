/*
 * Holds an alias file as three linked tables: XMLSync at the top, Accounts under it and Account
 * rows under that. Each table class creates its typed rows through NewRowFromBuilder, and that is
 * what makes every cast to a row type or row array valid. The parent keys are auto-increment ids,
 * and the child tables carry copies of them. The DataSet constructor adds the tables before the
 * relations that join those columns. Parent and child rows are reached through the relation names
 * given in that constructor, which the row classes look up again.
 */
using System;
using System.Data;

namespace JalvaTec.tormeTro.Common.Metadata.AliasesData.AliasesData
{
    /// <summary>
    /// Typed DataSet of an .ald file: XMLSync (Name attribute and EnterpriseKey) holds Accounts,
    /// which holds the Account rows. The nesting is kept through hidden id columns, so GetXml and
    /// ReadXml write and read the elements inside one another.
    /// </summary>
    public class AliasesData : DataSet
    {
        private XMLSyncDataTable _tableXMLSync;
        private AccountsDataTable _tableAccounts;
        private AccountDataTable _tableAccount;
        private DataRelation _relationXMLSync_Accounts;
        private DataRelation _relationAccounts_Account;

        /// <summary>
        /// Tables must be added first, since Relations.Add refuses columns whose tables are not in
        /// this DataSet.
        /// </summary>
        public AliasesData()
        {
            DataSetName = "AliasesData";

            _tableXMLSync = new XMLSyncDataTable();
            _tableAccounts = new AccountsDataTable();
            _tableAccount = new AccountDataTable();
            Tables.Add(_tableXMLSync);
            Tables.Add(_tableAccounts);
            Tables.Add(_tableAccount);

            // Nested makes the XML write each Accounts element inside the XMLSync element whose
            // XMLSync_Id it holds: an XMLSync row with id 0 and an Accounts row with XMLSync_Id 0
            // give Accounts inside XMLSync.
            _relationXMLSync_Accounts = new DataRelation("XMLSync_Accounts", _tableXMLSync.XMLSync_IdColumn, _tableAccounts.XMLSync_IdColumn);
            _relationXMLSync_Accounts.Nested = true;
            Relations.Add(_relationXMLSync_Accounts);

            // The relation names here are looked up again by the row classes, so renaming one
            // means renaming those lookups too.
            _relationAccounts_Account = new DataRelation("Accounts_Account", _tableAccounts.Accounts_IdColumn, _tableAccount.Accounts_IdColumn);
            _relationAccounts_Account.Nested = true;
            Relations.Add(_relationAccounts_Account);
        }

        public XMLSyncDataTable XMLSync
        {
            get { return _tableXMLSync; }
        }

        public AccountsDataTable Accounts
        {
            get { return _tableAccounts; }
        }

        public AccountDataTable Account
        {
            get { return _tableAccount; }
        }

        /// <summary>
        /// Adds the hidden auto-numbered key that links a table to its nested children.
        /// </summary>
        private static DataColumn AddIdColumn(DataTable table, string name, bool isKey)
        {
            // Hidden mapping keeps the id from appearing as an element or attribute of the row,
            // and the nesting conveys the link instead.
            DataColumn column = new DataColumn(name, typeof(int), null, MappingType.Hidden);
            // Only the owning table's key counts up and is unique; a child's copy may repeat,
            // since many children share one parent.
            if (isKey)
            {
                column.AutoIncrement = true;
                column.AllowDBNull = false;
                column.Unique = true;
            }
            table.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Reads a string column the way generated typed rows do: DBNull raises
        /// StrongTypingException.
        /// </summary>
        private static string GetString(DataRow row, DataColumn column)
        {
            // The cast fails when the stored value is DBNull, and that is the case turned into
            // StrongTypingException.
            try
            {
                return (string)row[column];
            }
            catch (InvalidCastException e)
            {
                throw new StrongTypingException("The value for column '" + column.ColumnName + "' in table '" + row.Table.TableName + "' is DBNull.", e);
            }
        }

        #region XMLSync

        public class XMLSyncDataTable : DataTable
        {
            private DataColumn _columnName;
            private DataColumn _columnEnterpriseKey;
            private DataColumn _columnXMLSync_Id;

            public XMLSyncDataTable() : base("XMLSync")
            {
                // Name is written as an attribute of the XMLSync element, while EnterpriseKey is
                // written as a child element.
                _columnName = new DataColumn("Name", typeof(string), null, MappingType.Attribute);
                Columns.Add(_columnName);
                _columnEnterpriseKey = new DataColumn("EnterpriseKey", typeof(string), null, MappingType.Element);
                Columns.Add(_columnEnterpriseKey);
                _columnXMLSync_Id = AddIdColumn(this, "XMLSync_Id", true);
            }

            public DataColumn NameColumn { get { return _columnName; } }
            public DataColumn EnterpriseKeyColumn { get { return _columnEnterpriseKey; } }
            public DataColumn XMLSync_IdColumn { get { return _columnXMLSync_Id; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder below builds every row of this table.
            /// </summary>
            public XMLSyncRow this[int index]
            {
                get { return (XMLSyncRow)Rows[index]; }
            }

            public XMLSyncRow NewXMLSyncRow()
            {
                return (XMLSyncRow)NewRow();
            }

            public void AddXMLSyncRow(XMLSyncRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// XMLSync_Id is left to the auto-increment column, so callers give only the two data
            /// values.
            /// </summary>
            public XMLSyncRow AddXMLSyncRow(string Name, string EnterpriseKey)
            {
                XMLSyncRow row = NewXMLSyncRow();
                row.Name = Name;
                row.EnterpriseKey = EnterpriseKey;
                Rows.Add(row);
                return row;
            }

            /// <summary>
            /// DataTable calls this when it needs a fresh table of the same kind, so a copy stays
            /// typed.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new XMLSyncDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new XMLSyncRow(builder);
            }

            /// <summary>
            /// The table builds its row arrays with this type, which lets GetChildRows results in a
            /// parent row be cast to XMLSyncRow[].
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(XMLSyncRow);
            }
        }

        public class XMLSyncRow : DataRow
        {
            private XMLSyncDataTable _table;

            internal XMLSyncRow(DataRowBuilder builder) : base(builder)
            {
                // The cast holds because only XMLSyncDataTable.NewRowFromBuilder creates this row
                // type.
                _table = (XMLSyncDataTable)Table;
            }

            public string Name
            {
                // The getter throws when the column is DBNull.
                get { return GetString(this, _table.NameColumn); }
                set { this[_table.NameColumn] = value; }
            }

            public string EnterpriseKey
            {
                get { return GetString(this, _table.EnterpriseKeyColumn); }
                set { this[_table.EnterpriseKeyColumn] = value; }
            }

            public AccountsRow[] GetAccountsRows()
            {
                // This returns an empty array when no Accounts row carries this row's XMLSync_Id.
                return (AccountsRow[])GetChildRows(Table.ChildRelations["XMLSync_Accounts"]);
            }
        }

        #endregion

        #region Accounts

        public class AccountsDataTable : DataTable
        {
            private DataColumn _columnAccounts_Id;
            private DataColumn _columnXMLSync_Id;

            /// <summary>
            /// The table has no data columns, so an Accounts element only wraps the Account
            /// elements under one XMLSync.
            /// </summary>
            public AccountsDataTable() : base("Accounts")
            {
                _columnAccounts_Id = AddIdColumn(this, "Accounts_Id", true);
                // This column holds the parent's XMLSync_Id and is filled through the relation,
                // for instance by the XMLSyncRow setter.
                _columnXMLSync_Id = AddIdColumn(this, "XMLSync_Id", false);
            }

            public DataColumn Accounts_IdColumn { get { return _columnAccounts_Id; } }
            public DataColumn XMLSync_IdColumn { get { return _columnXMLSync_Id; } }

            public AccountsRow this[int index]
            {
                get { return (AccountsRow)Rows[index]; }
            }

            public AccountsRow NewAccountsRow()
            {
                return (AccountsRow)NewRow();
            }

            public void AddAccountsRow(AccountsRow row)
            {
                Rows.Add(row);
            }

            protected override DataTable CreateInstance()
            {
                return new AccountsDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AccountsRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(AccountsRow);
            }
        }

        public class AccountsRow : DataRow
        {
            /// <summary>
            /// The row keeps no table field because it has no data columns to reach.
            /// </summary>
            internal AccountsRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// The getter returns null when no XMLSync row has a matching id; the setter copies the
            /// parent's key into this row.
            /// </summary>
            public XMLSyncRow XMLSyncRow
            {
                get { return (XMLSyncRow)GetParentRow(Table.ParentRelations["XMLSync_Accounts"]); }
                set { SetParentRow(value, Table.ParentRelations["XMLSync_Accounts"]); }
            }

            /// <summary>
            /// The child table's GetRowType makes the returned array an AccountRow array, so the
            /// cast holds.
            /// </summary>
            public AccountRow[] GetAccountRows()
            {
                return (AccountRow[])GetChildRows(Table.ChildRelations["Accounts_Account"]);
            }
        }

        #endregion

        #region Account

        public class AccountDataTable : DataTable
        {
            private DataColumn _columnMainDomainName;
            private DataColumn _columnMainLogonName;
            private DataColumn _columnMainFullName;
            private DataColumn _columnSlaveDomainName;
            private DataColumn _columnSlaveLogonName;
            private DataColumn _columnAccounts_Id;

            public AccountDataTable() : base("Account")
            {
                // Columns added this way use element mapping, so each field becomes a child
                // element of Account.
                _columnMainDomainName = Columns.Add("MainDomainName", typeof(string));
                _columnMainLogonName = Columns.Add("MainLogonName", typeof(string));
                _columnMainFullName = Columns.Add("MainFullName", typeof(string));
                _columnSlaveDomainName = Columns.Add("SlaveDomainName", typeof(string));
                _columnSlaveLogonName = Columns.Add("SlaveLogonName", typeof(string));
                // The link column is added last, after the five data columns.
                _columnAccounts_Id = AddIdColumn(this, "Accounts_Id", false);
            }

            public DataColumn MainDomainNameColumn { get { return _columnMainDomainName; } }
            public DataColumn MainLogonNameColumn { get { return _columnMainLogonName; } }
            public DataColumn MainFullNameColumn { get { return _columnMainFullName; } }
            public DataColumn SlaveDomainNameColumn { get { return _columnSlaveDomainName; } }
            public DataColumn SlaveLogonNameColumn { get { return _columnSlaveLogonName; } }
            public DataColumn Accounts_IdColumn { get { return _columnAccounts_Id; } }

            public AccountRow this[int index]
            {
                get { return (AccountRow)Rows[index]; }
            }

            public AccountRow NewAccountRow()
            {
                return (AccountRow)NewRow();
            }

            public void AddAccountRow(AccountRow row)
            {
                Rows.Add(row);
            }

            protected override DataTable CreateInstance()
            {
                return new AccountDataTable();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new AccountRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(AccountRow);
            }
        }

        public class AccountRow : DataRow
        {
            private AccountDataTable _table;

            internal AccountRow(DataRowBuilder builder) : base(builder)
            {
                // The typed table is cached so the properties can reach their columns without a
                // cast each time.
                _table = (AccountDataTable)Table;
            }

            public string MainDomainName
            {
                // Each getter throws StrongTypingException when its column holds DBNull, so a
                // caller reading an optional field must expect that.
                get { return GetString(this, _table.MainDomainNameColumn); }
                set { this[_table.MainDomainNameColumn] = value; }
            }

            public string MainLogonName
            {
                get { return GetString(this, _table.MainLogonNameColumn); }
                set { this[_table.MainLogonNameColumn] = value; }
            }

            public string MainFullName
            {
                get { return GetString(this, _table.MainFullNameColumn); }
                set { this[_table.MainFullNameColumn] = value; }
            }

            public string SlaveDomainName
            {
                get { return GetString(this, _table.SlaveDomainNameColumn); }
                set { this[_table.SlaveDomainNameColumn] = value; }
            }

            public string SlaveLogonName
            {
                get { return GetString(this, _table.SlaveLogonNameColumn); }
                set { this[_table.SlaveLogonNameColumn] = value; }
            }

            public AccountsRow AccountsRow
            {
                // Going up from an account takes two steps, AccountsRow then XMLSyncRow, and
                // either step is null if no parent matches.
                get { return (AccountsRow)GetParentRow(Table.ParentRelations["Accounts_Account"]); }
                set { SetParentRow(value, Table.ParentRelations["Accounts_Account"]); }
            }
        }

        #endregion
    }
}
