/*
 * Stores quota debits in the QuotaDebits table; each debit holds colour and mono page counts, a
 * value, an ObjectID and an optional device. Insert first appends the debit as JSON to a trace
 * file when a registry switch is on, then writes the row, including PrintDeviceId only when it is
 * positive; Converter maps a missing PrintDeviceId back to 0. Sync reads select debits above a
 * last-synced DebitID, first as distinct ObjectIDs and then per object. Remove deletes everything
 * up to a given DebitID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.Interfaces;
using JalvaTec.tormeTro.Host.Business.Entities;
using Newtonsoft.Json;
using JalvaTec.Core.Win32;


namespace JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO
{
    public class RepositorioAdoQuotaDebits : IRepositorioQuotaDebits
    {

        public QuotaDebits Retrieve(long id)
        {
            DB db = new DB();
            return db.Retrieve<QuotaDebits>("Select * From QuotaDebits Where DebitID = '" + id.ToString() + "'", Converter);
        }


        /// <summary>
        /// Tracing is on only when the DebitsLog registry value parses to 1; an empty value, the
        /// default, leaves it off.
        /// </summary>
        private void SalvaDebitJson(String debitJson)
        {

            int bDebitsLog = 0;
            String DebitsLog = Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "DebitsLog", "").ToString();
            if (!DebitsLog.Equals(""))
            {
                bDebitsLog = Convert.ToInt32(DebitsLog);

            }

            if (bDebitsLog == 1)
            {
                String tormeTroHostPath = Registry.Read(RegistryRoot.LocalMachine, "Software\\JalvaTec\\tormeTro\\Host", "PathInstall", "").ToString();
                // The log sits under the install path read from the registry, one file per month
                // and day, opened for append so debits written on the same day add to the same
                // file.
                String tracePath = tormeTroHostPath + "\\Trace\\Debits\\DebitsDB";
                try
                {
                    if (!System.IO.Directory.Exists(tracePath))
                    {
                        System.IO.Directory.CreateDirectory(tracePath);
                    }

                    using (System.IO.StreamWriter sw = new System.IO.StreamWriter((tormeTroHostPath + "\\Trace\\Debits\\DebitsDB\\" + DateTime.Now.ToString("MM-dd") + ".log"), true))
                    {
                        sw.WriteLine("---------------------------------------------------");
                        sw.WriteLine(DateTime.Now.ToString("MM-dd-HH-mm") + debitJson);
                        sw.Close();
                    }
                }
                catch (Exception e)
                {
                    // Errors while writing the trace go to the Windows event log and are
                    // swallowed, so they do not stop Insert from writing the debit.
                    System.Diagnostics.EventLog.WriteEntry("JalvaTec tormeTro Host Sync - SalvaDebitJson ", e.Message, System.Diagnostics.EventLogEntryType.Error);
                }
            }

        }

        public long Insert(QuotaDebits quotaDebits)
        {
            // Serialised without indentation, so each debit takes one trace line after its
            // timestamp.
            SalvaDebitJson(JsonConvert.SerializeObject(quotaDebits, new JsonSerializerSettings(){Formatting = Formatting.None}));

            DB db = new DB();
            StringBuilder query = new StringBuilder();

            // A PrintDeviceId of 0 or below means no device: the column is left out of the INSERT
            // rather than written as that number, and Converter maps a DBNull in that column back
            // to 0.
            if (quotaDebits.PrintDeviceId > 0)
            {
                query.Append("Insert Into QuotaDebits (DebitID, QuotaType, IsSyncQuotaDebit, PagesColor, PagesMono, ObjectID, PrintDeviceId ,DebitDate, Value  )");
                // Value uses the invariant culture so its decimal separator is a dot; DebitDate is
                // formatted with a year-first pattern.
                query.Append("Values('" + quotaDebits.DebitID + "','" + quotaDebits.QuotaType.ToString() + "','" + quotaDebits.IsSyncQuotaDebit.ToString() + "', '" + quotaDebits.PagesColor.ToString() + "' ,'" + quotaDebits.PagesMono.ToString() + "','" + quotaDebits.ObjectID.ToString() + "','" + quotaDebits.PrintDeviceId.ToString() + "','" + quotaDebits.DebitDate.ToString("yyyy/MM/dd HH:mm:ss") + "','" + quotaDebits.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "')");
            }
            else
            {
                query.Append("Insert Into QuotaDebits (DebitID, QuotaType, IsSyncQuotaDebit, PagesColor, PagesMono, ObjectID, DebitDate, Value  )");
                query.Append("Values('" + quotaDebits.DebitID + "','" + quotaDebits.QuotaType.ToString() + "','" + quotaDebits.IsSyncQuotaDebit.ToString() + "', '" + quotaDebits.PagesColor.ToString() + "' ,'" + quotaDebits.PagesMono.ToString() + "','" + quotaDebits.ObjectID.ToString() + "','" + quotaDebits.DebitDate.ToString("yyyy/MM/dd HH:mm:ss") + "','" + quotaDebits.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "')");
            }

            long result = 0;
            try
            {
                // Insert64 is used because the result here, like DebitID, is a long.
                result = db.Insert64(query.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir objeto no banco de dados. Descrição: " + ex.Message);
            }

            return result;
        }

        public void RemoveAll()
        {
            DB db = new DB();
            db.Remove("DELETE  From QuotaDebits");
        }

        public void Update(QuotaDebits quotaDebits)
        {
            StringBuilder query = new StringBuilder();
            // All columns but DebitID are overwritten, and PrintDeviceId is always written here,
            // so a 0 is stored as 0 rather than left out as in Insert.
            query.Append("Update QuotaDebits Set QuotaType = '" + quotaDebits.QuotaType.ToString() + "' " +
                                                  ",IsSyncQuotaDebit = '" + quotaDebits.IsSyncQuotaDebit.ToString() + "' " +
                                                  ",PagesColor = '" + quotaDebits.PagesColor.ToString() + "' " +
                                                  ",PagesMono = '" + quotaDebits.PagesMono.ToString() + "' " +
                                                  ",ObjectID = '" + quotaDebits.ObjectID.ToString() + "' " +
                                                  ",PrintDeviceId = '" + quotaDebits.PrintDeviceId.ToString() + "' " +
                                                  ",DebitDate = '" + quotaDebits.DebitDate.ToString() + "' " +
                                                  ",Value = '" + quotaDebits.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + "' ");
            query.Append("Where DebitID = '" + quotaDebits.DebitID.ToString() + "' ");
            DB db = new DB();
            db.Update(query.ToString());
        }

        public List<QuotaDebits> RetrieveAll()
        {
            DB db = new DB();
            return db.RetrieveAll<QuotaDebits>("Select * From QuotaDebits", Converter);
        }

        public QuotaDebits RetrieveLast()
        {
            DB db = new DB();
            // Orders by DebitID descending and takes the first row, so the debit with the highest
            // ID comes back; the column list covers every field Converter reads.
            return db.Retrieve<QuotaDebits>("SELECT top 1 DebitID " +
                                                 ", QuotaType" +
                                                 ", IsSyncQuotaDebit" +
                                                 ", PagesColor" +
                                                 ", PagesMono" +
                                                 ", ObjectID" +
                                                 ", PrintDeviceId " +
                                                 ",DebitDate" +
                                                 ", Value FROM QuotaDebits Order by DebitID desc", Converter);
        }

        public List<int> RetrieveAllByIsSyncQuotaDebit(bool isSyncQuotaDebit, long lastSyncId)
        {

            DB db = new DB();
            // GROUP BY ObjectID makes each object appear once. Example: debits (ObjectID 7,
            // DebitID 11), (7, 12) and (9, 15) with lastSyncId 10 and a matching flag give 7 and
            // 9; a debit with DebitID 10 is left out because the test is strictly greater.
            return db.RetrieveAll<int>("Select ObjectID From QuotaDebits Where IsSyncQuotaDebit = '" + isSyncQuotaDebit.ToString() + "'" + " "
                                                                                                  + " AND " + " DebitID >'" + lastSyncId.ToString() +"'" + " "
                                                                                                  +" GROUP BY ObjectID", ConvertObjectId);
        }

        public List<QuotaDebits> RetrieveAllByControlId(int objectId, long lastSyncId)
        {
            DB db = new DB();
            // Pairs with RetrieveAllByIsSyncQuotaDebit: given one of its ObjectIDs and the same
            // lastSyncId, it loads that object's debits above the ID, with no filter on
            // IsSyncQuotaDebit.
            return db.RetrieveAll<QuotaDebits>("SELECT DebitID, PrintDeviceId, QuotaType, IsSyncQuotaDebit, ObjectID, DebitDate, PagesColor, PagesMono, Value From QuotaDebits Where ObjectID = '" + objectId.ToString() + "'" + " "
                                                                                             + " AND " + " DebitID >'" + lastSyncId.ToString() + "'", Converter);
        }

        public void Remove(QuotaDebits quotaDebits)
        {
            DB db = new DB();
            // Deletes the given debit and every remaining debit with a lower ID, so DebitID 40
            // removes all debits with IDs up to 40; RemoveID deletes only the exact match.
            db.Remove("DELETE From QuotaDebits Where DebitID <= '" + quotaDebits.DebitID.ToString() + "'");
        }

        public void RemoveID(QuotaDebits quotaDebits)
        {
            DB db = new DB();
            db.Remove("DELETE From QuotaDebits Where DebitID = '" + quotaDebits.DebitID.ToString() + "'");
        }

        public int ConvertObjectId(IDataReader reader)
        {
            // Row mapper for RetrieveAllByIsSyncQuotaDebit, whose query selects only ObjectID.
            return Convert.ToInt32(reader["ObjectID"]);
        }

        public QuotaDebits Converter(IDataReader reader)
        {
            QuotaDebits quotaDebits = new QuotaDebits()
            {
                DebitID = Convert.ToInt64(reader["DebitID"]),
                QuotaType = Convert.ToInt32(reader["QuotaType"]),
                IsSyncQuotaDebit = Convert.ToBoolean(reader["IsSyncQuotaDebit"]),
                PagesColor = Convert.ToInt32(reader["PagesColor"]),
                PagesMono = Convert.ToInt32(reader["PagesMono"]),
                ObjectID = Convert.ToInt32(reader["ObjectID"]),
                DebitDate = Convert.ToDateTime(reader["DebitDate"]),
                Value = Convert.ToDecimal(reader["Value"])
            };
            // Checked before converting because Convert.ToInt32 throws on DBNull; rows with no
            // stored device read back as 0.
            if (reader["PrintDeviceId"] == DBNull.Value)
            {
                quotaDebits.PrintDeviceId = 0;
            }
            else
            {
                quotaDebits.PrintDeviceId = Convert.ToInt32(reader["PrintDeviceId"]);
            }
            return quotaDebits;
        }

        public void RemoveAllByObjectID(int objectID)
        {
            DB db = new DB();
            // For this object, only debits already flagged with IsSyncQuotaDebit true are deleted;
            // unflagged ones are kept.
            db.Remove("DELETE From QuotaDebits Where ObjectID = '" + objectID.ToString() + "' and  IsSyncQuotaDebit = 'true'");
        }
    }
}
