/*
 * Reads quota debits from the local cache, sends them to the server and reports the outcome both
 * as the process exit code and as the chacesync_result value under the current user's registry
 * ("0" or "1"). Main sets the culture, then SyncQuotas wraps SendDebitsToServer so that any
 * exception that escapes becomes result 1. SendDebitsToServer checks the quota settings and the
 * stored DebitID parameter. Only when the newest cached debit id differs from that parameter does
 * it build one QuotasSendDebits payload from synced and unsynced debits and pass it to SendDebits.
 * SendDebits serializes the payload, picks an enterprise key from the server type and calls the
 * web service. The normal returns after the quota check and every return inside SendDebits run
 * SalveLastID, which stores a new last-id row and copies its id into the registry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using JalvaTec.Core.Globalization;
using JalvaTec.Core.Win32;

using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Parsers.Entities;
using JalvaTec.tormeTro.Host.Cache.Sync.Business.Serializer;
using JalvaTec.tormeTro.Host.Cache.Business;
using JalvaTec.tormeTro.Host.Cache.Business.DataAccess.Repositorio.ADO;
using JalvaTec.tormeTro.Host.Cache.Sync.Business;
using JalvaTec.tormeTro.Host.Business;
using Parameters = JalvaTec.tormeTro.Host.Cache.Business.Parameters;
using ServerSettings = JalvaTec.tormeTro.Host.Business.ServerSettings;

namespace JalvaTec.tormeTro.Host.Cache.Sync.InstallerSync
{
    class Program
    {
        /// <summary>
        /// The value from SyncQuotas becomes the process exit code: 0 when nothing had to be sent
        /// or the send was accepted, and 1 on any failure.
        /// </summary>
        static int Main(string[] args)
        {
            GlobalizationSettings.InitializeCulture();

            return SyncQuotas();
        }

        /// <summary>
        /// Sincroniza as alocações com o servidor.
        /// </summary>
        static int SyncQuotas()
        {
            // Exceptions not handled further down land here, including the ones rethrown after
            // being logged while the debit lists are built. On this path the registry gets "1" and
            // SalveLastID is not called.
            try
            {
                    // Envia os débitos de cota para a central do servidor.
                    return SendDebitsToServer();

            }
            catch (Exception)
            {
                Registry.Write(RegistryRoot.CurrentUser, @"Software\JalvaTec\tormeTro\Host", "chacesync_result", "1");
                return 1;
            }
        }

        public static int SendDebitsToServer()
        {
            RepositorioAdoQuotaInfo repQuotaInfo = new RepositorioAdoQuotaInfo();

            //Verifica se era para o Sync sincronizar allocations
            QuotaInfo QuotaIfoAllocation = repQuotaInfo.Retrieve();
            // If quotas are off (state 0) or no object type is set (0), the result is 0 and the
            // method returns before the marker is saved.
            if (QuotaIfoAllocation.QuotasState == 0 || QuotaIfoAllocation.QuotaObjectType == 0)   //se 0, nao tem que sincronizar as allocations
            {
                Registry.Write(RegistryRoot.CurrentUser, @"Software\JalvaTec\tormeTro\Host", "chacesync_result", "0");
                return 0;
            }
            
            RepositorioAdoQuotaDebits repQuotaDebits = new RepositorioAdoQuotaDebits();
            RepositorioAdoSyncBalancesValues repSync = new RepositorioAdoSyncBalancesValues();
            RepositorioAdoUnsyncBalancesValues repUnSync = new RepositorioAdoUnsyncBalancesValues();

            // DebitID is compared with the id of the newest cached debit. When the parameter is
            // absent, it is created with "0" in the else branch and nothing is sent in this run.
            Parameters parameter = new RepositorioAdoParameters().Retrieve("DebitID");


            if (parameter != null)
            {
                QuotaDebits qdLast = new RepositorioAdoQuotaDebits().RetrieveLast();
                // A value that is not numeric makes Convert.ToInt64 throw, which SyncQuotas turns
                // into result 1.
                long lastQuotaDebitID = Convert.ToInt64(parameter.Value);

                // A send happens only when a cached debit exists and its id is not equal to the
                // stored one. For example, stored 40 and last 40 skip to SalveLastID with result
                // 0. The test is inequality, so a last id below the stored one also triggers a
                // send.
                if (qdLast != null && lastQuotaDebitID != qdLast.DebitID)
                {
                    QuotasSendDebits debits = new QuotasSendDebits(); //Entidade que representa os debitos

                    debits.QuotaHostID = new SyncHostId().GetHostId().ToString(CultureInfo.InvariantCulture);
                    // QuotaType is read again through a new repository. Its value selects how
                    // DebitValue is written for every entry in both lists below.
                    debits.QuotaType = new RepositorioAdoQuotaInfo().Retrieve().QuotasType;
                    debits.ObjectList = new List<ObjectList>();
                    
                    //Pegando os debitos sincronizados
                    try
                    {
                        // Each returned id names one model. Each model becomes one ObjectList
                        // group whose debits are then fetched by control id, with lastQuotaDebitID
                        // passed to both queries.
                        List<int> SyncDebits = repQuotaDebits.RetrieveAllByIsSyncQuotaDebit(true, lastQuotaDebitID);
                        
                         foreach (int ModelID in SyncDebits)
                         {
                             ObjectList debito = new ObjectList();
                             debito.DebitsList = new List<DebitsList>();

                             SyncBalancesValues sync = repSync.Retrieve(ModelID);

                             // Synced entries are identified by user id and tagged with object
                             // type "1". The unsynced block below uses "Domain\LogonName" with
                             // type "3".
                             debito.ObjectText = sync.UserID.ToString(CultureInfo.InvariantCulture);
                             debito.ObjectType = "1";
                                                                                            
                             List<QuotaDebits> quotaDebits = repQuotaDebits.RetrieveAllByControlId(ModelID, lastQuotaDebitID);

                             foreach (QuotaDebits qd in quotaDebits)
                             {
                                 // The control-id query returns both kinds of debit; only the synced ones belong here.
                                 if (!qd.IsSyncQuotaDebit) continue;
                                 DebitsList debitos = new DebitsList();
                                 debitos.QuotaDebitID = qd.DebitID.ToString(CultureInfo.InvariantCulture);

                                 // Type 1 sends only mono pages, type 2 sends mono and color
                                 // joined by '¬', and type 3 sends the monetary value. For
                                 // example, 12 mono and 3 color pages under type 2 give "12¬3".
                                 switch (debits.QuotaType)
                                 {
                                     case 1:
                                         debitos.DebitValue = qd.PagesMono.ToString(CultureInfo.InvariantCulture);
                                         break;
                                     case 2:
                                         debitos.DebitValue = string.Format("{0}¬{1}", qd.PagesMono, qd.PagesColor);
                                         break;
                                     case 3:
                                         debitos.DebitValue = qd.Value.ToString(CultureInfo.InvariantCulture);
                                         break;
                                     // For any other quota type, DebitValue is left unset, yet the
                                     // entry is still added.
                                     default:
                                         break;
                                 }

                                 debitos.PrinterDeviceID = qd.PrintDeviceId.ToString();
                                 // The invariant culture is passed, so '/' and ':' are kept as
                                 // they are, whatever the current culture.
                                 debitos.DebitDate = qd.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                                 // The flag is sent as its byte value, so for a boolean, true
                                 // gives "1" and false gives "0".
                                 debitos.IsCorporative = System.Convert.ToByte(sync.IsCorporative).ToString();

                                 debito.DebitsList.Add(debitos);

                             }

                            // A model is added even when the filter left its DebitsList empty.
                            debits.ObjectList.Add(debito);
                         }

                        

                    }
                    catch (Exception ex)
                    {
                        // The error is logged and then rethrown, so nothing is sent and SyncQuotas
                        // records 1.
                        EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message + " " + ResourceHelper.GetString("ErrorMountingSyncDebits"), EventLogEntryType.Error);
                        throw;
                    }

                    try
                    {
                        //Pegando debitos sem sincronia
                        List<int> UnSyncDebits = repQuotaDebits.RetrieveAllByIsSyncQuotaDebit(false, lastQuotaDebitID);
                        
                        foreach (int ModelID in UnSyncDebits)
                        {
                            ObjectList debito = new ObjectList();
                            debito.DebitsList = new List<DebitsList>();

                            UnsyncBalancesValues unSync = repUnSync.Retrieve(ModelID);
                            
                            debito.ObjectText = String.Format("{0}\\{1}", unSync.Domain, unSync.LogonName);
                            debito.ObjectType = "3";

                            List<QuotaDebits> quotaDebits = repQuotaDebits.RetrieveAllByControlId(ModelID, lastQuotaDebitID);

                            foreach (QuotaDebits qd in quotaDebits)
                            {
                                // The control-id query returns both kinds of debit; only the unsynced ones belong here.
                                if (qd.IsSyncQuotaDebit) continue;
                                DebitsList debitos = new DebitsList();
                                debitos.QuotaDebitID = qd.DebitID.ToString(CultureInfo.InvariantCulture);

                                switch (debits.QuotaType)
                                {
                                    case 1:
                                        debitos.DebitValue = qd.PagesMono.ToString(CultureInfo.InvariantCulture);
                                        break;
                                    case 2:
                                        debitos.DebitValue = string.Format("{0}¬{1}", qd.PagesMono, qd.PagesColor);
                                        break;
                                    case 3:
                                        debitos.DebitValue = qd.Value.ToString(CultureInfo.InvariantCulture);
                                        break;
                                    default:
                                        break;
                                }

                                debitos.PrinterDeviceID = qd.PrintDeviceId.ToString(CultureInfo.InvariantCulture);
                                debitos.DebitDate = qd.DebitDate.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                                debitos.IsCorporative = System.Convert.ToByte(unSync.IsCorporative).ToString(CultureInfo.InvariantCulture);

                                debito.DebitsList.Add(debitos);

                            }

                            debits.ObjectList.Add(debito);
                        }

                    }
                    catch (Exception ex)
                    {
                        // As with the synced block, the rethrow skips SendDebits and SalveLastID.
                        EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message + " " + ResourceHelper.GetString("ErrorMountingUnSyncDebits"), EventLogEntryType.Error);
                        throw;
                    }

                    //Envio dos dados para o servidor.
                    return SendDebits(debits);

                }
            
            }
            else//Cadastra a LastDebitID caso não possua
            {
                // After the insert, execution falls through to SalveLastID and result 0. The next
                // run then compares against "0".
                new RepositorioAdoParameters().Insert(new Parameters { Name = "DebitID", Value = "0" });
            }
            repQuotaDebits = null;
            repSync = null;
            repUnSync = null;

            // Reached when DebitID was missing, when no cached debit exists, or when the last id
            // equals the stored one. The send branch returns through SendDebits instead.
            SalveLastID();
            Registry.Write(RegistryRoot.CurrentUser, @"Software\JalvaTec\tormeTro\Host", "chacesync_result", "0");
            return 0;


        }
        private static int SendDebits(QuotasSendDebits debits)
        {
            try
            {
                QuotaDebitsAttachmentSerializer serializer = new QuotaDebitsAttachmentSerializer();
                // The serialized string is the only payload the web service receives. The key
                // chosen below travels beside it.
                string entityResult = serializer.Serializer(debits);

                JalvaTec.tormeTro.Host.Cache.Sync.DC.SyncQuotas ws = new JalvaTec.tormeTro.Host.Cache.Sync.DC.SyncQuotas();

                string enterpriseKey = string.Empty;

                // Cloud always uses its own key. Hybrid uses the 360 key only when its flag is
                // set. Local and any other server type leave the key empty.
                switch (JalvaTec.tormeTro.Host.Business.Settings.ServerType)
                {
                    case ServerSettings.ServerType.Cloud:
                        enterpriseKey = ServerSettings.CloudTormetro.EnterpriseKeyCloud;
                        break;
                    case ServerSettings.ServerType.Hybrid:
                        enterpriseKey = ServerSettings.HybridTormetro.IsUseEnterpriseKeyFor360 ? ServerSettings.HybridTormetro.EnterpriseKey360 : string.Empty;
                        break;
                    case ServerSettings.ServerType.Local:
                        enterpriseKey = string.Empty;
                        break;
                    default:
                        break;
                }

                // The service reply is typed as object, and only its runtime type is checked
                // below.
                object result = ws.SendDebits(enterpriseKey, entityResult);

                DataAttachmentParser parser = new DataAttachmentParser();

                //Testa se o WS retornou string de erro, se sim utilizado a mesma string de retorno.
                if (result is string)
                {
                    // Any string reply is treated as an error, whatever its content. The last id
                    // is still saved before returning 1.
                    Registry.Write(RegistryRoot.CurrentUser, @"Software\JalvaTec\tormeTro\Host", "chacesync_result", "1");
                    SalveLastID();
                    return 1;
                }

                // Any non-string reply, null included, counts as success.
                Registry.Write(RegistryRoot.CurrentUser, @"Software\JalvaTec\tormeTro\Host", "chacesync_result", "0");
                SalveLastID();                
                return 0;
            }
            catch (Exception ex)
            {
                // Covers failures in serialization, proxy creation and the call itself. These are
                // logged, recorded as "1", and the last id is still saved, so SalveLastID runs
                // whether or not the send succeeded.
                EventLog.WriteEntry("JalvaTec tormeTro Host", ex.Message + ResourceHelper.GetString("InstallSyncSendDebitsError"), EventLogEntryType.Error);
                Registry.Write(RegistryRoot.CurrentUser, @"Software\JalvaTec\tormeTro\Host", "chacesync_result", "1");
                
                SalveLastID();

                return 1;
            }
        }

        /// <summary>
        /// Inserts an empty LastQuotaId row and writes the id returned by Insert to the
        /// last_debit_id value. That value sits under a key path opened from the current user's
        /// root.
        /// </summary>
        private static void SalveLastID()
        {
            RepositorioAdoLastQuotaId repLastQuotaId = new RepositorioAdoLastQuotaId();

            long insert = repLastQuotaId.Insert(new LastQuotaId());

            // Only a positive id is written. A zero or negative result from Insert leaves the
            // registry value as it was.
            if (insert > 0)
            {
                // "last_debit_id" salvar o lastid em (SalveLastID quando mandar debitos manuais)
                Registry.Write(RegistryRoot.CurrentUser, @"SYSTEM\CurrentControlSet\Control\Print\Printers", "last_debit_id", insert.ToString());
            }
        }
        
    }

    
}
