namespace JalvaTec.tormeTro.Host.Tools.DBManager.DataAcessBusiness
{
    using System;
    using System.Data;
    using System.Text.RegularExpressions;

    using JalvaTec.Core.DataAccess;
    using JalvaTec.Core.Globalization;
    using JalvaTec.Core.Win32;

    /// <summary>
    /// Gerencia a criação do banco de dados.
    /// </summary>
    public abstract class DBCreateManager
    {
        /// <summary>
        /// o DB name.
        /// </summary>
        private string _dbName;

        /// <summary>
        /// O DB server.
        /// </summary>
        private string _dbServer;

        /// <summary>
        /// O DB user.
        /// </summary>
        private string _dbUser;

        /// <summary>
        /// o DB Pass.
        /// </summary>
        private string _dbPass;

        /// <summary>
        /// Inicializa uma nova instância da classe<see cref="DBCreateManager"/>.                                  
        /// </summary>
        /// <param name="dbName">Nome do banco </param>
        /// <param name="dbServer">Nome do servidor</param>
        /// <param name="dbUser">Nome do usuário</param>
        /// <param name="dbPass">Senha do usuário</param>
        public DBCreateManager(string dbName, string dbServer, string dbUser, string dbPass)
        {
            // The culture is set before any ResourceHelper message is built in ExecuteScript.
            GlobalizationSettings.InitializeCulture();
            // These fields are private, so each subclass keeps its own copies of the same values.
            this._dbName = dbName;
            this._dbServer = dbServer;
            this._dbUser = dbUser;
            this._dbPass = dbPass;
        }

        /// <summary>
        /// Cria o fornecedor do provedor
        /// </summary>
        /// <param name="type">Tipo do provedor</param>
        /// <returns>Retorna o provedor</returns>
        protected DataBaseProvider CreateProvider(ProviderType type)
        {
            // Every provider connects to Master, so the creation script runs against the server
            // rather than against the database it creates.
            switch (type)
            {
                case ProviderType.SQLServer: return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer, "Data Source=" + this._dbServer + "; Initial Catalog=Master; Application Name =tormeTroHost; User Id=" + this._dbUser + "; Password=" + this._dbPass + ";");
                case ProviderType.OLEDB: return DataBaseProvider.CreateProvider(DataBaseProviders.OleDb, "Provider=SQLOLEDB.1; Data Source=" + this._dbServer + "; Initial Catalog=Master; Application Name =tormeTroHost; User Id=" + this._dbUser + ";Password=" + this._dbPass + ";");
                // Any other value gets the same SqlServer connection as SQLServer.
                default: return DataBaseProvider.CreateProvider(DataBaseProviders.SqlServer, "Data Source=" + this._dbServer + "; Initial Catalog=Master; Application Name =tormeTroHost; User Id=" + this._dbUser + "; Password=" + this._dbPass + ";");
            }
        }

        /// <summary>
        /// Verifica se o script de criação do banco existe.
        /// </summary>
        /// <returns>Retorna verdadeiro caso o script exista</returns>
        public abstract bool CheckScript();

        /// <summary>
        /// Cria o banco.
        /// </summary>
        public abstract void CreateDataBase();

        /// <summary>
        /// Escreve a stringConnections
        /// </summary>
        public abstract void WriteConnectionString();

        /// <summary>
        /// Executa o script.
        /// </summary>
        /// <param name="txtSQL">Texto SQL</param>
        /// <param name="provider">Provedor de dados</param>
        protected void ExecuteScript(string txtSQL, DataBaseProvider provider)
        {
            // The script is split on "GO" at the start of any line, ignoring case. For example,
            // "CREATE DATABASE X\nGO\nUSE X" gives "CREATE DATABASE X\n" and "\nUSE X".
            var regex = new Regex("^GO", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            var lines = regex.Split(txtSQL);
            // The timeout is set before opening the connection and applies to every batch.
            provider.CommandTimeout = 30000;
            provider.Connection.Open();
            foreach (var line in lines)
            {
                // Empty pieces, such as the one before a leading GO, are skipped. Whitespace-only
                // pieces are still executed.
                if (line.Length > 0)
                {
                    try
                    {
                        DataBaseHelper.ExecuteNonQuery(provider, CommandType.Text, line);
                    }
                    catch (Exception ex)
                    {
                        // The connection is closed before the exception is wrapped. Batches
                        // already run stay applied, because no transaction is used. The message
                        // carries the failing batch text.
                        provider.Connection.Close();
                        throw new Exception(ResourceHelper.GetString("ErrorInUpdateExecute") + ResourceHelper.GetString("TheNumberLine") + " " + line + ResourceHelper.GetString("Details") + ": " + ex.Message);
                    }
                }
            }

            provider.Connection.Close();
        }

        /// <summary>
        /// Grava um valor de resultado no registro.
        /// </summary>
        /// <param name="key">Chave do registro</param>
        /// <param name="message">Valor a gravar</param>
        public static void SetCreationtDescriptioninRegister(string key, string message)
        {
            // Values go under HKEY_LOCAL_MACHINE, which needs administrative rights to write.
            Registry.Write(RegistryRoot.LocalMachine, @"Software\JalvaTec\tormeTro\Host", key, message);
        }
    }
}
