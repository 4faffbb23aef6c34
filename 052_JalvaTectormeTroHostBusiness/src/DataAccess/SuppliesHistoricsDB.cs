/*
 * Reads and writes SuppliesHistorics rows through DataBaseHelper over the inherited _provider.
 * GetSuppliesHistoric selects the rows for one reading and hands the reader to
 * ProcessAllHistorics, which turns each row with a positive id into a SupplyHistoric. Insert and
 * Update pass values as named parameters, while Delete and the reading query put the id straight
 * into the SQL text. Insert opens the connection itself so its identity query runs in the same
 * session, and each method rethrows failures as a plain Exception carrying a prefix and the
 * original message.
 */
using System.Collections.Generic;
using System.Data;
using JalvaTec.Core.DataAccess;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
    internal class SuppliesHistoricsDB : DB
    {
        internal List<SupplyHistoric> GetSuppliesHistoric(int readingId)
        {
            IDataReader reader = null;
            try
            {
                // The reading id is written as a quoted literal and compared with ReadingID;
                // column names, including SupplyTYpeID, are spelled as the table has them.
                string sql = string.Format(@"SELECT [SuppliesHistorics].[SupplyHistoricID], [SuppliesHistorics].[Description], [SuppliesHistorics].[PartNumber],
                                    [SuppliesHistorics].[Capacity], [SuppliesHistorics].[ColorValue], [SuppliesHistorics].[StatusRemain], 
                                    [SuppliesHistorics].[ClientControlID], [SuppliesHistorics].[ReadingID], [SuppliesHistorics].[SerialNumber], 
                                    [SuppliesHistorics].[SupplyTYpeID] 
                                    FROM [SuppliesHistorics] 
                                    WHERE [SuppliesHistorics].[ReadingID] = '{0}'", readingId.ToString());

                reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sql);
                // An empty result gives an empty list; the reader is closed in finally on both
                // paths.
                return ProcessAllHistorics(reader);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(JalvaTec.Core.Globalization.ResourceHelper.GetString("ErrorFetchingListOfHistorics") + ex.Message);
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Maps rows into new objects one at a time and leaves closing the reader to the caller.
        /// </summary>
        internal List<SupplyHistoric> ProcessAllHistorics(IDataReader reader)
        {
            List<SupplyHistoric> suppliesHistoric = new System.Collections.Generic.List<SupplyHistoric>();
            while (reader.Read())
            {
                SupplyHistoric supplyHistoric = new SupplyHistoric();
                // Rows whose SupplyHistoricID is zero or negative are skipped, and the object
                // created for them is dropped.
                if (System.Convert.ToInt32(reader["SupplyHistoricID"]) > 0)
                {
                    supplyHistoric.Id = System.Convert.ToInt32(reader["SupplyHistoricID"]);
                    supplyHistoric.Description = System.Convert.ToString(reader["Description"]);
                    supplyHistoric.PartNumber = System.Convert.ToString(reader["PartNumber"]);
                    supplyHistoric.Capacity = System.Convert.ToInt32(reader["Capacity"]);
                    // ColorValue uses ToString, so a DBNull becomes an empty string, while the
                    // Convert.ToInt32 columns throw on DBNull.
                    supplyHistoric.ColorValue = reader["ColorValue"].ToString();
                    supplyHistoric.StatusRemain = System.Convert.ToInt32(reader["StatusRemain"]);
                    supplyHistoric.ClientControlID = System.Convert.ToString(reader["ClientControlID"]);
                    supplyHistoric.ReadingID = System.Convert.ToInt32(reader["ReadingID"]);
                    supplyHistoric.SerialNumber = System.Convert.ToString(reader["SerialNumber"]);
                    supplyHistoric.SupplyTypeID = System.Convert.ToInt32(reader["SupplyTYpeID"]);
                    suppliesHistoric.Add(supplyHistoric);
                }
            }
            return suppliesHistoric;
        }

        internal int Insert(SupplyHistoric supplyHistoric)
        {
            try
            {
                // The connection stays open across the insert and the @@Identity query because
                // @@Identity reports the last identity value in the current session.
                _provider.Connection.Open();

                // Parameters are declared with their types first and given values by index. The
                // order of the Add calls and of the index assignments must match; for example
                // index 6 is ReadingID.
                DataBaseParameters dataBaseParameters = new DataBaseParameters(_provider);
                dataBaseParameters.Add("Description", SqlDbType.NVarChar);
                dataBaseParameters.Add("PartNumber", SqlDbType.NVarChar);
                dataBaseParameters.Add("Capacity", SqlDbType.Int);
                dataBaseParameters.Add("ColorValue", SqlDbType.NVarChar);
                dataBaseParameters.Add("StatusRemain", SqlDbType.Int);
                dataBaseParameters.Add("ClientControlID", SqlDbType.NVarChar);
                dataBaseParameters.Add("ReadingID", SqlDbType.Int);
                dataBaseParameters.Add("SerialNumber", SqlDbType.NVarChar);
                dataBaseParameters.Add("SupplyTYpeID", SqlDbType.Int);

                dataBaseParameters[0].Value = supplyHistoric.Description;
                dataBaseParameters[1].Value = supplyHistoric.PartNumber;
                dataBaseParameters[2].Value = supplyHistoric.Capacity;
                dataBaseParameters[3].Value = supplyHistoric.ColorValue;
                dataBaseParameters[4].Value = supplyHistoric.StatusRemain;
                dataBaseParameters[5].Value = supplyHistoric.ClientControlID;
                dataBaseParameters[6].Value = supplyHistoric.ReadingID;
                dataBaseParameters[7].Value = supplyHistoric.SerialNumber;
                dataBaseParameters[8].Value = supplyHistoric.SupplyTypeID;

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "INSERT INTO SuppliesHistorics " +
                    "(Description, PartNumber, Capacity, ColorValue, StatusRemain, ClientControlID, ReadingID, SerialNumber, SupplyTYpeID) " +
                    "Values (@Description, @PartNumber, @Capacity, @ColorValue, @StatusRemain, @ClientControlID, @ReadingID, @SerialNumber, @SupplyTYpeID)",
                    dataBaseParameters);

                // Returns the SupplyHistoricID generated by the insert just run.
                object obj = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [SuppliesHistorics]");

                _provider.Connection.Close();

                // This exception is raised inside the try, so the catch wraps it again with its
                // own prefix.
                if (obj == null)
                {
                    throw new System.Exception("Falha ao resgatar chave primeária de insert de tupla na tabela SuppliesHistorics.");
                }

                return System.Convert.ToInt32(obj);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Falha ao inserir SupplyHistoric: " + ex.Message);
            }
            finally
            {
                // Closes the connection only when an exception left it open; on success it was
                // closed above.
                if (_provider != null && _provider.Connection.State == ConnectionState.Open)
                {
                    _provider.Connection.Close();
                }
            }
        }

        internal void Update(SupplyHistoric supplyHistoric)
        {
            try
            {
                // Parameters here take their values in the Add call itself. ReadingID is not in
                // the SET list, so an update never moves a historic to another reading.
                DataBaseParameters dataBaseParameters = new DataBaseParameters(_provider);
                dataBaseParameters.Add("description", supplyHistoric.Description);
                dataBaseParameters.Add("partNumber", supplyHistoric.PartNumber);
                dataBaseParameters.Add("capacity", supplyHistoric.Capacity);
                dataBaseParameters.Add("colorValue", supplyHistoric.ColorValue);
                dataBaseParameters.Add("statusRemain", supplyHistoric.StatusRemain);
                dataBaseParameters.Add("clientControlID", supplyHistoric.ClientControlID);
                dataBaseParameters.Add("serialNumber", supplyHistoric.SerialNumber);
                dataBaseParameters.Add("supplyTYpeID", supplyHistoric.SupplyTypeID);
                dataBaseParameters.Add("supplyHistoricID", supplyHistoric.Id);

                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Update SuppliesHistorics " +
                    "Set Description=@description, PartNumber=@partNumber, Capacity=@capacity, ColorValue=@colorValue, StatusRemain=@statusRemain, ClientControlID=@clientControlID, SerialNumber=@serialNumber, SupplyTYpeID=@supplyTYpeID " +
                    "Where SupplyHistoricID=@supplyHistoricID",
                    dataBaseParameters);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Falha ao atualizar SupplyHistoric: " + ex.Message);
            }
        }

        internal void Delete(SupplyHistoric supplyHistoric)
        {
            try
            {
                // Only the Id is used, and any other field of the object is ignored; an id with no
                // row deletes nothing.
                DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "Delete from SuppliesHistorics Where SupplyHistoricID = " + supplyHistoric.Id.ToString());
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Falha ao remover SupplyHistoric: " + ex.Message);
            }
        }
    }
}
