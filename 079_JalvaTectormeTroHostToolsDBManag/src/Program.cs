/*
 * Runs a database maintenance tool, either as a Windows Forms window or, when given command-line
 * arguments, as a headless worker that performs database tasks and reports through registry
 * values. ProcessArgs walks the arguments in order. It matches switches that create a database,
 * write its connection string, test a SQL Server connection, or step a database schema up to a
 * target version. Version upgrades go through UpdateManager, which reads the current version,
 * picks the script class for each next version number and runs it until the target is reached.
 * Results are recorded as descriptions and "1" or "0" statuses under one LocalMachine registry
 * path, and callers read those values rather than the exit code.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;

using JalvaTec.tormeTro.Host.Tools.DBManager.DataAcessBusiness;
using JalvaTec.tormeTro.Host.Tools.DBManager.DbManagerBusiness;
using ScriptClasses = JalvaTec.tormeTro.Host.Tools.DBManager.ScriptClasses;
using JalvaTec.tormeTro.Host._360.LdapSync.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host._360.Domain.UnitOfWork;
using JalvaTec.tormeTro.Host._360.Domain.ParametersModule;
using HostSettings = JalvaTec.tormeTro.Host.Business.Settings;
using HostCacheSettings = JalvaTec.tormeTro.Host.Cache.Business.Settings;

namespace JalvaTec.tormeTro.Host.Tools.DBManager
{
    /// <summary>
    /// Holds the entry point; when any argument is present the form is never shown, because
    /// ProcessArgs is followed by Environment.Exit.
    /// </summary>
    static class Program
    {
        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        /// 
        [STAThread]
        static void Main(string[] args)
        {
            // Any non-empty argument array selects command-line mode, even if no argument matches
            // a known switch; in that case nothing is done and the process still exits.
            if (args != null && args.Count() > 0)
            {
                //Efetuando a chamada pela linha de comando.
                ProcessArgs(args);
                // The exit code is -1 whatever ProcessArgs did, so callers learn the result only
                // from the registry values it writes; exiting here also keeps the form below from
                // starting.
                Environment.Exit(-1);
               
            }
            
            // Visual styles and the text rendering default must be set before the first window is
            // created, which is why both calls come before Application.Run.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new FormMain());
        }

        /// <summary>
        /// Handles each argument in order, testing it against every switch with independent if
        /// blocks. Update switches end the loop after their first use. Create, connect and test
        /// switches let the loop go on to later arguments unless creation or connection fails. So
        /// "-createtormetrohostdb¬..." followed by "-connecttormetrohostdb¬..." runs both, in that
        /// order.
        /// </summary>
        private static void ProcessArgs(string[] args)
        {
            foreach (string val in args)
            {
                // Matching is case-insensitive and finds the switch anywhere in the argument, with
                // either a '-' or a '/' prefix. The target version is everything after the first
                // colon, so "/UpdatetormeTroHostDB:12" gives 12.
                if (val.ToLower().IndexOf("-updatetormetrohostdb:") > -1 || val.ToLower().IndexOf("/updatetormetrohostdb:") > -1)
                {
                    // Only the colon position is taken from the original string, and the remaining
                    // text must be a plain integer for TryParse to accept it;
                    // "/updatetormetrohostdb:abc" falls to the else branch.
                    string strTargetVersion = val.Substring(val.IndexOf(":") + 1);
                    int intTargetVersion = 0;
                    // Once TryParse accepts the string, Convert.ToInt32 below reads the same text
                    // and yields the same number, so it cannot throw there.
                    if (int.TryParse(strTargetVersion, out intTargetVersion))
                    {
                        try
                        {
                            // Any exception from the upgrade lands in the catch and is recorded
                            // with status 0, including the one raised when no script exists for a
                            // needed version; steps that already ran are not undone here.
                            UpdateManager.DoUpdateHost(Convert.ToInt32(strTargetVersion));
                        }
                        catch (Exception ex)
                        {
                            // The exception message is appended to a fixed prefix and stored with
                            // status 0; no stack trace is kept.
                            UpdateManager.SetUpdateDescriptioninRegister("Falha no processo de atualização do banco de dados do tormeTro Host: " + ex.Message, 0);
                        }
                        // Leaves the foreach after this switch whether the update succeeded or
                        // failed, so no argument after an update switch is processed.
                        break;
                    }
                    else
                    {
                        // A non-numeric version is recorded with status 0 and ends processing;
                        // return and break have the same effect here because nothing follows the
                        // loop.
                        UpdateManager.SetUpdateDescriptioninRegister("Valor inválido para a versão de atualização do banco de dados.", 0);
                        return;
                    }
                }

                // Same flow as the host database switch, but for the cache database, with its own
                // registry value names through SetUpdateDescriptioninRegisterHostCache.
                if (val.ToLower().IndexOf("-updatetormetrohostcachedb:") > -1 || val.ToLower().IndexOf("/updatetormetrohostcachedb:") > -1)
                {
                    string strTargetVersion = val.Substring(val.IndexOf(":") + 1);
                    int intTargetVersion = 0;
                    if (int.TryParse(strTargetVersion, out intTargetVersion))
                    {
                        try
                        {
                            UpdateManager.DoUpdateHostCache(Convert.ToInt32(strTargetVersion));
                        }
                        catch (Exception ex)
                        {
                            UpdateManager.SetUpdateDescriptioninRegisterHostCache("Falha no processo de atualização do banco de dados do tormeTro Host Cache: " + ex.Message, 0);
                        }
                        break;
                    }
                    else
                    {
                        UpdateManager.SetUpdateDescriptioninRegisterHostCache("Valor inválido para a versão de atualização do banco de dados.", 0);
                        return;
                    }
                }

                // Same flow for the LDAP sync cache database, whose current version is read from
                // its Parameters repository rather than a settings class (see
                // DoUpdateHostLdapSyncCache).
                if (val.ToLower().IndexOf("-updatetormetrohostldapsynccachedb:") > -1 || val.ToLower().IndexOf("/updatetormetrohostldapsynccachedb:") > -1)
                {
                    string strTargetVersion = val.Substring(val.IndexOf(":") + 1);
                    int intTargetVersion = 0;
                    if (int.TryParse(strTargetVersion, out intTargetVersion))
                    {
                        try
                        {
                            UpdateManager.DoUpdateHostLdapSyncCache(Convert.ToInt32(strTargetVersion));
                        }
                        catch (Exception ex)
                        {
                            UpdateManager.SetUpdateDescriptioninRegisterHostLdapSyncCache("Falha no processo de atualização do banco de dados do tormeTro Host Ldap Sync Cache: " + ex.Message, 0);
                        }
                        break;
                    }
                    else
                    {
                        UpdateManager.SetUpdateDescriptioninRegisterHostLdapSyncCache("Valor inválido para a versão de atualização do banco de dados.", 0);
                        return;
                    }
                }

                // Same flow for the Host360 database, whose upgrade also reads the version through
                // a unit of work.
                if (val.ToLower().IndexOf("-updatetormetrohost360db:") > -1 || val.ToLower().IndexOf("/updatetormetrohost360db:") > -1)
                {
                    string strTargetVersion = val.Substring(val.IndexOf(":") + 1);
                    int intTargetVersion = 0;
                    if (int.TryParse(strTargetVersion, out intTargetVersion))
                    {
                        try
                        {
                            UpdateManager.DoUpdateHost360(Convert.ToInt32(strTargetVersion));
                        }
                        catch (Exception ex)
                        {
                            UpdateManager.SetUpdateDescriptioninRegisterHost360("Falha no processo de atualização do banco de dados do tormeTro Host360: " + ex.Message, 0);
                        }
                        break;
                    }
                    else
                    {
                        UpdateManager.SetUpdateDescriptioninRegisterHost360("Valor inválido para a versão de atualização do banco de dados.", 0);
                        return;
                    }
                }


                // Tests a server login without a specific database by connecting to Master. The
                // switch is followed by '¬'-separated fields, as in
                // "/testsqlconnection¬server¬login¬password". No break follows, so later arguments
                // still run.
                if (val.ToLower().IndexOf("-testsqlconnection") > -1 || val.ToLower().IndexOf("/testsqlconnection") > -1)
                {
                    try
                    {
                        // Field 0 is the switch itself. With fewer than four fields, the index
                        // access below throws IndexOutOfRangeException, which the catch turns into
                        // status "0" with the exception message as the description.
                        string[] arguments = val.Split('¬');

                        string Server = arguments[1];
                        string Login = arguments[2];
                        string Password = arguments[3];


                        var business = new HostDbManagerBusiness();

                        // A false result writes only the status "0"; the description value is
                        // written only when an exception is caught.
                        if (business.TestConecetion(Server, Login, Password, "Master"))
                        {
                            Registry.Write(RegistryRoot.LocalMachine,
                                           @"Software\JalvaTec\tormeTro\Host",
                                           "tormeTroHostTestSqlConnectionStatus",
                                           "1");
                        }
                        else
                        {
                            Registry.Write(RegistryRoot.LocalMachine,
                                           @"Software\JalvaTec\tormeTro\Host",
                                           "tormeTroHostTestSqlConnectionStatus",
                                           "0");
                        }
                    }
                    catch (Exception ex)
                    {
                        Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "tormeTroHostTestSqlConnectionDescription",
                                       ex.Message);

                        Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "tormeTroHostTestSqlConnectionStatus",
                                       "0");
                    }
                }

                // Like the SQL connection test but against a named database, so one more field is
                // required. In "/testconnectiondb¬database¬server¬login¬password", field 1 is the
                // database name and the other fields shift right by one.
                if (val.ToLower().IndexOf("-testconnectiondb") > -1 || val.ToLower().IndexOf("/testconnectiondb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        var business = new HostDbManagerBusiness();

                        // The result goes to its own pair of values
                        // (tormeTroHostTestConnectionDB...), so it does not overwrite the
                        // server-level test result.
                        if (business.TestConecetion(Server, Login, Password, DBName))
                        {
                            Registry.Write(RegistryRoot.LocalMachine,
                                           @"Software\JalvaTec\tormeTro\Host",
                                           "tormeTroHostTestConnectionDBStatus",
                                           "1");
                        }
                        else
                        {
                            Registry.Write(RegistryRoot.LocalMachine,
                                           @"Software\JalvaTec\tormeTro\Host",
                                           "tormeTroHostTestConnectionDBStatus",
                                           "0");
                        }
                    }
                    catch (Exception ex)
                    {
                        Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "tormeTroHostTestConnectionDBDescription",
                                       ex.Message);

                        Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "tormeTroHostTestConnectionDBStatus",
                                       "0");
                    }
                }

                // Creates the host database from five '¬'-separated fields (switch, database,
                // server, login, password) with the SQL Server provider. No registry value is
                // written in this block on success, and the loop continues.
                if (val.ToLower().IndexOf("-createtormetrohostdb") > -1 || val.ToLower().IndexOf("/createtormetrohostdb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        // The provider is fixed to SQL Server here, as in every create and connect
                        // switch below.
                        DbHostCreateManager dataManager = new DbHostCreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.CreateDataBase();
                    }
                    catch (Exception ex)
                    {
                        // On failure the description is written before the status "0". The break
                        // then skips every later argument, so a following connect switch is not
                        // attempted.
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDescription", "Falha no processo de criação do banco de dados do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDBStatus", "0");
                        break;
                    }
                }

                // Writes the connection string for the host database from the same five fields
                // without creating it; failures are reported under the host creation value names.
                if (val.ToLower().IndexOf("-connecttormetrohostdb") > -1 || val.ToLower().IndexOf("/connecttormetrohostdb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHostCreateManager dataManager = new DbHostCreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.WriteConnectionString();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDescription", "Falha no processo de criação da ConnectionString do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDBStatus", "0");
                        break;
                    }
                }

                // Cache database counterpart of the host create switch: same fields and provider,
                // with DbHostCacheCreateManager doing the work and cache-specific description and
                // status names on failure.
                if (val.ToLower().IndexOf("-createtormetrohostcachedb") > -1 || val.ToLower().IndexOf("/createtormetrohostcachedb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHostCacheCreateManager dataManager = new DbHostCacheCreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.CreateDataBase();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostCacheDescription", "Falha no processo de criação do banco de dados do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostCacheDBStatus", "0");
                        break;
                    }
                }

                // Writes the cache connection string; on failure it reports under the same
                // registry names the host connect switch uses.
                if (val.ToLower().IndexOf("-connecttormetrohostcachedb") > -1 || val.ToLower().IndexOf("/connecttormetrohostcachedb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHostCacheCreateManager dataManager = new DbHostCacheCreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.WriteConnectionString();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDescription", "Falha no processo de criação da ConnectionString do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDBStatus", "0");
                        break;
                    }
                }

                // Host360 counterpart of the create switch, using DbHost360CreateManager and the
                // Host360 value names on failure.
                if (val.ToLower().IndexOf("-createtormetrohost360db") > -1 || val.ToLower().IndexOf("/createtormetrohost360db") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHost360CreateManager dataManager = new DbHost360CreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.CreateDataBase();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHost360Description", "Falha no processo de criação do banco de dados do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHost360DBStatus", "0");
                        break;
                    }
                }

                // Writes the Host360 connection string; failures are reported under the host value
                // names.
                if (val.ToLower().IndexOf("-connecttormetrohost360db") > -1 || val.ToLower().IndexOf("/connecttormetrohost360db") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHost360CreateManager dataManager = new DbHost360CreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.WriteConnectionString();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDescription", "Falha no processo de criação da ConnectionString do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDBStatus", "0");
                        break;
                    }
                }

                // LDAP sync counterpart of the create switch, using DbHostLdapSyncCreateManager;
                // on failure the status goes to the LdapSyncCache status name.
                if (val.ToLower().IndexOf("-createtormetrohostldapsyncdb") > -1 || val.ToLower().IndexOf("/createtormetrohostldapsyncdb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHostLdapSyncCreateManager dataManager = new DbHostLdapSyncCreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.CreateDataBase();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatePrintHostLdapSyncCacheDescription", "Falha no processo de criação do banco de dados do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostLdapSyncCacheDBStatus", "0");
                        break;
                    }
                }

                // Writes the LDAP sync connection string; failures use the host value names, as
                // the other connect switches do.
                if (val.ToLower().IndexOf("-connecttormetrohostldapsyncdb") > -1 || val.ToLower().IndexOf("/connecttormetrohostldapsyncdb") > -1)
                {
                    try
                    {
                        string[] arguments = val.Split('¬');

                        string DBName = arguments[1];
                        string Server = arguments[2];
                        string Login = arguments[3];
                        string Password = arguments[4];

                        DbHostLdapSyncCreateManager dataManager = new DbHostLdapSyncCreateManager(DBName, Server, Login, Password, ProviderType.SQLServer);
                        dataManager.WriteConnectionString();
                    }
                    catch (Exception ex)
                    {
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDescription", "Falha no processo de criação da ConnectionString do tormeTro Host: " + ex.Message);
                        DBCreateManager.SetCreationtDescriptioninRegister("CreatetormeTroHostDBStatus", "0");
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Static helpers that step each database from its stored version up to a target, one version
    /// at a time, and record the outcome in the registry. Each Do... method reads the current
    /// version, fetches the script for current + 1, runs it, then checks again. Exceptions are not
    /// caught here; they reach ProcessArgs, which records the failure.
    /// </summary>
    class UpdateManager
    {

        private UpdateManager()
        {
            //Inicializa o globalization de acordo com o registry
            GlobalizationSettings.InitializeCulture();
        }

        /// <summary>
        /// Upgrades the cache database. From stored version 5 to target 8, it runs
        /// ScriptVersionCache06, 07 and 08 in that order. A target of 9 runs those three, then
        /// throws because no script exists for 9, leaving the first three applied.
        /// </summary>
        public static void DoUpdateHostCache(int versionTarget)
        {
            // A target at or below the current version, including zero or a negative number, is
            // treated as success with status 1 and runs no script.
            if (HostCacheSettings.DataBaseVersion >= versionTarget)
            {
                SetUpdateDescriptioninRegisterHostCache("O banco de dados já encontra-se na versão correta.", 1);
                return;
            }

            // The condition rereads HostCacheSettings.DataBaseVersion on each pass, so the loop
            // advances only if that value rises after a script runs; this method never changes it
            // itself.
            while (HostCacheSettings.DataBaseVersion < versionTarget)
            {
                //Obtendo a classe a ser executada... 
                var script = UpdateManager.GetHostCaheScriptVersion(HostCacheSettings.DataBaseVersion + 1);
                try
                {
                    // A missing script stops the upgrade with an exception whose message quotes
                    // the target version, not the missing step number.
                    if (script == null)
                        throw new Exception("Valor inválido para a versão do script. Por favor verifique a versão alvo. Valor informado: " + versionTarget.ToString());
                    //Efetua a instalação...
                    script.Execute();
                    // Written after every step, so the registry shows status 1 between steps; a
                    // later failure replaces it with status 0 in ProcessArgs.
                    SetUpdateDescriptioninRegisterHostCache("Banco de dados atualizado com sucesso.", 1);
                }
                finally
                {
                    // Runs on success and on failure; clearing the local reference does not stop
                    // an exception from propagating.
                    script = null;
                }
            }


        }

        /// <summary>
        /// Upgrades the host database the same way, reading HostSettings.DataBaseVersion and taking
        /// scripts 2 to 16 from GetHostScriptVersion; a target of 17 or more throws once version 16
        /// is reached.
        /// </summary>
        public static void DoUpdateHost(int versionTarget)
        {
            if (HostSettings.DataBaseVersion >= versionTarget)
            {
                SetUpdateDescriptioninRegister("O banco de dados já encontra-se na versão correta.", 1);
                return;
            }

            // As in the cache upgrade, progress depends on HostSettings.DataBaseVersion rising
            // after each Execute.
            while (HostSettings.DataBaseVersion < versionTarget)
            {
                //Obtendo a classe a ser executada... 
                var script = UpdateManager.GetHostScriptVersion(HostSettings.DataBaseVersion + 1);
                try
                {
                    if (script == null)
                        throw new Exception("Valor inválido para a versão do script. Por favor verifique a versão alvo. Valor informado: " + versionTarget.ToString());
                    //Efetua a instalação...
                    script.Execute();
                    UpdateManager.SetUpdateDescriptioninRegister("Banco de dados atualizado com sucesso.", 1);
                }
                finally
                {
                    script = null;
                }
            }
        }

        /// <summary>
        /// Upgrades the LDAP sync cache database, whose version is stored as a parameter value. The
        /// starting value 1 is replaced by the stored value before it is used. Only version 2 has a
        /// script, so from version 1 a target of 2 runs one step and any higher target throws on
        /// the next pass.
        /// </summary>
        public static void DoUpdateHostLdapSyncCache(int versionTarget)
        {
            int Settings = 1;

            // The factory comes from the IoC container and is reused below to open a fresh unit of
            // work for each version read.
            ILdapSyncCacheUnitOfWorkFactory ldapSyncCacheUnitOfWorkFactory = IoC.GetInstance().Get<ILdapSyncCacheUnitOfWorkFactory>();

            using (ILdapSyncCacheUnitOfWork ldapSyncCacheUnitOfWork = ldapSyncCacheUnitOfWorkFactory.Create())
            {
                // The unit of work is disposed right after this read; a ParameterValue that
                // Convert.ToInt32 cannot convert throws before any script runs.
                Settings = Convert.ToInt32(ldapSyncCacheUnitOfWork.Parameters.Retrieve(_360.LdapSync.Domain.Entities.ParameterType.DataBaseVersion).ParameterValue);
            }


            if (Settings >= versionTarget)
            {
                SetUpdateDescriptioninRegisterHostLdapSyncCache("O banco de dados já encontra-se na versão correta.", 1);
                return;
            }

            // Unlike the settings-based upgrades, the loop variable is a local copy, so it only
            // moves forward because the finally block rereads it.
            while (Settings < versionTarget)
            {
                //Obtendo a classe a ser executada... 
                var script = UpdateManager.GetHostLdapSyncCacheScriptVersion(Settings + 1);
                try
                {
                    if (script == null)
                        throw new Exception("Valor inválido para a versão do script. Por favor verifique a versão alvo. Valor informado: " + versionTarget.ToString());
                    //Efetua a instalação...
                    script.Execute();
                    SetUpdateDescriptioninRegisterHostLdapSyncCache("Banco de dados atualizado com sucesso.", 1);
                }
                finally
                {
                    script = null;

                    // The reread sits in finally, so it also runs after a failed step; if the
                    // reread itself throws, that exception replaces the original one.
                    using (ILdapSyncCacheUnitOfWork ldapSyncCacheUnitOfWork = ldapSyncCacheUnitOfWorkFactory.Create())
                    {
                        Settings = Convert.ToInt32(ldapSyncCacheUnitOfWork.Parameters.Retrieve(_360.LdapSync.Domain.Entities.ParameterType.DataBaseVersion).ParameterValue);
                    }
                }
            }
        }

        /// <summary>
        /// Upgrades the Host360 database with the same unit-of-work pattern as the LDAP sync
        /// upgrade, using IHost360UnitOfWorkFactory and scripts 2 to 8.
        /// </summary>
        public static void DoUpdateHost360(int versionTarget)
        {
            int Settings = 1;

            IHost360UnitOfWorkFactory host360UnitOfWorkFactory = IoC.GetInstance().Get<IHost360UnitOfWorkFactory>();

            using (IHost360UnitOfWork host360UnitOfWork = host360UnitOfWorkFactory.Create())
            {
                // Reads the stored version inside a short-lived unit of work that is disposed
                // before any script runs.
                Settings = Convert.ToInt32(host360UnitOfWork.Parameters.Retrieve(ParameterType.DataBaseVersion).ParameterValue);
            }


            if (Settings >= versionTarget)
            {
                SetUpdateDescriptioninRegisterHost360("O banco de dados já encontra-se na versão correta.", 1);
                return;
            }

            while (Settings < versionTarget)
            {
                //Obtendo a classe a ser executada... 
                var script = UpdateManager.GetHost360ScriptVersion(Settings + 1);
                try
                {
                    if (script == null)
                        throw new Exception("Valor inválido para a versão do script. Por favor verifique a versão alvo. Valor informado: " + versionTarget.ToString());
                    //Efetua a instalação...
                    script.Execute();
                    SetUpdateDescriptioninRegisterHost360("Banco de dados atualizado com sucesso.", 1);
                }
                finally
                {
                    script = null;

                    // Rereads the version after each step, successful or not, so the loop
                    // condition sees whatever the script stored.
                    using (IHost360UnitOfWork host360UnitOfWork = host360UnitOfWorkFactory.Create())
                    {
                        Settings = Convert.ToInt32(host360UnitOfWork.Parameters.Retrieve(ParameterType.DataBaseVersion).ParameterValue);
                    }
                }
            }
        }
        /// <summary>
        /// Maps a version number to a new Host360 script instance. Versions 2 to 8 have scripts;
        /// anything else, including 1 and 9, gives null, which the caller turns into an exception.
        /// </summary>
        private static ScriptClasses.IScriptBehavior GetHost360ScriptVersion(int version)
        {
            switch (version)
            {
                case 2:
                    return new ScriptClasses.ScriptHost360Version02();
                case 3:
                    return new ScriptClasses.ScriptHost360Version03();
                case 4:
                    return new ScriptClasses.ScriptHost360Version04();
                case 5:
                    return new ScriptClasses.ScriptHost360Version05();
                case 6:
                    return new ScriptClasses.ScriptHost360Version06();
                case 7:
                    return new ScriptClasses.ScriptHost360Version07();
                case 8:
                    return new ScriptClasses.ScriptHost360Version08();

                default:
                    return null;
            }
        }

        /// <summary>
        /// LDAP sync cache mapping with a single step: 2 gives ScriptVersionLdapSyncCache02 and
        /// every other number gives null.
        /// </summary>
        private static ScriptClasses.IScriptBehavior GetHostLdapSyncCacheScriptVersion(int version)
        {
            ScriptClasses.IScriptBehavior scriptBehavior = null;

            switch (version)
            {
                case 2:
                    scriptBehavior = new ScriptClasses.ScriptVersionLdapSyncCache02();
                    break;
                default:
                    return null;
            }
            return scriptBehavior;
        }

        /// <summary>
        /// Host mapping for versions 2 to 16, returning a new instance per call; other numbers give
        /// null.
        /// </summary>
        private static ScriptClasses.IScriptBehavior GetHostScriptVersion(int version)
        {
            ScriptClasses.IScriptBehavior scriptBehavior = null;

            switch (version)
            {
                case 2:
                    scriptBehavior = new ScriptClasses.ScriptVersion02();
                    break;
                case 3:
                    scriptBehavior = new ScriptClasses.ScriptVersion03();
                    break;
                case 4:
                    scriptBehavior = new ScriptClasses.ScriptVersion04();
                    break;
                case 5:
                    scriptBehavior = new ScriptClasses.ScriptVersion05();
                    break;
                case 6:
                    scriptBehavior = new ScriptClasses.ScriptVersion06();
                    break;
                case 7:
                    scriptBehavior = new ScriptClasses.ScriptVersion07();
                    break;
                case 8:
                    scriptBehavior = new ScriptClasses.ScriptVersion08();
                    break;
                case 9:
                    scriptBehavior = new ScriptClasses.ScriptVersion09();
                    break;
                case 10:
                    scriptBehavior = new ScriptClasses.ScriptVersion10();
                    break;
                case 11:
                    scriptBehavior = new ScriptClasses.ScriptVersion11();
                    break;
                case 12:
                    scriptBehavior = new ScriptClasses.ScriptVersion12();
                    break;
                case 13:
                    scriptBehavior = new ScriptClasses.ScriptVersion13();
                    break;
                case 14:
                    scriptBehavior = new ScriptClasses.ScriptVersion14();
                    break;
                case 15:
                    scriptBehavior = new ScriptClasses.ScriptVersion15();
                    break;
                case 16:
                    scriptBehavior = new ScriptClasses.ScriptVersion16();
                    break;

                default:
                    scriptBehavior = null;
                    break;
            }

            return scriptBehavior;
        }

        /// <summary>
        /// Cache mapping for versions 2 to 8; other numbers give null.
        /// </summary>
        private static ScriptClasses.IScriptBehavior GetHostCaheScriptVersion(int version)
        {
            ScriptClasses.IScriptBehavior scriptBehavior = null;

            switch (version)
            {
                case 2:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache02();
                    break;
                case 3:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache03();
                    break;
                case 4:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache04();
                    break;
                case 5:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache05();
                    break;
                case 6:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache06();
                    break;
                case 7:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache07();
                    break;
                case 8:
                    scriptBehavior = new ScriptClasses.ScriptVersionCache08();
                    break;
                default:
                    scriptBehavior = null;
                    break;
            }

            return scriptBehavior;
        }


        /// <summary>
        /// Records the host database update result as two values under the LocalMachine key: the
        /// message text, then the status as a decimal string. Callers in this file pass 1 for
        /// success or already current, and 0 for failure.
        /// </summary>
        public static void SetUpdateDescriptioninRegister(string message, int status)
        {
            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatePrintHostDescription",
                                       message);

            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatetormeTroHostDBStatus",
                                       status.ToString());
        }

        /// <summary>
        /// The same pair of writes for the cache database, under its own value names.
        /// </summary>
        internal static void SetUpdateDescriptioninRegisterHostCache(string message, int status)
        {
            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatePrintHostCacheDescription",
                                       message);

            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatetormeTroHostCacheDBStatus",
                                       status.ToString());
        }

        /// <summary>
        /// The same pair of writes for the LDAP sync cache database.
        /// </summary>
        internal static void SetUpdateDescriptioninRegisterHostLdapSyncCache(string message, int status)
        {
            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatetormeTroHostLdapSyncCacheDescription",
                                       message);

            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatetormeTroHostLdapSyncCacheDBStatus",
                                       status.ToString());
        }

        /// <summary>
        /// The same pair of writes for the Host360 database.
        /// </summary>
        internal static void SetUpdateDescriptioninRegisterHost360(string message, int status)
        {
            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatetormeTroHost360Description",
                                       message);

            Registry.Write(RegistryRoot.LocalMachine,
                                       @"Software\JalvaTec\tormeTro\Host",
                                       "UpdatetormeTroHost360DBStatus",
                                       status.ToString());
        }
    }
}
