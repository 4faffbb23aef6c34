/*
 * Reads and writes domain group rows in the DomainsGroups table through a DB helper, building each
 * SQL statement as text with values quoted inline. Reads join each group to its row in Domains and
 * pass every result row to Converter, which builds a DomainGroup with a nested Domain. Single
 * inserts and updates double any single quote in the name before it goes into the statement.
 * InsertAll sends a whole list at once through SqlCeBulkCopy. Each method creates its own DB
 * instance, so no state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using ErikEJ.SqlCe;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;

namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoDomainGroup : IRepositorioDomainGroup
    {

              /// <summary>
              /// Looks up one group by its id. The join pulls in the Domain columns, aliased as
              /// DomainId and DomainName, which Converter reads.
              /// </summary>
              public DomainGroup Retrieve(int id)
        {
            string sql = @"SELECT DG.DomainGroupID, DG.Name, DG.DomainID, D.DomainID AS DomainId, D.Name AS DomainName, D.IsLocal, D.UseLDAP, D.UseWinNT, D.AddressName
                           FROM DomainsGroups AS DG INNER JOIN Domains AS D ON D.DomainID = DG.DomainID WHERE DG.DomainGroupID ='" + id.ToString() + "'";
                          
            var db = new DB();
            return db.Retrieve(sql, Converter);
        }


        /// <summary>
        /// Returns the value DB.Insert gives back. A null Domain on the argument throws while the
        /// statement is built, before the try block, since Domain.DomainID is read there.
        /// </summary>
        public int Insert(DomainGroup domainGroup)
        {
            var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote
            string name = domainGroup.Name;
            // Doubling a quote is how a literal quote is written inside a SQL string: O'Hara
            // becomes O''Hara in the text and is stored as O'Hara. A null name skips this step and
            // is concatenated as empty text.
            if (domainGroup.Name != null && domainGroup.Name.Contains("'"))
            {
                // The escape goes into a local copy, so the caller's Name is left as it was.
                name = domainGroup.Name.Replace("'", "''");
            }

            sql.Append("Insert Into DomainsGroups (DomainGroupID, Name, DomainID) ");
            sql.Append("Values('" + domainGroup.DomainGroupID + "', '" + name + "', '" + domainGroup.Domain.DomainID + "')");
            

                
          
            // The wrapping exception keeps only the original message after its prefix and does not
            // attach the original exception as its inner exception.
            try
            {
                return db.Insert(sql.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
                
            }

        }

        /// <summary>
        /// Writes every group in one bulk copy rather than one INSERT per item. Names need no quote
        /// escaping here because they travel as DataTable values, not as SQL text. An empty list
        /// gives an empty table, and a null Domain on any item throws while the table is built,
        /// before anything is written.
        /// </summary>
        public void InsertAll(List<DomainGroup> domainGroups)
        {
            var dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("DomainGroupID", typeof(int)));
            dataTable.Columns.Add(new DataColumn("DomainID", typeof(int)));
            dataTable.Columns.Add(new DataColumn("Name", typeof(string)));
          

            foreach (var domainGroup in domainGroups)
            {
                var dataRow = dataTable.NewRow();
                dataRow["DomainGroupID"] = domainGroup.DomainGroupID;
                dataRow["DomainID"] = domainGroup.Domain.DomainID;
                dataRow["Name"] = domainGroup.Name;
               

                dataTable.Rows.Add(dataRow);
            }

            // The bulk copy opens its own connection from DataManager.ConnectionString instead of
            // going through DB.
            var bulkCopy = new SqlCeBulkCopy(DataManager.ConnectionString) { DestinationTableName = "DomainsGroups" };

            bulkCopy.WriteToServer(dataTable);
            
        }

        /// <summary>
        /// Deletes every row in DomainsGroups, with no filter.
        /// </summary>
        public void RemoveAll()
        {
            var db = new DB();

            db.Remove("DELETE From DomainsGroups");
        }


        /// <summary>
        /// Rewrites Name and DomainID of the row whose DomainGroupID matches. If no row matches,
        /// the UPDATE affects no rows.
        /// </summary>
        public void Update(DomainGroup domainGroup)
        {
           
             var db = new DB();

            var sql = new StringBuilder();
            // handle scape para single quote
            string name = domainGroup.Name;
            if (domainGroup.Name != null && domainGroup.Name.Contains("'"))
            {
                // Escaped on a local copy, as in Insert.
                name = domainGroup.Name.Replace("'", "''");
            }
                
                
            sql.Append("Update DomainsGroups Set Name = '" + name + "' ,DomainID = '" + domainGroup.Domain.DomainID.ToString() +"' ");
            sql.Append("Where DomainGroupID = '" + domainGroup.DomainGroupID.ToString() + "' ");
            
            
          
            db.Update(sql.ToString());
                

        }

        // Lista de DomiansGroup por DomainID
        public List<DomainGroup> RetrieveAllByDomainId(int domainId)
        {

            // Uses the same join as Retrieve, filtered on the group's DomainID, so all groups of
            // one domain come back as a list through DB.RetrieveAll.
            string sql = @"SELECT DG.DomainGroupID, DG.Name, DG.DomainID, D.DomainID AS DomainId, D.Name AS DomainName, D.IsLocal, D.UseLDAP, D.UseWinNT, D.AddressName
                           FROM DomainsGroups AS DG INNER JOIN Domains AS D ON D.DomainID = DG.DomainID WHERE DG.DomainId ='" + domainId.ToString() + "'";
            
            var db = new DB();
            return db.RetrieveAll(sql, Converter);
        }
        

        /// <summary>
        /// Maps one joined row. The group's own columns fill DomainGroup, and the aliased Domain
        /// columns fill the nested Domain. The reader must therefore come from a query that yields
        /// DomainId, DomainName, IsLocal, UseLDAP, UseWinNT and AddressName, as the two joins above
        /// do.
        /// </summary>
        public DomainGroup Converter(IDataReader reader)
        {
            return new DomainGroup
                       {
                           
                           DomainGroupID = Convert.ToInt32(reader["DomainGroupID"]),
                           Name = Convert.ToString(reader["Name"]),
                          
                           Domain = new Domain
                                        {
                                            DomainID = Convert.ToInt32(reader["DomainId"]),
                                            Name = Convert.ToString(reader["DomainName"]),
                                            IsLocal = Convert.ToBoolean(reader["IsLocal"]),
                                            UseLDAP = Convert.ToBoolean(reader["UseLDAP"]),
                                            UseWinNT = Convert.ToBoolean(reader["UseWinNT"]),
                                            AddressName = Convert.ToString(reader["AddressName"])


                                        }

                       };

         }

        /// <summary>
        /// Listing all groups without a domain filter is not offered; this throws
        /// NotSupportedException, and RetrieveAllByDomainId is the listing that works.
        /// </summary>
        public List<DomainGroup> RetrieveAll() { throw new NotSupportedException(); }
    }

}
