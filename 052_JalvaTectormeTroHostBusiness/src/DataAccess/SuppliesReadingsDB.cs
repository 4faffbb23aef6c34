/*
 * Reads and writes printer supply readings and their per-supply history rows over the inherited
 * _provider, building most SQL as text with the values formatted in. Readings come back newest
 * first by DateTimeRead. RetrieveAll and RetrieveLastRead fill each reading's histories with a
 * second query through SuppliesHistoricsDB, while RetrieveReadingAndSuppliesList gets them from
 * one join. The inserts open the connection themselves so the INSERT and the @@Identity lookup
 * that follows share one session and return the new ReadingID. Failures are rethrown as new
 * exceptions whose message is a localized or fixed text followed by the original message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using JalvaTec.Core.DataAccess;
using JalvaTec.Core.Globalization;

namespace JalvaTec.tormeTro.Host.Business.DataAccess
{
	internal class SuppliesReadingsDB : DB
	{
		#region Methods

		#region Retrieves
		/// <summary>
		/// Builds one SupplyReading per row for the device, newest first, and attaches its
		/// histories with a separate query per reading. An empty result gives an empty list, not
		/// null.
		/// </summary>
		internal List<SupplyReading> RetrieveAll(PrinterDevice pd)
		{
			List<SupplyReading> suppliesReadings = new List<SupplyReading>();
			SuppliesHistoricsDB suppliesHistoricDB = new SuppliesHistoricsDB();

			IDataReader r = ProcessAllReading(pd.Id);
			while (r.Read())
			{
				SupplyReading sr = new SupplyReading();
				// A non-positive ReadingID ends the whole loop, so that row and every older row
				// are left out, not just that one row.
				if (Convert.ToInt32(r["ReadingID"]) <= 0)
				{
					break;
				}

				sr.Id = Convert.ToInt32(r["ReadingID"]);
				sr.PrinterDeviceID = Convert.ToInt32(r["PrinterDeviceID"]);
				sr.CounterTotal = Convert.ToInt32(r["CounterTotal"]);
				sr.CounterColor = Convert.ToInt32(r["CounterColor"]);
				sr.DateTimeRead = Convert.ToDateTime(r["DateTimeRead"]);
				 
				sr.SuppliesHistorics = suppliesHistoricDB.GetSuppliesHistoric(sr.Id);
				suppliesReadings.Add(sr);
			}

			// Closing here releases the reader returned by ProcessAllReading, which this method
			// owns once it has it.
			if (!r.IsClosed)
			{
				r.Close();
			}

			return suppliesReadings;
		}

		/// <summary>
		/// Returns an open reader that the caller must read and close. Only errors raised while
		/// running the query are wrapped here; errors raised while reading surface in the caller.
		/// </summary>
		internal IDataReader ProcessAllReading(int pdID)
		{
			try
			{
				string query = string.Format(@"SELECT [ReadingID], [PrinterDeviceID], [CounterTotal], 
											[CounterColor], [DateTimeRead] 
											FROM [SuppliesReadings] 
											WHERE [PrinterDeviceID] = '{0}' Order By DateTimeRead Desc", pdID.ToString());

				return DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query);
				 
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceHelper.GetString("ErrorFetchingListOfReading") + ex.Message);
			}
		}

		/// <summary>
		/// Like ProcessAllReading, this query orders by DateTimeRead descending, so the newest row
		/// comes first.
		/// </summary>
		internal IDataReader ProcessLastReading(int pdID)
		{
			try
			{
				// The ReadingID tiebreak decides between readings with the same DateTimeRead: if
				// IDs 7 and 9 share the same second, 9 comes first.
				string query = string.Format(@"SELECT [ReadingID], [PrinterDeviceID], [CounterTotal], 
									[CounterColor], [DateTimeRead] 
									FROM [SuppliesReadings] 
									WHERE [PrinterDeviceID] = {0} Order By DateTimeRead Desc, ReadingID Desc", pdID.ToString());

				return DataBaseHelper.ExecuteReader(_provider, CommandType.Text, query);
				 
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceHelper.GetString("ErrorFetchingListOfReading") + ex.Message);
			}
		}
		 
		
		/// <summary>
		/// Returns the newest reading of the device, or null when the device has no
		/// readings or the first ReadingID is not positive.
		/// </summary>
		internal SupplyReading RetrieveLastRead(int printerDeviceID)
		{
			SupplyReading supplyReading = new SupplyReading();
			SuppliesHistoricsDB suppliesHistoricDB = new SuppliesHistoricsDB();

			IDataReader r = ProcessLastReading(printerDeviceID);
			// Only the first row is used, because the body either breaks on a non-positive ID or
			// returns, so the loop runs at most once.
			while (r.Read())
			{
				if (Convert.ToInt32(r["ReadingID"]) <= 0)
				{
					break;
				}

				supplyReading.Id = Convert.ToInt32(r["ReadingID"]);
				supplyReading.PrinterDeviceID = Convert.ToInt32(r["PrinterDeviceID"]);
				supplyReading.CounterTotal = Convert.ToInt32(r["CounterTotal"]);
				supplyReading.CounterColor = Convert.ToInt32(r["CounterColor"]);
				supplyReading.DateTimeRead = Convert.ToDateTime(r["DateTimeRead"]);

				supplyReading.SuppliesHistorics = suppliesHistoricDB.GetSuppliesHistoric(supplyReading.Id);
				
				// The reader is closed here because the return skips the close that follows the
				// loop.
				if (!r.IsClosed)
				{
					r.Close();
				}
				return supplyReading;
			}
			
			if (!r.IsClosed)
			{
				r.Close();
			}
			return null;
		}

		/// <summary>
		/// Inserts the reading, fetches its new identity, then inserts one SuppliesHistorics row
		/// per entry in reading.SuppliesHistorics with that ID and returns the ID. A null
		/// SuppliesHistorics list throws inside the loop and is wrapped like any other error.
		/// </summary>
		internal int InsertReadingAndHistorics(SupplyReading reading)
		{
			string query = string.Empty;
			try
			{
				// The connection is opened explicitly so the INSERT and the @@Identity query below
				// run on the same connection. @@Identity reports the last identity generated in
				// that session.
				_provider.Connection.Open();

				// The date is formatted with a fixed pattern and the invariant culture, so a
				// reading taken at 2:05:09 PM is written with "14:05:09" whatever the thread
				// culture is.
				query = string.Format("INSERT INTO SuppliesReadings (PrinterDeviceID, CounterTotal, CounterColor, DateTimeRead) Values ({0}, {1}, {2}, '{3}')",
					reading.PrinterDeviceID, reading.CounterTotal,
					reading.CounterColor, reading.DateTimeRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));

				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);

				object insertedReadingId = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [SuppliesReadings]");

				// The connection is closed before the history inserts, so those run outside the
				// session used for the identity lookup.
				_provider.Connection.Close();

				if (insertedReadingId != null)
				{
					int readingID = Convert.ToInt32(insertedReadingId);

					foreach (SupplyHistoric sup in reading.SuppliesHistorics)
					{
						// A fresh parameter set is built for each history row. The index
						// assignments below follow the Add order, so adding or reordering a
						// parameter means changing both lists and the SQL text.
						DataBaseParameters commandParameter = new DataBaseParameters(_provider);
						commandParameter.Add("Description", SqlDbType.NVarChar);
						commandParameter.Add("PartNumber", SqlDbType.NVarChar);
						commandParameter.Add("Capacity", SqlDbType.Int);
						commandParameter.Add("ColorValue", SqlDbType.NVarChar);
						commandParameter.Add("StatusRemain", SqlDbType.Int);
						commandParameter.Add("ClientControlID", SqlDbType.NVarChar);
						commandParameter.Add("ReadingID", SqlDbType.Int);
						commandParameter.Add("SerialNumber", SqlDbType.NVarChar);
						commandParameter.Add("SupplyTYpeID", SqlDbType.Int);

						commandParameter[0].Value = sup.Description;
						commandParameter[1].Value = sup.PartNumber;
						commandParameter[2].Value = sup.Capacity;
						commandParameter[3].Value = sup.ColorValue; 
						commandParameter[4].Value = sup.StatusRemain;
						commandParameter[5].Value = sup.ClientControlID;
						commandParameter[6].Value = readingID;
						commandParameter[7].Value = sup.SerialNumber;
						commandParameter[8].Value = sup.SupplyTypeID;

						DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, "INSERT INTO SuppliesHistorics (Description, PartNumber, Capacity, ColorValue, StatusRemain, ClientControlID, ReadingID, SerialNumber, SupplyTYpeID) Values (@Description, @PartNumber, @Capacity, @ColorValue, @StatusRemain, @ClientControlID, @ReadingID, @SerialNumber, @SupplyTYpeID)", commandParameter);
						
					}
					return Convert.ToInt32(insertedReadingId);
				}
				else
				{
					// This throw is inside the try, so the catch below wraps it a second time with
					// the insert error text and the query.
					throw new Exception(ResourceHelper.GetString("ReturnObjectIsnullForReading."));
				}
			}
			catch (Exception ex)
			{
				// The query text is appended to the message. It is still empty when the failure
				// happens before it is built, for example when opening the connection fails.
				throw new Exception(ResourceHelper.GetString("ErrorInsertingSuppliesReadingsObject") + ex.Message + " Query 01 = " + query);
			}
			finally
			{
				query = string.Empty;
				// Closes the connection when an exception left it open between Open and the
				// explicit Close.
				if (_provider != null && _provider.Connection.State == ConnectionState.Open)
				{
					_provider.Connection.Close();
				}
			}
		}
		/// <summary>
		/// Deletes every reading of the given device without opening the connection first. Its
		/// SuppliesHistorics rows are not touched by this statement.
		/// </summary>
		internal void DeleteAll(PrinterDevice pd)
		{
			string query = string.Empty;
			try
			{
				query = string.Format("DELETE FROM SuppliesReadings WHERE PrinterDeviceID = '{0}'", pd.Id);

				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
				_provider.Connection.Close();
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceHelper.GetString("ErrorDELETEListSuppliesHistoric") + ex.Message);
			}
			finally
			{
				if (_provider.Connection.State == ConnectionState.Open)
				{
					_provider.Connection.Close();
				}
			}
		}
		/// <summary>
		/// Deletes one reading by ID, opening the connection itself and closing it in finally even
		/// when the delete fails.
		/// </summary>
		internal void Delete(int supplyReadingID)
		{
			string query = string.Empty;
			try
			{
				_provider.Connection.Open();
				query = string.Format("DELETE FROM SuppliesReadings WHERE ReadingID = '{0}'", supplyReadingID);

				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceHelper.GetString("ErrorDELETEListSuppliesHistoric") + ex.Message);
			}
			finally
			{
				if (_provider.Connection.State == ConnectionState.Open)
				{
					_provider.Connection.Close();
				}
			}
		}
		 
		/// <summary>
		/// The inner join returns nothing for a reading without histories, so such a device gives
		/// null. Rows are ordered newest reading first, and only the histories of that reading
		/// are kept.
		/// </summary>
		internal SupplyReading RetrieveReadingAndSuppliesList(PrinterDevice printerDevice)
		{
			IDataReader reader = null;
			try
			{
				StringBuilder sbQuery = new StringBuilder(@"Select * from SuppliesReadings ");
				sbQuery.Append(@"Inner Join SuppliesHistorics on SuppliesReadings.ReadingID = SuppliesHistorics.ReadingID ");
				sbQuery.Append(@"Where PrinterDeviceID = " + printerDevice.Id.ToString() + " Order By SuppliesReadings.DateTimeRead Desc, SuppliesReadings.ReadingID Desc");

				reader = DataBaseHelper.ExecuteReader(_provider, CommandType.Text, sbQuery.ToString());

				// The first row supplies both the reading's columns and its first history, since
				// the join repeats the reading columns on every history row.
				if (reader.Read())
				{
					SupplyReading readingItem = new SupplyReading();
					readingItem.Id = Convert.ToInt32(reader["ReadingID"]);
					readingItem.PrinterDeviceID = Convert.ToInt32(reader["PrinterDeviceID"]);
					readingItem.CounterTotal = Convert.ToInt32(reader["CounterTotal"]);
					readingItem.CounterColor = Convert.ToInt32(reader["CounterColor"]);
					readingItem.DateTimeRead = Convert.ToDateTime(reader["DateTimeRead"]);
					readingItem.SuppliesHistorics = new List<SupplyHistoric>();

					SupplyHistoric supplyItem = new SupplyHistoric();
					supplyItem.Id = Convert.ToInt32(reader["SupplyHistoricID"]);
					supplyItem.Description = Convert.ToString(reader["Description"]);
					supplyItem.PartNumber = Convert.ToString(reader["PartNumber"]);
					supplyItem.Capacity = Convert.ToInt32(reader["Capacity"]);
					supplyItem.ColorValue = reader["ColorValue"].ToString();
					supplyItem.StatusRemain = Convert.ToInt32(reader["StatusRemain"]);
					supplyItem.ClientControlID = Convert.ToString(reader["ClientControlID"]);
					supplyItem.ReadingID = readingItem.Id;
					supplyItem.SerialNumber = Convert.ToString(reader["SerialNumber"]);
					supplyItem.SupplyTypeID = Convert.ToInt32(reader["SupplyTYpeID"]);

					readingItem.SuppliesHistorics.Add(supplyItem);

					while (reader.Read())
					{
						// The ordering keeps the rows of each reading together, so the first
						// different ReadingID marks the end of the newest reading. For example,
						// rows with IDs 9, 9, 7 keep two histories for reading 9 and stop at 7.
						if (Convert.ToInt32(reader["ReadingID"]) != readingItem.Id)
						{
							break;
						}
						supplyItem = new SupplyHistoric();
						supplyItem.Id = Convert.ToInt32(reader["SupplyHistoricID"]);
						supplyItem.Description = Convert.ToString(reader["Description"]);
						supplyItem.PartNumber = Convert.ToString(reader["PartNumber"]);
						supplyItem.Capacity = Convert.ToInt32(reader["Capacity"]);
						supplyItem.ColorValue = reader["ColorValue"].ToString();
						supplyItem.StatusRemain = Convert.ToInt32(reader["StatusRemain"]);
						supplyItem.ClientControlID = Convert.ToString(reader["ClientControlID"]);
						supplyItem.ReadingID = readingItem.Id;
						supplyItem.SerialNumber = Convert.ToString(reader["SerialNumber"]);
						supplyItem.SupplyTypeID = Convert.ToInt32(reader["SupplyTYpeID"]);

						readingItem.SuppliesHistorics.Add(supplyItem);
					}

					
					return readingItem;
				}

				return null;
			}
			catch (Exception ex)
			{
				throw new Exception("Falha ao buscar Reading e supplieslist: " + ex.Message);
			}
			finally
			{
				// This also runs after a return, so the reader is closed on success, on a null
				// result and on error.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion

		#region Updates

		/// <summary>
		/// Rewrites every column of the reading with the given Id, using the same invariant date
		/// format as the inserts. Its history rows are left as they are.
		/// </summary>
		internal void Update(SupplyReading supplyReading)
		{
			try
			{
				StringBuilder sbQuery = new StringBuilder(@"Update SuppliesReadings Set PrinterDeviceID = " + supplyReading.PrinterDeviceID.ToString()+", ");
				sbQuery.Append(@"CounterTotal = " + supplyReading.CounterTotal.ToString()+ ", ");
				sbQuery.Append(@"CounterColor = " + supplyReading.CounterColor.ToString()+ ", ");
				sbQuery.Append(@"DateTimeRead = '" + supplyReading.DateTimeRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)+ "' ");
				sbQuery.Append(@"Where ReadingID = " + supplyReading.Id.ToString());

				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, sbQuery.ToString());
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao atualizar objeto SupplyReading: " + ex.Message);
			}
		}
		/// <summary>
		/// Removes all SuppliesHistorics rows tied to the reading's Id and leaves the reading row
		/// itself.
		/// </summary>
		internal void DeleteAllSuppliesHistoric(SupplyReading supplyReading)
		{
			try
			{ 
				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, @"Delete from SuppliesHistorics Where ReadingID = " + supplyReading.Id.ToString());
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao atualizar objeto SupplyReading: " + ex.Message);
			}
		}
		#endregion
		
		#region Insert

		internal int Insert(SupplyReading reading)
		{
			string query = string.Empty;
			try
			{
				_provider.Connection.Open();

				query = string.Format("INSERT INTO SuppliesReadings (PrinterDeviceID, CounterTotal, CounterColor, DateTimeRead) Values ({0}, {1}, {2}, '{3}')",
					reading.PrinterDeviceID, reading.CounterTotal,
					reading.CounterColor, reading.DateTimeRead.ToString("yyyy/MM/dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture));

				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, query);

				object insertedReadingId = DataBaseHelper.ExecuteScalar(_provider, CommandType.Text, "Select @@Identity as [SuppliesReadings]");

				_provider.Connection.Close();

				if (insertedReadingId != null)
				{
					return Convert.ToInt32(insertedReadingId);
				}
				else
				{
					throw new Exception(ResourceHelper.GetString("ReturnObjectIsnullForReading."));
				}
			}
			catch (Exception ex)
			{
				throw new Exception(ResourceHelper.GetString("ErrorInsertingSuppliesReadingsObject") + ex.Message + " Query 01 = " + query);
			}
			finally
			{
				query = string.Empty;
				if (_provider != null && _provider.Connection.State == ConnectionState.Open)
				{
					_provider.Connection.Close();
				}
			}
		}

		#endregion

		#region Delete

		/// <summary>
		/// Empties the whole SuppliesReadings table for every device. The history table is not part
		/// of this statement.
		/// </summary>
		internal void DeleteAll()
		{
			try
			{
				DataBaseHelper.ExecuteNonQuery(_provider, CommandType.Text, @"Delete from SuppliesReadings");
			}
			catch (Exception ex)
			{
				throw new Exception("Erro ao excluir todos os dados da tabele SuppliesReadings: " + ex.Message);
			}
		}
		#endregion

		#endregion
	}
}
