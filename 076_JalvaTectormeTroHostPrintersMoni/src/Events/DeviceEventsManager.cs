/*
 * Runs one monitoring pass for a single printer. The constructor loads the printer's still-open
 * events from storage into the device's EventsList. Execute then resolves the address, collects
 * the alerts the device reports now, drops those that match discard rules, and reconciles the rest
 * with that stored list. SynchronizeCurrentStatus saves newly seen alerts and marks stored ones
 * that are no longer reported as solved. ControlCurrentStatus then writes NPA files through
 * EventsFileManager for the events to report and saves their flags. The static methods work
 * without an instance: PrinterDeviceOffline records or reports the offline event (code -1) and
 * also uses SynchronizeWithServer, and RemovePrinterDevice writes a final sync file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.Business.Events;
using JalvaTec.tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events
{
    public class DeviceEventsManager
    {
        private TraceHelper _trace;
        private PrinterDevice _device;
        /// <summary>
        /// Alerts read from the device in the current pass, after discard filtering; IsCurrentEvent
        /// and CheckEventPrinterOffLine look events up in this list.
        /// </summary>
        private List<Event> _newEvents;
        /// <summary>
        /// Static, so it counts consecutive sync-file failures across every instance;
        /// SynchronizeWithServer resets it on success and writes to the event viewer only while it
        /// is below 6.
        /// </summary>
        private static int _countLogEvtErrors;
        /// <summary>
        /// When null, event and sync files go only to the default destinations configured in
        /// EventsMonitorConfiguration.
        /// </summary>
        private Enterprise _enterprise;
        /// <summary>
        /// Passed to DeviceEventsCollector; a null argument becomes an empty dictionary, so the
        /// collector never receives null.
        /// </summary>
        private Dictionary<string, int> _genericAlerts;

        /// <summary>
        /// Loads the printer's open events from storage at construction, so every later comparison
        /// in the pass is against the persisted state as of this moment.
        /// </summary>
        public DeviceEventsManager(PrinterDevice device, Dictionary<string, int> genericAlerts)
        {
            _trace = new TraceHelper("EventsMonitor", device.AddressName);
            _device = device;
            _device.EventsList = Event.GetAllOpenEventsByPrinter(_device.Id);
            _newEvents = new List<Event>();
            _enterprise = null;
            _genericAlerts = (genericAlerts == null) ? new Dictionary<string, int>() : genericAlerts;
        }

        /// <summary>
        /// Same as the other constructor but with an enterprise; _newEvents is left null here and
        /// is first set in Execute.
        /// </summary>
        public DeviceEventsManager(PrinterDevice device, Enterprise enterprise, Dictionary<string, int> genericAlerts)
        {
            _trace = new TraceHelper("EventsMonitor", device.AddressName);
            _device = device;
            _device.EventsList = Event.GetAllOpenEventsByPrinter(_device.Id);
            _enterprise = enterprise;
            _genericAlerts = (genericAlerts == null) ? new Dictionary<string, int>() : genericAlerts;
        }

        /// <summary>
        /// Order matters: the address is resolved before collection, the current alerts must be
        /// read before SynchronizeCurrentStatus compares them with EventsList, and
        /// ControlCurrentStatus relies on the IsSolved flags that step sets. Any exception,
        /// including a failed DNS lookup, ends the pass and is only written to the trace.
        /// </summary>
        public void Execute()
        {
            try
            {
                _trace.Write("Inicio da busca dos eventos para o Serial Number: " + _device.SerialNumber);
                _trace.Write("IP Address: " + _device.AddressName);
                _device.IpAddressResolved = ResolverDNS(_device.AddressName);
                _trace.Write("IP Address Resolved: " + _device.IpAddressResolved);
                _newEvents = GetCurrentEvents();
                _trace.Write("Numero de alertas presente na MIB do Equipamento: " + _newEvents.Count.ToString());
                SynchronizeCurrentStatus();
                ControlCurrentStatus();

                if (_device.NeedSyncServer)
                {
                    SynchronizeWithServer(_device, _trace, _enterprise);
                }
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao executar monitoração da impressora. Desc.: " + ex.Message);
            }
        }

        /// <summary>
        /// Keeps each collected event unless discard rules exist and DiscardEventRulesTest returns
        /// true for its description and code; with no rules every event passes.
        /// </summary>
        private List<Event> GetCurrentEvents()
        {
            var events= new DeviceEventsCollector(_device, _genericAlerts).EventCollector();
            var eventsValid = new List<Event>();

            foreach (var ev in events)
            {
                if (EventsMonitorConfiguration.GetInstance().ExistsRules)
                {
                    if (!EventsMonitorConfiguration.GetInstance().DiscartRulesManager.DiscardEventRulesTest(ev.Description, ev.DescriptionCode))
                    {
                        eventsValid.Add(ev);
                    }
                }
                else
                {
                    eventsValid.Add(ev);
                }
            }

            return eventsValid;
        }

        /// <summary>
        /// Static so that PrinterDeviceOffline can use it too. Writes a sync file with the events
        /// that Event.GetEventsToSyncServer returns, then stamps LastSync and saves the device; on
        /// failure neither LastSync nor the device is saved.
        /// </summary>
        private static void SynchronizeWithServer(PrinterDevice pd, TraceHelper trace, Enterprise enterprise)
        {
            trace.Write("Equipamento dever gerar arquivo de sincronia com servidor. Serial: " + pd.SerialNumber);

            try
            {
                var evtData = (enterprise != null) ? new EventsFileManager(enterprise) : new EventsFileManager();
                evtData.WriteSyncFile(pd, Event.GetEventsToSyncServer(pd.Id));
                pd.LastSync = DateTime.Now;
                pd.Save();
                trace.Write("Arquivo de sincronia gerado com sucesso.");

                _countLogEvtErrors = 0;
            }
            catch (Exception ex)
            {
                trace.Write("Falha ao gerar arquivo de sincronia com o servidor. Desc.: " + ex.Message);

                // Only the first six consecutive failures reach the event viewer: after failures 1
                // to 6 the counter is 6, and later failures are only traced until a success sets
                // it back to 0.
                if (_countLogEvtErrors < 6)
                {
                    _countLogEvtErrors++;
                    TraceHelper.WriteInEventVwr(pd.AddressName + " - Falha ao gerar arquivo de sincronia com o servidor. Desc.: " + ex.Message,
                        System.Diagnostics.EventLogEntryType.Error);
                }
            }
        }

        /// <summary>
        /// The device counts as reachable unless the collector returned the offline event (code
        /// -1); only in that case is LastComunication refreshed.
        /// </summary>
        private void SynchronizeCurrentStatus()
        {
            _trace.Write("Inicio da atualização da lista de eventos do equipamento");

            if (!CheckEventPrinterOffLine())
            {
                _trace.Write("Comunicação com o equipamento realizado com sucesso");
                _device.LastComunication = TimeFormat.GetDateTimeNow();
            }
            else
            {
                _trace.Write("Não foi possivel realizar comunicação com o equipamento.");
            }

            _trace.Write("Verificar se novos eventos foram capturados");

            // Events are matched by DescriptionCode only. If the device reports code 40 twice, the
            // first one is saved and added, and the second is then found in EventsList and
            // skipped.
            foreach (var ev in _newEvents)
            {
                if (IsNewEvent(ev))
                {
                    _trace.Write("Novo evento encontrado. Código: " + ev.DescriptionCode + " Desc.: " + ev.Description);
                    ev.Save();
                    _device.EventsList.Add(ev);
                    _trace.Write("Evento adicionado para eventos currents");
                }
            }
            _trace.Write("Verificação de eventos capturados realizada com sucesso.");

            _trace.Write("Buscar eventos solucionados.");
            // Runs after the additions, so events just added are also in _newEvents and stay open.
            // Any stored event whose code the device no longer reports is marked solved with the
            // current time, but only in memory until ControlCurrentStatus saves it.
            foreach (var ev in _device.EventsList)
            {
                if (!IsCurrentEvent(ev))
                {
                    _trace.Write("Evento Solucionado. Código: " + ev.DescriptionCode + " Desc.: " + ev.Description);
                    ev.IsSolved = true;
                    ev.DateSolved = TimeFormat.GetDateTimeNowToString();
                }
            }
            _trace.Write("Lista de eventos atualizada com sucesso.");
        }

        private bool IsNewEvent(Event ev)
        {
            return !_device.EventsList.Exists(e => e.DescriptionCode.Equals(ev.DescriptionCode));
        }

        private bool IsCurrentEvent(Event ev)
        {
            return _newEvents.Exists(e => e.DescriptionCode.Equals(ev.DescriptionCode));
        }
        
        /// <summary>
        /// Returns false when _newEvents is null, which can happen only before Execute sets it.
        /// </summary>
        private bool CheckEventPrinterOffLine()
        {
            bool printerOffLine = false;

            if (_newEvents != null)
            {
                printerOffLine = _newEvents.Exists(e => e.DescriptionCode.Equals(-1));
            }

            return printerOffLine;
        }

        /// <summary>
        /// Decides, for each stored event, what to report and save. A solved event is closed and
        /// dropped from EventsList, and it is sent as solved only if its open state was already
        /// sent. An unsent open event older than the configured limit is sent as open and marked
        /// sent. Files are written once for the whole batch, then each queued event is saved.
        /// </summary>
        private void ControlCurrentStatus()
        {
            _trace.Write("Inicio do controle de envetos para serem enviados para o servidor.");
            int count = _device.EventsList.Count;
            _trace.Write("Número de eventos no equipamento: " + count);

            List<Event> toSave = new List<Event>();
            List<Event> toSendServer = new List<Event>();

            // Walks backwards so that removing the current element does not shift the indexes
            // still to be visited.
            for (int index = count - 1; index >= 0; index--)
            {
                // Each event has its own try block, so a failure on one event is logged and the
                // remaining events are still processed.
                try
                {
                    if (_device.EventsList[index].IsSolved)
                    {
                        _trace.Write("Evento solucionado");
                        _trace.Write("Código: " + _device.EventsList[index].DescriptionCode + " Desc.: " + _device.EventsList[index].Description);

                        // A solved event whose open state was never sent is closed and saved
                        // without being written to any file.
                        if (_device.EventsList[index].IsSent)
                        {
                            _trace.Write("Evento deve ser enviado para o servidor como solved!");
                            toSendServer.Add(_device.EventsList[index]);
                        }

                        _device.EventsList[index].IsClosed = true;
                        toSave.Add(_device.EventsList[index]);
                        _trace.Write("Removendo da lista de eventos currents!");
                        _device.EventsList.Remove(_device.EventsList[index]);
                        count = _device.EventsList.Count;

                    }
                    else if(!_device.EventsList[index].IsSent)
                    {
                        if (LimitTimeIsExpired(_device.EventsList[index]))
                        {
                            _trace.Write("Tempo limite para solução do evento expirou.");
                            _trace.Write("Código: " + _device.EventsList[index].DescriptionCode + " Desc.: " + _device.EventsList[index].Description);
                            _trace.Write("Adicionando evento para envio ao servidor como Open!");
                            toSendServer.Add(_device.EventsList[index]);
                            _device.EventsList[index].IsSent = true;
                            toSave.Add(_device.EventsList[index]);
                        }
                    }
                }
                catch (Exception ex)
                {
                    _trace.Write("Falha ao ralizar controle de status dos Evento. Desc.: " + ex.Message);
                    TraceHelper.WriteInEventVwr(_device.AddressName + " - Falha ao ralizar controle de status dos Eventos. Desc.: " + ex.Message,
                        System.Diagnostics.EventLogEntryType.Error);
                }
            }

            try
            {
                if (toSendServer.Count > 0)
                {
                    if (_enterprise != null)
                    {
                        _trace.Write("Escrever arquivo NPA para ser enviado ao servidor.");
                        EventsFileManager mgr = new EventsFileManager(_enterprise);
                        mgr.WriteEventsFile(_device, toSendServer);
                    }
                    
                    // With an enterprise, the file goes to its folders, and also to the default
                    // folders when SendDataToDefaultEnterprise is set; without an enterprise, only
                    // the default folders are used.
                    if(_enterprise == null || (_enterprise != null && _enterprise.SendDataToDefaultEnterprise))
                    {
                        _trace.Write("Escrever arquivo NPA para ser enviado ao servidor.");
                        EventsFileManager mgr = new EventsFileManager();
                        mgr.WriteEventsFile(_device, toSendServer);
                    }

                    _trace.Write("Arquivo NPA escrito com sucesso.");
                }
            }
            catch (Exception ex)
            {
                _trace.Write("Erro ao gerar arquivo NPA de eventos. " + ex.Message);
                TraceHelper.WriteInEventVwr(_device.AddressName + " - Erro ao gerar arquivo NPA de eventos. " + ex.Message,
                    System.Diagnostics.EventLogEntryType.Error);
                toSave.RemoveAll(e => toSendServer.Contains(e));
            }

            // If the file write failed, the events meant for the server are not saved, so they
            // are handled again on the next run.
            _trace.Write("Salvar status de eventos.");
            // Each save has its own try block, so one database failure does not stop the others.
            foreach (Event ev in toSave)
            {
                try
                {
                    ev.Save();
                }
                catch (Exception ex)
                {
                    _trace.Write("Falha ao gravar status do evento no banco de dados. " + ex.Message);
                    TraceHelper.WriteInEventVwr(_device.AddressName + " Falha ao gravar status do evento no banco de dados. " + ex.Message,
                        System.Diagnostics.EventLogEntryType.Error);
                }
            }

            _trace.Write("Final controle de envetos para serem enviados para o servidor.");
        }

        /// <summary>
        /// Compares the minutes since DateRaised with EventExpiredTime using a strict greater-than:
        /// with a 30-minute limit, an event raised at 10:00 has expired at 10:31 but not at 10:30.
        /// A DateRaised that does not parse yields false, so such an event never expires here.
        /// </summary>
        private static bool LimitTimeIsExpired(Event eventChanged)
        {
            int minutes = EventsMonitorConfiguration.GetInstance().EventExpiredTime;
            DateTime currentDateTime = Convert.ToDateTime(TimeFormat.GetDateTimeNowToString());
            DateTime dt;

            if (DateTime.TryParse(eventChanged.DateRaised, out dt))
            {
                return (((currentDateTime - Convert.ToDateTime(eventChanged.DateRaised)).TotalMinutes) > minutes);
            }

            return false;
        }

        /// <summary>
        /// Handles a printer that cannot be reached, without a full pass. It reloads the printer's
        /// open events and, if no offline event (code -1) is open, creates and saves one. If one is
        /// open, unsent and past the time limit, it is written to a file as open and then saved as
        /// sent. A newly created offline event is not checked for expiry in the same call.
        /// </summary>
        public static void PrinterDeviceOffline(PrinterDevice pd, TraceHelper trace, Enterprise enterprise)
        {
            var evtData = (enterprise != null) ? new EventsFileManager(enterprise) : new EventsFileManager();
            pd.EventsList = Event.GetAllOpenEventsByPrinter(pd.Id);

            Event ev = pd.EventsList.Find(e => e.DescriptionCode == -1);

            if (ev != null)
            {
                if (!ev.IsSent)
                {
                    if (LimitTimeIsExpired(ev))
                    {
                        // IsSent is saved only after the file is written, so if the write fails the
                        // offline event is retried.
                        ev.IsSent = true;
                        var lstEvs = new List<Event>();
                        lstEvs.Add(ev);

                        try
                        {
                            evtData.WriteEventsFile(pd, lstEvs);
                            ev.Save();
                        }
                        catch (Exception ex)
                        {
                            TraceHelper.WriteInEventVwr(pd.AddressName + " - Erro ao gerar arquivo NPA de eventos. " + ex.Message,
                                System.Diagnostics.EventLogEntryType.Error);
                        }
                    }
                }
            }
            else
            {
                ev = GetOfflineEvent();
                ev.PrinterDeviceID = pd.Id;
                ev.Save();
                pd.EventsList.Add(ev);
            }

            if (pd.NeedSyncServer)
            {
                SynchronizeWithServer(pd, trace, enterprise);
            }
        }

        /// <summary>
        /// Deletes the printer's stored events and writes a sync file carrying a single
        /// offline-style event. Its description, taken from localized resources, says whether the
        /// service or the user removed the device. Any failure inside the try, including the
        /// delete, is only logged to the event viewer.
        /// </summary>
        public static void RemovePrinterDevice(PrinterDevice pd, bool isService, Enterprise enterprise)
        {
            var evtData = (enterprise != null) ? new EventsFileManager(enterprise) : new EventsFileManager();
            try
            {
                Event.Delete(pd);
                var lstEvs = new List<Event>();

                Event ev = GetOfflineEvent();

                Core.Globalization.GlobalizationSettings.InitializeCulture();

                if (isService)
                {
                    ev.Description = Core.Globalization.ResourceHelper.GetString("DeviceRemovedByNoCommunication");
                }
                else
                {
                    ev.Description = Core.Globalization.ResourceHelper.GetString("DeviceRemovedByUser"); 
                }

                lstEvs.Add(ev);

                evtData.WriteSyncFile(pd, lstEvs);
            }
            catch (Exception ex)
            {
                TraceHelper.WriteInEventVwr(pd.AddressName + " - Erro ao gerar arquivo NPA remoção de impressora do serviço de monitoração. " + ex.Message,
                    System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Code -1 is the value that CheckEventPrinterOffLine and PrinterDeviceOffline look for;
        /// the other fields are fixed values used for every offline or removal event.
        /// </summary>
        private static Event GetOfflineEvent()
        {
            return new Event
            {
                DescriptionCode = -1,
                Location = -1,
                Severity = 3,
                Training = 3,
                Unit = 1
            };
        }

        private static string ResolverDNS(string hostName)
        {
            try
            {
                string[] s = hostName.Split('.');
                if (s.Length != 4)
                {
                    throw new Exception();
                }
                for (int i = 0; i < 4; i++)
                {
                    Convert.ToByte(s[i]);
                }
                return hostName;
            }
            catch
            {
                return System.Net.Dns.GetHostEntry(hostName).AddressList[0].ToString();
            }
        }

    }
}
