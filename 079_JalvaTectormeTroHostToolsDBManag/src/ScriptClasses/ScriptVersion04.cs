/*
 * Numbered upgrade steps for the main database. Each step takes its provider from the DataManager
 * singleton in its constructor. Its Execute runs that step's table and column changes and then
 * writes the step number into the DataBaseVersion row of Parameters, inserting the row when the
 * lookup returns null and updating it otherwise. The steps build on one another's schema: 07 drops
 * the table that 06 creates, 10 and 12 change the DomainsConnectionSettings table that 09 creates,
 * and 12 turns 10's SearchSettings table into a JSON column before dropping it. So each step
 * expects the tables of the earlier steps to exist.
 */
using System;
using System.Data;
using JalvaTec.Core.DataAccess;
using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcess;

namespace JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses
{
    /// <summary>
    /// Adds timeout and retry columns to SnmpEntries and records version 4.
    /// </summary>
    class ScriptVersion04 : IScriptBehavior
    {
        /// <summary>
        /// Provider taken from DataManager at construction and shared by all of this step's
        /// commands.
        /// </summary>
        DataBaseProvider _provider;

        public ScriptVersion04()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // The defaults are filled into rows that already exist, so every current SnmpEntries
            // row gets TimeOut 3000 and, on the next line, Retries 3.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Alter Table [SnmpEntries] ADD [TimeOut] int NOT NULL DEFAULT 3000");
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Alter Table [SnmpEntries] ADD [Retries] int NOT NULL DEFAULT 3");


