namespace JalvaTec.tormeTro.Host.Tools.DBManager.DataAcessBusiness
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    using JalvaTec.Core.DataAccess;
    using JalvaTec.Core.Globalization;
    using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
    using JalvaTec.Core.Win32;

    /// <summary>
    /// Cria o Registry do tormeTro Host 360.
    /// </summary>
    public class DbHost360CreateManager : DBCreateManager
    {
        /// <summary>
        /// O DB name.
        /// </summary>
        private string _dbName;

        /// <summary>
        /// o DB server.
        /// </summary>
        private string _dbServer;

        /// <summary>
        /// o DB user.
        /// </summary>
        private string _dbUser;

        /// <summary>
        /// o DB pass.
        /// </summary>
        private string _dbPass;

        /// <summary>
        /// o Provider type.
        /// </summary>
        private ProviderType _providerType;

        /// <summary>
        /// o Script name.
        /// </summary>
        private string _scriptName = "tormeTroHost360.sql";

        /// <summary>
        /// o Result description.
        /// </summary>
        private string _resultDescriptionKey = "CreatetormeTroHost360Description";

        /// <summary>
        /// o Result status key.
        /// </summary>
        private string _resultStatusKey = "CreatetormeTroHost360DBStatus";

        /// <summary>
        /// initializes a new instance of the <see cref="DbHost360CreateManager"/> class. 
        /// Inicializa uma nova instância da classe <see cref="DbHost360CreateManager"/>.
        /// </summary>
        /// <param name="dbName">Nome do banco </param>
        /// <param name="dbServer">Nome do servidor</param>
        /// <param name="dbUser">Nome do usuário</param>
        /// <param name="dbPass">Senha do usuário</param>
        /// <param name="type">Tipo de conexão com o server</param>
        public DbHost360CreateManager(string dbName, string dbServer, string dbUser, string dbPass, ProviderType type)
            : base(dbName, dbServer, dbUser, dbPass)
        {
            // The base class keeps private copies of these values. This class uses its own copies.
            this._dbName = dbName;
            this._dbServer = dbServer;
            this._dbUser = dbUser;
            this._dbPass = dbPass;
            this._providerType = type;
        }

        /// <summary>
        /// Realiza a checagem do script de criação do banco
        /// </summary>
        /// <returns>Retorna verdadeiro caso a o script exista</returns>
        public override bool CheckScript()
        {
            // The script is looked up in Scripts\Create under the application startup folder.
            return File.Exists(Application.StartupPath + "\\Scripts\\Create\\" + this._scriptName);
        }

        /// <summary>
        /// Cria o banco de dados
        /// </summary>
        public override void CreateDataBase()
        {
            try
            {
                // Creating the provider does not open a connection; ExecuteScript opens it. Any
                // failure from here on ends in the catch below.
                var provider = this.CreateProvider(this._providerType);
                if (this.CheckScript())
                {
                    var scriptPath = Application.StartupPath + "\\Scripts\\Create\\" + this._scriptName;
                    var scriptSql = File.ReadAllText(scriptPath);

                    // Every exact, case-sensitive "DB_Name" in the script text becomes the chosen
                    // database name.
                    scriptSql = scriptSql.Replace("DB_Name", this._dbName);

                    ExecuteScript(scriptSql, provider);

                    // Success is recorded before WriteConnectionString runs. If that call throws,
                    // the catch overwrites the status with "0" and the description with the
                    // failure.
                    DBCreateManager.SetCreationtDescriptioninRegister(this._resultDescriptionKey, "Banco de dados criado com sucesso.");
                    DBCreateManager.SetCreationtDescriptioninRegister(this._resultStatusKey, "1");
                    WriteConnectionString();
                }
                else
                {
                    // The reported path uses ExecutablePath plus the script name, not the
                    // Scripts\Create path checked above.
                    DBCreateManager.SetCreationtDescriptioninRegister(this._resultDescriptionKey, ResourceHelper.GetString("CreateScriptNotFound") + " " + ResourceHelper.GetString("Details") + ": " + Application.ExecutablePath + "\\" + this._scriptName);
                    DBCreateManager.SetCreationtDescriptioninRegister(this._resultStatusKey, "0");
                }
            }
            catch (Exception ex)
            {
                // No exception leaves this method. The outcome is found only in the two registry
                // values.
                DBCreateManager.SetCreationtDescriptioninRegister(this._resultDescriptionKey, "Falha no processo de criação do banco de dados do tormeTro Host: " + ex.Message);
                DBCreateManager.SetCreationtDescriptioninRegister(this._resultStatusKey, "0");
            }
        }

        /// <summary>
        /// Escreve a stringConnections
        /// </summary>
        public override void WriteConnectionString()
        {
            // The provider type and the connection string are written as a pair under the Host
            // key.
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "Host360DataProviderType", "3");
            // Only the password is encrypted. Server, database name and user stay in plain text.
            string stringConnection = "Data Source=" + this._dbServer + "; Initial Catalog=" + this._dbName + ";Application Name =tormeTroHost; User Id=" + this._dbUser + "; Password=" + Cryptography.Encrypt(this._dbPass) + ";";
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", "Host360ConnectionString", stringConnection);
        }
    }
}
