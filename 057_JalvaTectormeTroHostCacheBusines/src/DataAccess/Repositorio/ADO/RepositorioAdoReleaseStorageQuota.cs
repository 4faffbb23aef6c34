using System;
using System.Data;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    /// <summary>
    /// Repositório de informações de cotas de armazenamento de releases, cujo seu acesso é ADO 
    /// </summary>
    public class RepositorioAdoReleaseStorageQuota : IRepositorioReleaseStorageQuota
    {
        /// <summary>
        /// Retornar informações de cotas a partir do identificador
        /// </summary>
        /// <param name="id">Identificador das informações de cota de armazenamento</param>
        /// <returns>Objeto de informações de cotas de armazenamento</returns>
        public ReleaseStorageQuota Retrieve(int id)
        {
            DB db = new DB();

            // The id is quoted as a string literal; the engine converts it to compare with the
            // integer key.
            return db.Retrieve<ReleaseStorageQuota>("Select * From ReleaseStorageQuota Where ReleaserStorageQuotaID = '" + id + "'", Converter);
        }

        /// <summary>
        /// Retornar o primeiro registro de informações de cotas de armazenamento
        /// </summary>
        /// <returns>Objeto de informações de cotas de armazenamento</returns>
        public ReleaseStorageQuota Retrieve()
        {
            DB db = new DB();

            // TOP 1 without ORDER BY has no defined row; UserID is selected because Converter
            // reads reader["UserID"].
            return db.Retrieve<ReleaseStorageQuota>(@"SELECT TOP 1 ReleaserStorageQuotaID,QuotaAllowed,Enable,UserID From ReleaseStorageQuota", Converter);
        }

        /// <summary>
        /// Retornar informações de cotas de armazenamento a partir do id do usuário
        /// </summary>
        /// <param name="userID">Id do Usuario</param> 
        /// <returns>Objeto de informações de cotas de armazenamento</returns>
        public ReleaseStorageQuota RetrieveByUserId(int userID)
        {
            DB db = new DB();

            // Only one row is returned per user, so the code expects at most one storage quota per
            // UserID.
            return db.Retrieve<ReleaseStorageQuota>("Select * From ReleaseStorageQuota Where UserID = '" + userID + "'", Converter);
        }

        /// <summary>
        /// Inserir uma instância única de informações de cotas de armazenamento
        /// </summary>
        /// <param name="releaseStorageQuota">Objeto de informações de cotas de armazenamento</param>
        /// <returns>Resultado</returns>
        public int Insert(ReleaseStorageQuota releaseStorageQuota)
        {
            DB db = new DB();

            StringBuilder query = new StringBuilder();
            query.Append(@"Insert Into ReleaseStorageQuota (QuotaAllowed,Enable,UserID) ");
            // All three values are integers or booleans, so no escaping is needed. The booleans
            // become the text True or False inside quotes.
            query.Append(@"Values('" + releaseStorageQuota.QuotaAllowed + "', '" + releaseStorageQuota.Enable + "','" +
                                        releaseStorageQuota.UserID + "')");

            try
            {
                return db.Insert(query.ToString());
            }
            catch (Exception exc)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + exc.Message);
            }
        }

        /// <summary>
        /// Atualizar objeto de informações de cotas de armazenamento
        /// </summary>
        /// <param name="releaseStorageQuota">Objeto de informações de cotas de armazenamento</param>
        public void Update(ReleaseStorageQuota releaseStorageQuota)
        {

            DB db = new DB();

            StringBuilder query = new StringBuilder();
            // The closing quote of UserID is followed directly by Where with no space, and the
            // query relies on the engine accepting '...'Where.
            query.Append(@"Update ReleaseStorageQuota Set QuotaAllowed = '" + releaseStorageQuota.QuotaAllowed + "' " +
                         ",Enable = '" + releaseStorageQuota.Enable + "'," +
                         "UserID = '" + releaseStorageQuota.UserID + "'"
                         );

            // With no row matching ReleaserStorageQuotaID, nothing is updated.
            query.Append(@"Where ReleaserStorageQuotaID = '" + releaseStorageQuota.ReleaserStorageQuotaID + "' ");

            db.Update(query.ToString());
        }


        /// <summary>
        /// REmover todos os registros do repositório
        /// </summary>
        public void Remove()
        {
            DB db = new DB();

            // Deletes every user's storage quota, not just one.
            db.Remove("DELETE From ReleaseStorageQuota");
        }

        /// <summary>
        /// Converter IDataReader para objeto de informações de cotas de armazenamento
        /// </summary>
        /// <param name="reader">Origem</param>
        /// <returns>Destino</returns>
        public ReleaseStorageQuota Converter(IDataReader reader)
        {
            return new ReleaseStorageQuota
                {
                    ReleaserStorageQuotaID = Convert.ToInt32(reader["ReleaserStorageQuotaID"]),
                    UserID = Convert.ToInt32(reader["UserID"]),
                    QuotaAllowed = Convert.ToInt64(reader["QuotaAllowed"]),
                    Enable = Convert.ToBoolean(reader["Enable"])
                };
        }

        public System.Collections.Generic.List<ReleaseStorageQuota> RetrieveAll() { throw new NotSupportedException(); }
    }
}