            // If the lookup returns null, a DataBaseVersion row is inserted with '4'; otherwise
            // the existing row is updated to 4.
            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '4')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = 4 Where ParameterName = 'DatabaseVersion'");
            }
        }
    }

    /// <summary>
    /// Creates the DiscardSerialNumbers table and records version 6.
    /// </summary>
    class ScriptVersion06 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion06()
        {
            _provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // SerialNumber is the primary key, so the table holds each serial number at most once
            // and rejects a duplicate insert.
            string sqlTable = "CREATE TABLE [DiscardSerialNumbers] " +
                                    "([SerialNumber] nvarchar(255) PRIMARY KEY NOT NULL);";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sqlTable);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text,
                "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, 
                    "INSERT INTO Parameters VALUES ('DataBaseVersion', '6')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, 
                    "Update Parameters Set ParameterValue = 6 Where ParameterName = 'DatabaseVersion'");
            }
        }
    }

    /// <summary>
    /// Replaces DiscardSerialNumbers with DiscardRules and records version 7.
    /// </summary>
    class ScriptVersion07 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion07()
        {
            _provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // Rows in DiscardSerialNumbers are dropped with the table and are not copied into
            // DiscardRules.
            string sqlDeleteTable = "DROP TABLE [DiscardSerialNumbers];";

            // DiscardRules has no primary key, so the same value and type pair can be stored more
            // than once.
            string sqlTable = "CREATE TABLE [DiscardRules] " +
                                    "([DiscardRuleValue] nvarchar(1024) NOT NULL," +
                                    " [DiscardRuleType] int NOT NULL);";

            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sqlDeleteTable);
            DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sqlTable);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text,
                "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text,
                    "INSERT INTO Parameters VALUES ('DataBaseVersion', '7')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text,
                    "Update Parameters Set ParameterValue = 7 Where ParameterName = 'DatabaseVersion'");
            }
        }
    }

    /// <summary>
    /// Adds the PrivacyPassword column to SnmpEntries only when it is not there yet, then records
    /// version 8.
    /// </summary>
    public class ScriptVersion08 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion08()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // Returns one row with 1 when the column exists and no row when it is missing; the
            // null result from no row is what triggers the ALTER.
            string sqlVerificacao = "SELECT 1 FROM INFORMATION_SCHEMA.COLUMNS WHERE Table_Name = 'SnmpEntries' AND Column_Name = 'PrivacyPassword'";
            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, sqlVerificacao) == null)
            {
                // Existing rows get an empty string because of the DEFAULT clause, which the NOT
                // NULL constraint needs on a table that has data.
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Alter Table [SnmpEntries] ADD [PrivacyPassword] nvarchar(255) NOT NULL DEFAULT ''");
            }


            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '8')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = '8' Where ParameterName = 'DatabaseVersion'");
            }
        }
    }

    /// <summary>
    /// Creates the tables for domain connection settings and for sync execution records, then
    /// records version 9.
    /// </summary>
    public class ScriptVersion09 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion09()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // The ID column is an identity that starts at 1 and steps by 1. The text columns allow
            // NULL, while the numeric and bit columns are NOT NULL with no default, so every
            // insert must supply Port, EnableSSL, ValidateCertificate, LdapVersion,
            // AuthenticationType, Timeout and IgnoreDomain.
            string domainsConnectionSettingsTable = @"CREATE TABLE [DomainsConnectionSettings] (
                                                                    DomainConnectionSettingsID INT IDENTITY(1, 1) PRIMARY KEY NOT NULL,
                                                                    DomainName NVARCHAR(4000) NULL,
                                                            	    ServerAddress NVARCHAR(4000) NULL,
                                                            	    Port INT NOT NULL,
                                                                    EnableSSL BIT NOT NULL,
                                                            	    ValidateCertificate BIT NOT NULL,
                                                                    LdapVersion INT NOT NULL,
                                                            	    AuthenticationType INT NOT NULL,
                                                                    Timeout INT NOT NULL,
                                                            	    Logon NVARCHAR(4000) NULL,
                                                            	    Password NVARCHAR(4000) NULL,
                                                            	    IgnoreDomain BIT NOT NULL,
                                                                    BaseDN NVARCHAR(4000) NULL,
                                                            	    AdvancedParameters NVARCHAR(4000) NULL,
                                                            	    SyncSettings NVARCHAR(4000) NULL
                                                                )";

            // Both InitialDate and FinalDate are NOT NULL, so a row needs both values when it is
            // inserted. No constraint links this table to DomainsConnectionSettings.
            string syncExecutionsInfoTable = @"CREATE TABLE [SyncExecutionsInfo] (
                                                            	SyncExecutionInfoID INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
                                                            	Status INT NOT NULL,
                                                            	ErrorMessage NVARCHAR(4000) NULL,
                                                            	ErrorStackTrace NVARCHAR(4000) NULL,
                                                            	Description NVARCHAR(4000) NULL,
                                                            	InitialDate DATETIME NOT NULL,
                                                            	FinalDate DATETIME NOT NULL,
                                                            	DomainName NVARCHAR(4000) NULL
                                                            )";

            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, domainsConnectionSettingsTable);
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, syncExecutionsInfoTable);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '9')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = '9' Where ParameterName = 'DatabaseVersion'");
            }
        }
    }

    /// <summary>
    /// Adds a SearchSettings table and a nullable link column on DomainsConnectionSettings, then
    /// records version 10.
    /// </summary>
    class ScriptVersion10 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion10()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            // The defaults are PageSize 500, SizeLimit 0 and Timeout 60. The four bit flags have
            // no default and must be given on insert.
            string searchSettingsTable = @"CREATE TABLE [SearchSettings] (
                                                            	SearchSettingsID INT IDENTITY(1,1) PRIMARY KEY NOT NULL,
                                                            	PageSize INT NOT NULL DEFAULT 500,
                                                            	SizeLimit INT NOT NULL DEFAULT 0,
                                                            	Timeout INT NOT NULL DEFAULT 60,
                                                            	PageControlServerSide  BIT NOT NULL,
                                                            	SearchOptionsControlIsCritical BIT NOT NULL,
                                                            	SearchOptionsControlServerSide BIT NOT NULL,
                                                            	PageControlIsCritical BIT NOT NULL )";

            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, searchSettingsTable);

            // The column is nullable, so rows that already exist get NULL, meaning they have no
            // linked search settings. No foreign key is declared here.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Alter Table [DomainsConnectionSettings] ADD [SearchSettingsID] int NULL ");

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DatabaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '10')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = '10' Where ParameterName = 'DatabaseVersion'");
            }
        }
    }

    /// <summary>
    /// Moves each domain's search settings from the SearchSettings table into a JSON text column on
    /// DomainsConnectionSettings. It then removes the link column, any foreign key and the table,
    /// and records version 12.
    /// </summary>
    public class ScriptVersion12 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion12()
        { 
            _provider = DataManager.Instance().GetDataBaseProvider();
        }

        #region IScriptBehavior Members

        public void Execute()
        {
            // The target column is added first so that the UPDATE statements below have somewhere
            // to write.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "ALTER TABLE DomainsConnectionSettings ADD SearchSettings ntext NULL");
            // Holds one JSON string per DomainConnectionSettingsID. It is filled while reading and
            // written only after the reader is disposed, so no command runs while the reader is
            // open.
            System.Collections.Generic.Dictionary<int, string> dictionary = new System.Collections.Generic.Dictionary<int, string>();
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("SELECT DomainsConnectionSettings.DomainConnectionSettingsID, ");
            builder.Append("DomainsConnectionSettings.SearchSettingsID, ");
            builder.Append("SearchSettings.PageControlIsCritical, ");
            builder.Append("SearchSettings.PageControlServerSide, ");
            builder.Append("SearchSettings.PageSize, ");
            builder.Append("SearchSettings.SearchOptionsControlIsCritical, ");
            builder.Append("SearchSettings.SearchOptionsControlServerSide, ");
            builder.Append("SearchSettings.SizeLimit, ");
            builder.Append("SearchSettings.Timeout ");
            builder.Append("FROM DomainsConnectionSettings ");
            // The LEFT JOIN keeps domains whose SearchSettingsID is NULL; their SearchSettings
            // columns come back as NULL. The join is on the table's primary key, so each domain
            // yields at most one row and dictionary.Add never sees a duplicate key.
            builder.Append("LEFT JOIN SearchSettings ON DomainsConnectionSettings.SearchSettingsID = SearchSettings.SearchSettingsID");

            using (IDataReader reader = DataBaseHelper.ExecuteReader(this._provider, CommandType.Text, builder.ToString()))
            {
                while (reader.Read())
                {
                    var searchSettings = new Host.Domain.DomainConnectionSettingsModule.SearchSettings();

                    int domainConnectionSettingsID = Convert.ToInt32(reader["DomainConnectionSettingsID"]);

                    // When there is no linked row, the new SearchSettings object keeps the values
                    // it was constructed with, and those are serialized. As a result, every domain
                    // row ends up with some JSON.
                    if (reader["SearchSettingsID"] != DBNull.Value)
                    {
                        searchSettings.PageSize = Convert.ToInt32(reader["PageSize"]);
                        searchSettings.SizeLimit = Convert.ToInt32(reader["SizeLimit"]);
                        searchSettings.Timeout = Convert.ToInt32(reader["Timeout"]);
                        searchSettings.PageControlServerSide = Convert.ToBoolean(reader["PageControlServerSide"]);
                        searchSettings.SearchOptionsControlIsCritical = Convert.ToBoolean(reader["SearchOptionsControlIsCritical"]);
                        searchSettings.SearchOptionsControlServerSide = Convert.ToBoolean(reader["SearchOptionsControlServerSide"]);
                        searchSettings.PageControlIsCritical = Convert.ToBoolean(reader["PageControlIsCritical"]);
                    }

                    string searchSettingsJson = Infra.Framework.DataUtils.Serialization.JsonHelper.Serialize(searchSettings);
                    dictionary.Add(domainConnectionSettingsID, searchSettingsJson);
                }
            }

            foreach (var keyPair in dictionary)
            {
                // The JSON is embedded as a string literal. Single quotes are doubled, so a value
                // of it's becomes it''s, and a null becomes ''. The key is an int, so it is
                // formatted as plain digits.
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, string.Format("UPDATE DomainsConnectionSettings SET SearchSettings = '{0}' WHERE DomainConnectionSettingsID = {1}", (keyPair.Value ?? string.Empty).Replace("'", "''"), keyPair.Key));
            }

            // The constraint is dropped only if it exists, since step 10 declares none. It must go
            // before the column it uses can be dropped.
            if (DataBaseHelper.ExecuteScalar(this._provider, CommandType.Text, "SELECT * FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS WHERE CONSTRAINT_NAME = 'FK_DomainsConnectionSettings_SearchSettings'") != null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "ALTER TABLE DomainsConnectionSettings DROP CONSTRAINT FK_DomainsConnectionSettings_SearchSettings");
            }

            // This runs after the constraint check because SQL Server refuses to drop a column
            // that a constraint still uses. The table drop follows for the same reason.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "ALTER TABLE DomainsConnectionSettings DROP COLUMN SearchSettingsID");

            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "DROP TABLE SearchSettings");

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '12')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = 12 Where ParameterName = 'DataBaseVersion'");
            }
        }

        #endregion
    }

    /// <summary>
    /// Adds the IsIntegrateDomain flag to DomainsConnectionSettings, sets it to 0 on existing rows,
    /// and records version 13.
    /// </summary>
    class ScriptVersion13 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion13()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        { 
            // The column is nullable with no default, so rows inserted later without a value get
            // NULL rather than 0.
            string sqlVerificacao = "Alter Table [DomainsConnectionSettings] ADD [IsIntegrateDomain]  bit NULL";
            string sqlAtualizarValorPadrao = "UPDATE [DomainsConnectionSettings] SET [IsIntegrateDomain] = 0";

            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlVerificacao);
            // The UPDATE runs as its own command after the ALTER, so the new column already exists
            // when it is compiled.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlAtualizarValorPadrao);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '13')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = 13 Where ParameterName = 'DataBaseVersion'");
            }
        }
    }

    /// <summary>
    /// Adds the UseDnOnAuthentication flag to DomainsConnectionSettings, sets it to 0 on existing
    /// rows, and records version 14.
    /// </summary>
    public class ScriptVersion14 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion14()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            string sqlVerificacao = "ALTER TABLE [DomainsConnectionSettings] ADD [UseDnOnAuthentication] bit NULL";
            string sqlAtualizarValorPadrao = "UPDATE [DomainsConnectionSettings] SET [UseDnOnAuthentication] = 0";

            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlVerificacao);
            // Only rows present at upgrade time get 0; the column stays nullable.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlAtualizarValorPadrao);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '14')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = 14 Where ParameterName = 'DataBaseVersion'");
            }
        }
    }

    /// <summary>
    /// Changes the error message, stack trace and description columns of SyncExecutionsInfo from
    /// NVARCHAR(4000) to ntext, still nullable, and records version 15.
    /// </summary>
    public class ScriptVersion15 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion15()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        public void Execute()
        {
            string sqlErrorStackTrace = @"ALTER TABLE SyncExecutionsInfo ALTER COLUMN ErrorStackTrace ntext NULL";
            string sqlErrorMessage = @"ALTER TABLE SyncExecutionsInfo ALTER COLUMN ErrorMessage ntext NULL";
            string sqlDescription = @"ALTER TABLE SyncExecutionsInfo ALTER COLUMN Description ntext NULL";

            // Each column is altered by a separate command, and existing values are converted to
            // the new type.
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlErrorStackTrace);
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlErrorMessage);
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlDescription);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '15')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = '15' Where ParameterName = 'DataBaseVersion'");
            }
        }
    }

    /// <summary>
    /// Adds an LDAP connection type and a certificate thumbprint column to
    /// DomainsConnectionSettings and records version 16.
    /// </summary>
    public class ScriptVersion16 : IScriptBehavior
    {
        DataBaseProvider _provider;

        public ScriptVersion16()
        {
            this._provider = DataManager.Instance().GetDataBaseProvider();
        }

        #region IScriptBehavior Members

        public void Execute()
        {
            // With NOT NULL DEFAULT 0, every existing domain row gets connection type 0.
            string sqlLdapConnectionType = @"ALTER TABLE DomainsConnectionSettings ADD LdapConnectionType int NOT NULL DEFAULT 0";
            // This column has no default and allows NULL, so existing rows get NULL.
            string sqlCertificateThumbPrint = @"ALTER TABLE DomainsConnectionSettings ADD CertificateThumbPrint NVARCHAR (4000)";

            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlLdapConnectionType);
            DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, sqlCertificateThumbPrint);

            if (DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select ParameterValue from Parameters Where ParameterName = 'DataBaseVersion'") == null)
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "INSERT INTO Parameters VALUES ('DataBaseVersion', '16')");
            }
            else
            {
                DataBaseHelper.ExecuteNonQuery(this._provider, CommandType.Text, "Update Parameters Set ParameterValue = '16' Where ParameterName = 'DataBaseVersion'");
            }
        }

        #endregion
    }
}
