namespace JalvaTec.tormeTro.Host.Tools.DBManager.DbManagerBusiness
{
    /// <summary>
    /// Interface do banusiness para o banco.
    /// </summary>
    public interface IDbManagerBusiness
    {
        /// <summary>
        /// Configure a senha.
        /// </summary>
        /// <returns>Valor booleano</returns>
        bool ConfigPassword();

        /// <summary>
        /// Testa a conexão.
        /// </summary>
        /// <param name="dbServer">Nome do servidor</param>
        /// <param name="dbUser">Nome do usuário</param>
        /// <param name="dbPass">Senha do usuário</param>
        /// <param name="dbName">Nome do banco</param>
        /// <returns>Valor booleano</returns>
        bool TestConecetion(string dbServer, string dbUser, string dbPass, string dbName);

        /// <summary>
        /// cria o banco de dados.
        /// </summary>
        void CreateDataBase();

        /// <summary>
        /// Atualiza o banco.
        /// </summary>
        void UpdateDB();
    }
}
