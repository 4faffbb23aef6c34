/*
 * Gathers locally recorded print-quota debits, groups them per quota object into a
 * QuotasSendDebits payload, sends that payload as JSON through DC.SyncQuotas and stores the
 * balances the server returns. SendDebitsToServer is the entry point. It reads the quota info and
 * the stored "DebitID" parameter, then builds one batch from synced objects (type "1") and
 * unsynced objects (type "3"). When the ParcialSendDebits registry flag is set, it first sends
 * each synced user's debits in a separate request and then batches the unsynced ones. Both send
 * paths handle the reply the same way: a string reply is an error text, and a stream reply is
 * parsed into domains, users and balances. The instance fields carry state from building to
 * sending: the highest debit and unsync balance ids decide what is marked sent and removed, and
 * the ids gathered by the single-user builders are consumed and reset by CleanDebitsSingleUser.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Common.Log;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.JsonParsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Serializer;
using JalvaTec.tormeTro.Host.Cache.Sync.DC;
using RepositorioAdoParameters = JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoParameters;
using RepositorioAdoQuotaDebits = JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoQuotaDebits;
using RepositorioAdoQuotaInfo = JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoQuotaInfo;
using RepositorioAdoSyncBalancesValues = JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoSyncBalancesValues;
using RepositorioAdoUnsyncBalancesValues = JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO.RepositorioAdoUnsyncBalancesValues;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;
using Parameters = JalvaTec.tormeTro.Host.Cache.Business.Parameters;

namespace JalvaTec.tormeTro.Host.Cache.Sync.Business
{
	using Domain = JalvaTec.tormeTro.Host.Cache.Business.Domain;

	/// <summary>
	/// The fields below are written while a payload is built and read when its reply is handled, so
	/// building and sending one payload have to run on the same instance, one after the other.
	/// </summary>
	public class SyncQuotasDebits : ISyncQuotasDebits
	{
		/// <summary>
		/// Highest DebitID added by SyncDebits or UnSyncDebits; SalveLastID stores it as the
		/// "DebitID" parameter. It is only ever raised, so on a reused instance it keeps the
		/// highest id from earlier runs.
		/// </summary>
		private long _lastDebit;

		/// <summary>
		/// Balance row id of the payload built by the sync or unsync single-user overload;
		/// CleanDebitsSingleUser compares debit ObjectIDs with it and then sets it back to 0.
		/// </summary>
		private int _objectId;
		/// <summary>
		/// Highest UnsyncBalancesValuesID placed in the batch; after a successful batch send it is
		/// passed to RemoveLastedSync.
		/// </summary>
		private int _lastDebitUnSync;
		/// <summary>
		/// Debit ids gathered by GetDebitID for a single-user send; null until the first id is
		/// added, and set back to null by CleanDebitsSingleUser.
		/// </summary>
		private List<long> _singleDebitsSync;

		/// <summary>
		/// Runs one send cycle. Nothing is sent when the "DebitID" parameter is missing (it is then
		/// created as "0" for the next run), when no debit exists, or when the newest debit id
		/// equals the stored id, as it does right after SalveLastID has stored the newest id.
		/// </summary>
		public void SendDebitsToServer()
		{

			GlobalizationSettings.InitializeCulture();

			Logger.Debug("Start Send Debits to Server");

			var repositorioQuotaInfo = new RepositorioAdoQuotaInfo();

			// Retorno a quota informado no servidor de banco
			var quotasInfo = repositorioQuotaInfo.Retrieve();

			// With no quota info row, quotasInfo is null and falls through here; the send below
			// is skipped when it is null.
			if (quotasInfo != null && quotasInfo.QuotaObjectType == QuotaObjectTypes.Printers)
			{
				// For printer quotas the call goes out with an empty key and an empty payload and
				// the method ends; none of the local debit tables are read.
				new DC.SyncQuotas().SendDebits("", "");  // Debitos de Grupos são sincronizados por serviço diferente
				return;
			}

			var repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
			var repositorioSyncBalancesValues = new RepositorioAdoSyncBalancesValues();
			var repositorioUnsyncBalancesValues = new RepositorioAdoUnsyncBalancesValues();

			// The ParcialSendDebits registry value selects the per-user send mode and defaults to
			// "false". Convert.ToBoolean accepts only "true" or "false" in any casing, so any
			// other text throws here.
			var singleUserOnly = Convert.ToBoolean(Registry.Read(RegistryRoot.CurrentConfig,
		  @"Software\JalvaTec\tormeTro\Host", "ParcialSendDebits", "false").ToString());
			// Id of the last debit already sent. The batch builders pass it to their queries, and
			// SalveLastID advances it.
			var lastSyncId = new RepositorioAdoParameters().Retrieve("DebitID");

			if (lastSyncId != null)
			{
				Logger.Debug("LastSyncId", lastSyncId.Value);
				var lastDebit = new RepositorioAdoQuotaDebits().RetrieveLast();
				var lastDebitId = Convert.ToInt64(lastSyncId.Value);
				// Example: stored DebitID 120 and newest debit 120 means there is nothing to send;
				// a newest debit of 135 starts a cycle. quotasInfo is checked here as well because
				// its QuotasType goes into the payload.
				if (lastDebit != null && lastDebitId != lastDebit.DebitID && quotasInfo != null)
				{
					var debits = new QuotasSendDebits();
					debits.QuotaHostID =
						new JalvaTec.tormeTro.Host.Cache.Sync.Business.SyncHostId().GetHostId().ToString(CultureInfo.InvariantCulture);
					Logger.Debug("QuotaHostID", debits.QuotaHostID);
					debits.QuotaType = quotasInfo.QuotasType;
					Logger.Debug("QuotaType", debits.QuotaType.ToString());
					debits.ObjectList = new List<ObjectList>();
					// In per-user mode, each synced user's debits go out in a separate request
					// immediately; the unsynced debits below still go out together in the batch.
					if (singleUserOnly)
					{
						var debitsAll = repositorioQuotaDebits.RetrieveAll();
						// Grouping serves only to get the distinct ObjectIDs.
						// SendDebitsToServerSingleUser fetches each user's debits again through
						// its balance row.
						foreach (var debitsGrouped in debitsAll.GroupBy(u => u.ObjectID).ToList())
						{
							// First we check if the user still exists in the balance table
							var syncBalance = repositorioSyncBalancesValues.Retrieve(debitsGrouped.Key);
							// If it exists then we proceed to send the debits
							if (syncBalance != null)
							{
								SendDebitsToServerSingleUser(syncBalance);
							}
						}
					}
					else
					{
						// Batch mode: synced users are added first, then UnSyncDebits appends the
						// unsynced ones to the same payload.
						SyncDebits(repositorioQuotaDebits, repositorioSyncBalancesValues, lastSyncId, debits);
						Logger.Debug("Final da Montagem de debitos Sincronizados");
					}

					UnSyncDebits(repositorioQuotaDebits, repositorioUnsyncBalancesValues, lastSyncId, debits);
					Logger.Debug("Final da Montagem de debitos Não Sincronizados");

					// One request covers the whole cycle. If it throws, the exception leaves this
					// method and the stored DebitID stays as it was, so the same debits are
					// collected again next time.
					SendDebits(debits);
				}
			}
			else
			{
				Logger.Debug("Sem Debitos");
				// Seeds the parameter so the next cycle starts from id 0; this cycle sends
				// nothing.
				new RepositorioAdoParameters().Insert(new Parameters() { Name = "DebitID", Value = "0" });
			}
			repositorioQuotaDebits = null;
			repositorioSyncBalancesValues = null;
			repositorioUnsyncBalancesValues = null;
		}

		/// <summary>
		/// Adds one ObjectList of type "3" for each object id returned for unsynced debits, naming
		/// the object "domain\logon". Object ids without an unsync balance row are skipped, and
		/// their debits are not sent. The highest balance id and debit id are recorded through
		/// GetLastUnsync and GetLastValue.
		/// </summary>
		private void UnSyncDebits(RepositorioAdoQuotaDebits adoQuotaDebits, RepositorioAdoUnsyncBalancesValues repositorioAdoUnsyncBalancesValues, Parameters lastSyncId, QuotasSendDebits debits)
		{
			try
			{
				// Yields object ids, not debits; each id is resolved to a balance row, and its
				// debits are fetched again below.
				var allByIsSyncQuotaDebit = adoQuotaDebits.RetrieveAllByIsSyncQuotaDebit(false, Convert.ToInt64(lastSyncId.Value));
				Logger.Debug("Montagem de Debitos Não Sincronizados.", allByIsSyncQuotaDebit.Count.ToString());
				foreach (var objectId in allByIsSyncQuotaDebit)
				{
					var objectList = new ObjectList();
					objectList.DebitsList = new List<DebitsList>();

					var retrieveSyncUser = repositorioAdoUnsyncBalancesValues.Retrieve(objectId);
					if (retrieveSyncUser != null)
					{
						objectList.ObjectText = string.Format("{0}\\{1}", retrieveSyncUser.Domain, retrieveSyncUser.LogonName);

						// Para salvar o ultimo unsyncbalance
						GetLastUnsync(retrieveSyncUser.UnsyncBalancesValuesID);

						objectList.ObjectType = "3";

						var list = adoQuotaDebits.RetrieveAllByControlId(objectId, Convert.ToInt64(lastSyncId.Value));
						foreach (var quotaDebit in list)
						{
							// The control-id query returns both kinds of debit; only the unsynced ones belong here.
							if (quotaDebit.IsSyncQuotaDebit) continue;
							var debitsList = new DebitsList();
							debitsList.QuotaDebitID =
								quotaDebit.DebitID.ToString(CultureInfo.InvariantCulture);

							// Para salvar o ultimo debito
							GetLastValue(quotaDebit.DebitID);

							// QuotaType selects what is counted. Type 1 sends mono pages, type 2
							// sends mono and colour pages joined by '¬' (12 and 3 give "12¬3"),
							// and type 3 sends the Value field. Any other type leaves DebitValue
							// unassigned here, whereas GetDebitValue returns "0".
							switch (debits.QuotaType)
							{
								case 1:
									debitsList.DebitValue =
										quotaDebit.PagesMono.ToString(CultureInfo.InvariantCulture);
									break;
								case 2:
									debitsList.DebitValue =
										string.Format("{0}¬{1}", quotaDebit.PagesMono, quotaDebit.PagesColor);
									break;
								case 3:
									debitsList.DebitValue =
										quotaDebit.Value.ToString(CultureInfo.InvariantCulture);
									break;
							}

							debitsList.PrinterDeviceID = quotaDebit.PrintDeviceId.ToString(CultureInfo.InvariantCulture);

							// The fixed format keeps the date culture-neutral, e.g. "2024/01/31
							// 14:05:09". The invariant culture is passed, so '/' and ':' are kept
							// as they are, whatever the current culture.
							debitsList.DebitDate = quotaDebit.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

							// The boolean flag goes out as "1" or "0".
							debitsList.IsCorporative = Convert.ToByte(retrieveSyncUser.IsCorporative).ToString(CultureInfo.InvariantCulture);

							objectList.DebitsList.Add(debitsList);
						}
						// The object is added even when no debit passes the filter, which gives it
						// an empty DebitsList.
						debits.ObjectList.Add(objectList);
					}
				}
			}
			catch (Exception ex)
			{
				// Logs to the Windows event log and rethrows, so SendDebitsToServer stops before
				// SendDebits and nothing is marked as sent.
				EventLog.WriteEntry("JalvaTec tormeTro Host",
								ex.Message + " " + ResourceHelper.GetString("ErrorMountingUnSyncDebits"), EventLogEntryType.Error);
				throw;
			}
		}

		/// <summary>
		/// Same shape as UnSyncDebits, but for synced balances: objects of type "1", debits
		/// filtered to IsSyncQuotaDebit, and the highest debit id tracked through GetLastValue. No
		/// unsync balance id is recorded here.
		/// </summary>
		private void SyncDebits(RepositorioAdoQuotaDebits adoQuotaDebits, RepositorioAdoSyncBalancesValues repositorioAdoSyncBalancesValues, Parameters lastSyncId, QuotasSendDebits debits)
		{
			try
			{

				var allByIsSyncQuotaDebit = adoQuotaDebits.RetrieveAllByIsSyncQuotaDebit(true, Convert.ToInt64(lastSyncId.Value));
				Logger.Debug("Montagem de Debitos Sincronizados.", allByIsSyncQuotaDebit.Count.ToString());
				foreach (var objectId in allByIsSyncQuotaDebit)
				{
					var objectList = new ObjectList();
					objectList.DebitsList = new List<DebitsList>();

					var retrieveSyncUser = repositorioAdoSyncBalancesValues.Retrieve(objectId);
					if (retrieveSyncUser != null)
					{
						// A synced object is identified by its numeric UserID in invariant form,
						// not by domain and logon.
						objectList.ObjectText = retrieveSyncUser.UserID.ToString(CultureInfo.InvariantCulture);

						objectList.ObjectType = "1";

						var list = adoQuotaDebits.RetrieveAllByControlId(objectId, Convert.ToInt64(lastSyncId.Value));
						foreach (var quotaDebit in list)
						{
							// The control-id query returns both kinds of debit; only the synced ones belong here.
							if (!quotaDebit.IsSyncQuotaDebit) continue;
							var debitsList = new DebitsList();
							debitsList.QuotaDebitID =
								quotaDebit.DebitID.ToString(CultureInfo.InvariantCulture);

							// Para salvar o ultimo debito
							GetLastValue(quotaDebit.DebitID);
							switch (debits.QuotaType)
							{
								case 1:
									debitsList.DebitValue =
										quotaDebit.PagesMono.ToString(CultureInfo.InvariantCulture);
									break;
								case 2:
									debitsList.DebitValue =
										string.Format("{0}¬{1}", quotaDebit.PagesMono, quotaDebit.PagesColor);
									break;
								case 3:
									debitsList.DebitValue =
										quotaDebit.Value.ToString(CultureInfo.InvariantCulture);
									break;
							}

							debitsList.PrinterDeviceID = quotaDebit.PrintDeviceId.ToString();


							debitsList.DebitDate = quotaDebit.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

							debitsList.IsCorporative = Convert.ToByte(retrieveSyncUser.IsCorporative).ToString();


							objectList.DebitsList.Add(debitsList);
						}
						debits.ObjectList.Add(objectList);
					}
				}

			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("JalvaTec tormeTro Host",
								ex.Message + " " + ResourceHelper.GetString("ErrorMountingSyncDebits"), EventLogEntryType.Error);
				throw;
			}
		}

		/// <summary>
		/// Serializes the payload, optionally traces it, sends it and handles the reply. Only after
		/// domains, users and balances are all stored are the sent unsync balances removed and
		/// DebitID advanced, so a failure part way through leaves the ids unchanged and the debits
		/// are sent again next cycle.
		/// </summary>
		private void SendDebits(QuotasSendDebits debits)
		{
			try
			{
				Logger.Debug("SendDebit para o server", "TOTAL DEBITS" + debits.ObjectList.Count.ToString());

				var serializer = new QuotaDebitsAttachmentSerializer();
				var json = serializer.Serializer(debits);

				// The trace is written before the request, so it also records payloads whose send
				// then fails.
				SalvaDebitJson(json);

				var syncQuotas = new DC.SyncQuotas();

				// Cloud uses the cloud enterprise key, Hybrid uses the 360 key only when its flag
				// is on, and Local uses none; a server type not listed keeps the empty string.
				string enterpriseKey = "";
				switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
				{
					case ServerSettings.ServerType.Cloud:
						enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
						break;
					case ServerSettings.ServerType.Hybrid:
						enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ?
																				  JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
						break;
					case ServerSettings.ServerType.Local:
						enterpriseKey = string.Empty;
						break;
				}
				// Only "***" or an empty string is logged, never the key itself.
				Logger.Debug("SendDebit para o server", string.IsNullOrEmpty(enterpriseKey) ? string.Empty : "***");
				// Returns either a string holding an error text or a Stream holding the answer;
				// both cases are handled below.
				var attachment = syncQuotas.SendDebits(enterpriseKey, json);

				var parser = new DataAttachmentParser();

				if (attachment is string)
				{
					// ToLower makes this match case-insensitive for the known "quota type differs
					// from the server" message. That reply is treated as final: the collected id
					// is stored as sent, both balance tables are cleared, and the method returns
					// without throwing.
					if (attachment.ToString().ToLower().Contains("tipo de cota é diferente do servidor"))
					{
						Logger.Debug("Erro ao enviar debitos, Tipo de cota é diferente do servidor");
						EventLog.WriteEntry("JalvaTec tormeTro Host",
								 ResourceHelper.GetString("SendDebitsReturnError"), EventLogEntryType.Error);
						SalveLastID();
						CleanQuotas();
					}
					else
					{
						EventLog.WriteEntry("JalvaTec tormeTro Host",
							  attachment + " " + ResourceHelper.GetString("SendDebitsReturnUnknownError"), EventLogEntryType.Error);
						Logger.Debug("JalvaTec tormeTro Host", attachment + "Em: sendDebits retorno");
						// Any other error text becomes an exception; the catch below logs it a
						// second time and rethrows it, and no id is advanced.
						throw new Exception(attachment.ToString());
					}
					return;
				}

				// A reply that is neither a string nor a Stream makes this cast throw.
				string jsonAttach = (string)parser.Parse((Stream)attachment);

				var jsonParser = new DebitsJsonParser();
				AccountsBalancesList accountsBalancesList = (AccountsBalancesList)jsonParser.Parse(jsonAttach);

				Logger.Debug("Atualizar dominios Balances");
				UpdateDomains(accountsBalancesList.Domains);

				Logger.Debug("Atualizar Users Balances");
				UpdateUsers(accountsBalancesList.Users);
				Logger.Debug("Atualizar QuotaBalance");
				QuotaBalanceHelper.SalveQuotasBalance(accountsBalancesList.BalancesValueses);
				Logger.Debug("Removendo UnsyncBalances");
				// Uses the highest unsync balance id that UnSyncDebits recorded for this batch.
				new RepositorioAdoUnsyncBalancesValues().RemoveLastedSync(_lastDebitUnSync);

				Logger.Debug("Salve LastID");
				SalveLastID();
				Logger.Debug("Fim Atualização de balances...");
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("JalvaTec tormeTro Host",
								 ex.Message + ResourceHelper.GetString("SendDebitsReturnUnknownError"), EventLogEntryType.Error);
				Logger.Debug("JalvaTec tormeTro Host", ex.Message + "Em: sendDebits retorno");
				throw;
			}
		}

		/// <summary>
		/// Appends the JSON payload to a per-minute trace file under PathInstall\Trace\Debits when
		/// the DebitsLog registry value is 1; any other number, or an empty value, leaves tracing
		/// off. Errors while creating the folder or writing the file are logged and swallowed, but
		/// a non-numeric DebitsLog value throws before the try.
		/// </summary>
		private void SalvaDebitJson(string jsonAttachment)
		{
			int debitsLog = 0;
			object value = Registry.Read(RegistryRoot.CurrentConfig,
				   @"Software\JalvaTec\tormeTro\Host", "DebitsLog", "");
			if (value.ToString() != "")
			{
				debitsLog = Convert.ToInt32(value.ToString());
			}

			// Se for maior que zero está ativado na Registry o envio massivo de debitos
			if (debitsLog == 1)
			{
				string pathInstall = Registry.Read(RegistryRoot.CurrentConfig,
				  @"Software\JalvaTec\tormeTro\Host", "PathInstall", "").ToString();

				string dirDebitTrace = pathInstall + @"\Trace\Debits";

				try
				{
					if (!Directory.Exists(dirDebitTrace))
					{
						Directory.CreateDirectory(dirDebitTrace);
					}

					// The file name holds only month, day, hour and minute, so every send within
					// the same minute appends to one file, and the same minute in a later year
					// reuses it.
					using (StreamWriter sw = new StreamWriter(pathInstall + @"\Trace\Debits\" + DateTime.Now.ToString("MM-dd-HH-mm") + ".log", true))
					{
						sw.WriteLine(jsonAttachment);

						sw.Close();
					}
				}
				catch (Exception ex)
				{
					EventLog.WriteEntry("JalvaTec tormeTro Host Sync ", ex.Message + " " + ResourceHelper.GetString("SendDebitsCreateFileError"), EventLogEntryType.Error);
				}
			}
		}

		/// <summary>
		/// Called only on the quota-type mismatch reply; it calls the parameterless Remove on both
		/// the synced and the unsynced balance repositories.
		/// </summary>
		private void CleanQuotas()
		{
			new RepositorioAdoSyncBalancesValues().Remove(); 
			new RepositorioAdoUnsyncBalancesValues().Remove();
		}

		/// <summary>
		/// Inserts users from the reply whose UserID is not stored yet; users already stored are
		/// left unchanged.
		/// </summary>
		private void UpdateUsers(List<User> users)
		{
			foreach (User user in users)
			{
				var retrieve = new RepositorioAdoUser().Retrieve(user.UserID);
				if (retrieve == null)
				{
					new RepositorioAdoUser().Insert(user);
				}
			}
		}

		/// <summary>
		/// Upserts domains by name: unknown names are inserted, and known ones are updated with the
		/// received data.
		/// </summary>
		private void UpdateDomains(List<Domain> domains)
		{
			foreach (Domain domain in domains)
			{
				var retrieve = new RepositorioAdoDomain().RetrieveByName(domain.Name);
				if (retrieve == null)
				{
					new RepositorioAdoDomain().Insert(domain);
				}
				else
				{
					new RepositorioAdoDomain().UpdateByName(domain);
				}
			}
		}

		/// <summary>
		/// Keeps the running maximum of the debit ids added to the batch; for ids 7, 12 and 9 it
		/// ends at 12. The first id is logged only while the field is still 0.
		/// </summary>
		private void GetLastValue(long debitId)
		{
			if (_lastDebit == 0)
			{
				Logger.Debug("SendDebit para o server first", debitId.ToString());
			}
			if (debitId > _lastDebit)
				_lastDebit = debitId;
		}

		/// <summary>
		/// Same running maximum for unsync balance row ids; SendDebits later passes it to
		/// RemoveLastedSync.
		/// </summary>
		private void GetLastUnsync(int debitId)
		{
			if (_lastDebitUnSync == 0)
			{
				Logger.Debug("SendDebit para o server first Unsync", debitId.ToString());
			}
			if (debitId > _lastDebitUnSync)
				_lastDebitUnSync = debitId;
		}


		/// <summary>
		/// Does nothing when _lastDebit is 0, which means no batch builder on this instance has
		/// collected a debit. Otherwise that id becomes the stored "DebitID" that the next cycle
		/// compares against, and the same id is passed to the QuotaDebits Remove.
		/// </summary>
		private void SalveLastID()
		{
			if (_lastDebit > 0)
			{
				new RepositorioAdoParameters().Update(new Parameters() { Name = "DebitID", Value = _lastDebit.ToString() });
				Logger.Debug("SendDebit para o server Last", _lastDebit.ToString());
				new RepositorioAdoQuotaDebits().Remove(new QuotaDebits() { DebitID = _lastDebit });
			}
		}

		/// <summary>
		/// Builds and sends a one-object payload for the unsync balance with this id. It takes its
		/// unsynced debits, passing 0 where the batch builders pass the stored DebitID, and
		/// collects their ids for CleanDebitsSingleUser. If no unsync balance matches, the payload
		/// goes out with an empty object list.
		/// </summary>
		public void SendDebitsToServerSingleUser(int objectid)
		{
			var repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
			var repositorioSyncBalancesValues = new RepositorioAdoSyncBalancesValues();
			var repositorioUnsyncBalancesValues = new RepositorioAdoUnsyncBalancesValues();
			var debits = new QuotasSendDebits();
			debits.QuotaHostID =
						new JalvaTec.tormeTro.Host.Cache.Sync.Business.SyncHostId().GetHostId().ToString(CultureInfo.InvariantCulture);
			debits.QuotaType = new RepositorioAdoQuotaInfo().Retrieve().QuotasType;

			debits.ObjectList = new List<ObjectList>();

			Logger.Debug("Montagem dos debitos Unsync", objectid.ToString());
			try
			{
				var objectList = new ObjectList();
				objectList.DebitsList = new List<DebitsList>();

				var retrieveUnsyncUser = repositorioUnsyncBalancesValues.Retrieve(objectid);
				if (retrieveUnsyncUser != null)
				{
					objectList.ObjectText = string.Format("{0}\\{1}", retrieveUnsyncUser.Domain, retrieveUnsyncUser.LogonName);
					// Para salvar o ultimo unsyncbalance
					GetLastUnsync(retrieveUnsyncUser.UnsyncBalancesValuesID);

					//for unsyncbalance
					objectList.ObjectType = "3";

					var quotaDebits = repositorioQuotaDebits.RetrieveAllByControlId(objectid, 0);
					foreach (var quotaDebit in quotaDebits)
					{
						if (!quotaDebit.IsSyncQuotaDebit)
						{
							var debitsList = new DebitsList();
							debitsList.QuotaDebitID = quotaDebit.DebitID.ToString(CultureInfo.InvariantCulture);
							// Para salvar o ultimo debito
							GetDebitID(quotaDebit.DebitID);
							switch (debits.QuotaType)
							{
								case 1:
									debitsList.DebitValue =
										quotaDebit.PagesMono.ToString(CultureInfo.InvariantCulture);
									break;
								case 2:
									debitsList.DebitValue =
										string.Format("{0}¬{1}", quotaDebit.PagesMono, quotaDebit.PagesColor);
									break;
								case 3:
									debitsList.DebitValue =
										quotaDebit.Value.ToString(CultureInfo.InvariantCulture);
									break;
							}
							debitsList.PrinterDeviceID = quotaDebit.PrintDeviceId.ToString(CultureInfo.InvariantCulture);

							debitsList.DebitDate = quotaDebit.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);

							debitsList.IsCorporative =
								Convert.ToByte(retrieveUnsyncUser.IsCorporative).ToString(CultureInfo.InvariantCulture);

							objectList.DebitsList.Add(debitsList);
						}
					}
					debits.ObjectList.Add(objectList);
				}
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("JalvaTec tormeTro Host",
								ex.Message + ResourceHelper.GetString("ErrorMountingUnSyncDebits"), EventLogEntryType.Error);
				throw;
			}
			Logger.Debug("Final Montagem dos debitos Unsync", objectid.ToString());
			Logger.Debug("Realizando envido de debitos", objectid.ToString());
			SendDebitsSingleUser(debits);
		}

		/// <summary>
		/// Per-user send for a synced balance, called from SendDebitsToServer in ParcialSendDebits
		/// mode. The object is the numeric UserID with type "1", and the debits are those under
		/// SyncBalancesValuesID that have IsSyncQuotaDebit set. Values come from GetDebitValue, so
		/// an unknown quota type sends "0".
		/// </summary>
		public void SendDebitsToServerSingleUser(SyncBalancesValues balance)
		{
			Logger.Debug("SendDebitsToServerSingleUser", balance.UserID.ToString());
			var repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
			var debits = new QuotasSendDebits();
			debits.QuotaHostID = new JalvaTec.tormeTro.Host.Cache.Sync.Business.SyncHostId().GetHostId().ToString(
				CultureInfo.InvariantCulture);
			debits.QuotaType = new RepositorioAdoQuotaInfo().Retrieve().QuotasType;
			debits.ObjectList = new List<ObjectList>();

			Logger.Debug("Montagem dos debitos sync", balance.UserID.ToString());
			try
			{
				var objectList = new ObjectList();
				objectList.DebitsList = new List<DebitsList>();
				objectList.ObjectText = balance.UserID.ToString(CultureInfo.InvariantCulture);
				objectList.ObjectType = "1";

				var quotaDebits = repositorioQuotaDebits.RetrieveAllByControlId(balance.SyncBalancesValuesID, 0);
				// Kept so CleanDebitsSingleUser can delete every debit of this object after a
				// successful send.
				_objectId = balance.SyncBalancesValuesID;
				foreach (var quotaDebit in quotaDebits)
				{
					if (quotaDebit.IsSyncQuotaDebit)
					{
						var debitsList = new DebitsList();
						debitsList.QuotaDebitID = quotaDebit.DebitID.ToString(CultureInfo.InvariantCulture);
						GetDebitID(quotaDebit.DebitID);
						debitsList.DebitValue = GetDebitValue(debits.QuotaType, quotaDebit);
						debitsList.PrinterDeviceID = quotaDebit.PrintDeviceId.ToString();
						debitsList.DebitDate = quotaDebit.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
						debitsList.IsCorporative = Convert.ToByte(balance.IsCorporative).ToString();
						objectList.DebitsList.Add(debitsList);
					}
				}
				debits.ObjectList.Add(objectList);
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("JalvaTec tormeTro Host",
								ex.Message + ResourceHelper.GetString("ErrorMountingSyncDebits"), EventLogEntryType.Error);
				throw;
			}
			Logger.Debug("Final Montagem dos debitos sync", balance.UserID.ToString());
			Logger.Debug("Realizando envido de debitos", balance.UserID.ToString());
			SendDebitsSingleUser(debits);
		}

		/// <summary>
		/// Same as the synced overload, but for an unsync balance: type "3", object text
		/// "domain\logon", only debits without IsSyncQuotaDebit, and _objectId set to
		/// UnsyncBalancesValuesID.
		/// </summary>
		public void SendDebitsToServerSingleUser(UnsyncBalancesValues balance)
		{
			Logger.Debug("SendDebitsToServerSingleUser", balance.Domain, balance.LogonName);
			var repositorioQuotaDebits = new RepositorioAdoQuotaDebits();
			var debits = new QuotasSendDebits();

			debits.QuotaHostID = new JalvaTec.tormeTro.Host.Cache.Sync.Business.SyncHostId().GetHostId().ToString(
				CultureInfo.InvariantCulture);
			debits.QuotaType = new RepositorioAdoQuotaInfo().Retrieve().QuotasType;
			debits.ObjectList = new List<ObjectList>();

			Logger.Debug("Montagem dos debitos unsync", balance.Domain, balance.LogonName);
			try
			{

				var objectList = new ObjectList();
				objectList.DebitsList = new List<DebitsList>();
				objectList.ObjectText = balance.Domain + "\\" + balance.LogonName;
				objectList.ObjectType = "3";
				var quotaDebits = repositorioQuotaDebits.RetrieveAllByControlId(balance.UnsyncBalancesValuesID, 0);
				_objectId = balance.UnsyncBalancesValuesID;
				foreach (var quotaDebit in quotaDebits)
				{
					if (!quotaDebit.IsSyncQuotaDebit)
					{
						var debitsList = new DebitsList();
						debitsList.QuotaDebitID = quotaDebit.DebitID.ToString(CultureInfo.InvariantCulture);
						GetDebitID(quotaDebit.DebitID);
						debitsList.DebitValue = GetDebitValue(debits.QuotaType, quotaDebit);
						debitsList.PrinterDeviceID = quotaDebit.PrintDeviceId.ToString();
						debitsList.DebitDate = quotaDebit.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
						debitsList.IsCorporative = Convert.ToByte(balance.IsCorporative).ToString();
						objectList.DebitsList.Add(debitsList);
					}
				}
				debits.ObjectList.Add(objectList);
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("JalvaTec tormeTro Host",
								ex.Message + ResourceHelper.GetString("ErrorMountingSyncDebits"), EventLogEntryType.Error);
				throw;
			}
			Logger.Debug("Final Montagem dos debitos unsync", balance.Domain, balance.LogonName);
			Logger.Debug("Realizando envido de debitos", balance.Domain, balance.LogonName);
			SendDebitsSingleUser(debits);
		}

		/// <summary>
		/// Maps a quota type to the text sent for one debit: type 1 gives mono pages, type 2 gives
		/// mono and colour joined by '¬', type 3 gives Value in invariant culture, and any other
		/// type gives "0".
		/// </summary>
		private static string GetDebitValue(int quotaType, QuotaDebits quotaDebits)
		{
			switch (quotaType)
			{
				case 1:
					return quotaDebits.PagesMono.ToString(CultureInfo.InvariantCulture);
				case 2:
					return string.Format("{0}¬{1}", quotaDebits.PagesMono, quotaDebits.PagesColor);
				case 3:
					return quotaDebits.Value.ToString(CultureInfo.InvariantCulture);
				default:
					return "0";
			}
		}

		/// <summary>
		/// Send path for one-object payloads. It handles the reply like SendDebits but writes no
		/// trace file and does not log the key. On a stream reply it stores domains, users and
		/// balances, removes the unsync balance named by the first returned domain and user, and
		/// deletes the sent debits through CleanDebitsSingleUser instead of advancing DebitID.
		/// </summary>
		private void SendDebitsSingleUser(QuotasSendDebits debits)
		{
			try
			{
				Logger.Debug("Parcial SendDebit para o server", "TOTAL DEBITS" + debits.ObjectList.Count.ToString());
				var serializer = new QuotaDebitsAttachmentSerializer();
				var json = serializer.Serializer(debits);

				var syncQuotas = new DC.SyncQuotas();

				string enterpriseKey = "";
				switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
				{
					case ServerSettings.ServerType.Cloud:
						enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.CloudTormetro.EnterpriseKeyCloud;
						break;
					case ServerSettings.ServerType.Hybrid:
						enterpriseKey = JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ?
																				  JalvaTec.tormeTro.Host.Business.ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
						break;
					case ServerSettings.ServerType.Local:
						enterpriseKey = string.Empty;
						break;
				}

				var attachment = syncQuotas.SendDebits(enterpriseKey, json);

				var parser = new DataAttachmentParser();

				if (attachment is string)
				{
					if (attachment.ToString().ToLower().Contains("tipo de cota é diferente do servidor"))
					{
						Logger.Debug("Erro ao enviar debitos de unico usuario, Tipo de cota é diferente do servidor");
						EventLog.WriteEntry("JalvaTec tormeTro Host",
								 ResourceHelper.GetString("SendDebitsReturnError"), EventLogEntryType.Error);
						// SalveLastID reads _lastDebit, which the single-user builders do not
						// raise, so here it stores only what a batch builder recorded earlier on
						// this instance.
						SalveLastID();
						CleanQuotas();
					}
					else
					{
						EventLog.WriteEntry("JalvaTec tormeTro Host",
							  attachment + ResourceHelper.GetString("SendDebitsReturnUnknownError"), EventLogEntryType.Error);
						Logger.Debug("JalvaTec tormeTro Host", attachment + "Em: sendDebits single user retorno");
						throw new Exception(attachment.ToString());
					}
					return;
				}

				string jsonAttach = (string)parser.Parse((Stream)attachment);

				var jsonParser = new DebitsJsonParser();
				AccountsBalancesList accountsBalancesList = (AccountsBalancesList)jsonParser.Parse(jsonAttach);

				Logger.Debug("Atualizar dominios Balances");
				UpdateDomains(accountsBalancesList.Domains);

				Logger.Debug("Atualizar Users Balances");
				UpdateUsers(accountsBalancesList.Users);
				Logger.Debug("Atualizar QuotaBalance");
				QuotaBalanceHelper.SalveQuotasBalance(accountsBalancesList.BalancesValueses);

				Logger.Debug("Removendo UnsyncBalances");

				// On an empty list, FirstOrDefault falls back to a new instance so reading the
				// name does not throw; the removal then runs only when both names are non-empty.
				var domain = (accountsBalancesList.Domains.FirstOrDefault() ?? new Domain()).Name;
				var logonName = (accountsBalancesList.Users.FirstOrDefault() ?? new User()).LogonName;
				if (!string.IsNullOrEmpty(domain) && !string.IsNullOrEmpty(logonName))
				{
					new RepositorioAdoUnsyncBalancesValues().RemoveByDomainAndLogonName(domain, logonName);
				}

				Logger.Debug("Limpeza de Single User");
				// Runs only after the reply has been applied. If anything above throws, the
				// collected ids stay in _singleDebitsSync, and the next single-user build on this
				// instance appends to them.
				CleanDebitsSingleUser();
			}
			catch (Exception ex)
			{
				EventLog.WriteEntry("JalvaTec tormeTro Host",
									ex.Message + ResourceHelper.GetString("SendDebitsReturnUnknownError"), EventLogEntryType.Error);
				throw;
			}
			Logger.Debug("Single User send debits finalizada");
		}

		/// <summary>
		/// Deletes the debits just sent. Each collected id is looked up in turn. The first one
		/// whose ObjectID equals _objectId triggers removal of every debit of that object and ends
		/// the loop; ids of other objects seen before it are removed one by one. Example: ids 5 and
		/// 6, both of object 4, with _objectId 4 give a single RemoveAllByObjectID(4). With
		/// _objectId 0, each id is removed singly unless a debit has ObjectID 0.
		/// </summary>
		private void CleanDebitsSingleUser()
		{
			if (_singleDebitsSync != null)
			{
				foreach (long debitId in _singleDebitsSync)
				{
					var quotaDebits = new RepositorioAdoQuotaDebits().Retrieve(debitId);
					if (quotaDebits.ObjectID == _objectId)
					{
						new RepositorioAdoQuotaDebits().RemoveAllByObjectID(quotaDebits.ObjectID);
						break;
					}
					else
					{
						new RepositorioAdoQuotaDebits().RemoveID(new QuotaDebits { DebitID = debitId });
					}

				}
				// Reset so the next single-user payload starts with no ids and no object.
				_singleDebitsSync = null;
				_objectId = 0;
			}
		}

		/// <summary>
		/// Appends every id it is given, duplicates included; the list is created on first use.
		/// </summary>
		private void GetDebitID(long debitId)
		{
			if (_singleDebitsSync == null)
			{
				_singleDebitsSync = new List<long>();
			}
			_singleDebitsSync.Add(debitId);
		}
	}
}
