using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.ContractManager.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Service.Events
{
    /// <summary>
    /// Classe de gerenciamento de eventos históricos
    /// </summary>
    public class EventsHistoricManager
    {
        #region Variaveis

        private int _limiteForHistoricEvents;
        private TraceHelper _trace;
        private Manager _contractManager;
        private EventsFileManager _fileManager;

        #endregion

        #region Constructors

        /// <summary>
        /// Contrutor padrão
        /// </summary>
        public EventsHistoricManager()
        {
            _trace = new TraceHelper("EventsGeneralHistoric");
            _fileManager = new EventsFileManager();
            // The limit is in minutes, because it is compared with the whole minutes between
            // DateRaised and DateSolved. Reading GetInstance here builds the configuration
            // singleton on first use, and that constructor can throw.
            _limiteForHistoricEvents = EventsMonitorConfiguration.GetInstance().LimiteForHistoricEvents;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gerar arquivo de eventos históricos
        /// </summary>
        /// <param name="contractManager"></param>
        public void ControlWriteHistoricFile(Manager contractManager)
        {
            _contractManager = contractManager;

            //Inicio geração de arquivo
            _trace.Write("Gerar arquivos de historico de eventos");

            // This starts as an empty list rather than null, so the steps after a failed load
            // iterate over nothing instead of throwing.
            List<PrinterDevice> allPrintersHistorics = new List<PrinterDevice>();
            bool historicWritten = true;
            bool tempWritten = true;

            // Each step has its own try block, so a failure in one is logged and the later steps
            // still run. If loading fails, the list stays empty or partly filled and the later
            // steps work only on what was loaded.
            try
            {
                //Carregar impressoras
                _trace.Write("Carregando impressoras do banco de dados");
                allPrintersHistorics = PrinterDevice.GetAllPrintersDevices();
                _trace.Write("Impressoras carregadas. Qtd.: " + allPrintersHistorics.Count);

                //Carregar eventos das impressoras
                _trace.Write("Carregar eventos de historico por equipamento");
                _trace.Write("Carregar eventos de historico da impressora");

                foreach (PrinterDevice pd in allPrintersHistorics)
                {
                    LoadHistoricEvents(pd);
                }

                _trace.Write("Eventos carregados com sucesso");
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao buscar impressoras e eventos no banco de dados: " + ex.Message);
                TraceHelper.WriteInEventVwr("EventsHistoricManager. Falha ao buscar impressoras e eventos no banco de dados: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }

            //Carregar eventos que serão salvos no arquivo de historico e descartar eventos
            //Os eventos que ultrapassaram o tempo limite temporario, devem ser salvos, os outros descartados.
            //Os eventos que não ultrapassaram o limite temporario, devem ser salvos em arquivo Temp
            //Eventos que não foram salvos no arquivo temp, serão limpos do banco de dados

            try
            {
                _trace.Write("Filtrar eventos de historico para serem enviados ao servidor");
                List<PrinterDevice> historicToSend = DiscardTempEvents(allPrintersHistorics);

                //Escrever arquivo de historico
                _trace.Write("Escrever arquivo de historico para o servidor");
                _fileManager.WriteHistoricFile(historicToSend, _contractManager);
                _trace.Write("Arquivo gerado com sucesso");
            }
            catch (Exception ex)
            {
                historicWritten = false;
                _trace.Write("Falha ao escrever arquivo de historico: " + ex.Message);
                TraceHelper.WriteInEventVwr("EventsHistoricManager. Falha ao escrever arquivo de historico: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }

            // The temp file takes unsent events still under the limit, which is the complement of
            // the server file among unsent events. Sent events go to neither file.
            try
            {
                _trace.Write("Escrever arquivo de historico local");
                List<PrinterDevice> historicToTemp = GetLocalHistoricEvents(allPrintersHistorics);
                _fileManager.WriteTempFile(historicToTemp);
                _trace.Write("Arquivo de historico local gerado com sucesso");
            }
            catch (Exception ex)
            {
                tempWritten = false;
                _trace.Write("Falha ao escrever arquivo de historico TEMPORÁRIO: " + ex.Message);
                TraceHelper.WriteInEventVwr("EventsHistoricManager. Falha ao escrever arquivo de historico TEMPORÁRIO: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }

            //Remover eventos no arquivo de eventos do banco de dados
            try
            {
                // Every loaded event is deleted, including those just written to the temp file, but
                // those whose file write failed stay for the next run. The files are the only copy
                // left after this step.
                _trace.Write("Remover dados de eventos de historico do banco de dados");
                List<Event> historicEvents = new List<Event>();

                //Limpar todos os historicos do banco de dados
                foreach (PrinterDevice pd in allPrintersHistorics)
                {
                    // This throws if a device has a null EventsList. The exception lands in the
                    // catch below and skips every deletion. Sent events go to neither file.
                    historicEvents.AddRange(pd.EventsList.FindAll(ev => ev.IsSent || (LimitTimeHistoricExpired(ev) ? historicWritten : tempWritten)));
                }
                DataEventRemove(historicEvents);
                _trace.Write("Banco de dados atualizado com sucesso");
            }
            catch (Exception ex)
            {
                _trace.Write("Falha ao remover registro de eventos do banco de dados: " + ex.Message);
                TraceHelper.WriteInEventVwr("EventsHistoricManager. Falha ao remover registro de eventos do banco de dados: " + ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }

        /// <summary>
        /// Verifica se o evento alcançou o tempo limite para arquivo local
        /// </summary>
        /// <param name="ev"></param>
        /// <returns>
        /// true    = ultrapassou o tempo limite local
        /// false   = não ultrapassou o tempo limite local
        /// </returns>
        private bool LimitTimeHistoricExpired(Event ev)
        {
            DateTime ts = Convert.ToDateTime(ev.DateRaised);
            // The duration runs from raised to solved, not up to now. For example, raised at 10:00
            // and solved at 10:45 gives 45. The cast truncates, so 44.9 minutes counts as 44.
            int timeExpired = (int)(Convert.ToDateTime(ev.DateSolved) - ts).TotalMinutes;

            // An event exactly at the limit counts as expired and goes to the server file. If the
            // limit is 0, every event with a non-negative duration counts as expired.
            return (timeExpired >= _limiteForHistoricEvents);
        }

        /// <summary>
        /// Retorna todos os eventos que não foram enviados e não alcançaram o tempo limite local
        /// </summary>
        /// <param name="historic"></param>
        /// <returns></returns>
        private List<PrinterDevice> GetLocalHistoricEvents(List<PrinterDevice> historic)
        {
            List<PrinterDevice> pdHistoric = new List<PrinterDevice>();
            foreach (PrinterDevice pd in historic)
            {
                if (pd.EventsList != null && pd.EventsList.Count > 0)
                {
                    // The copy has a fresh empty EventsList, so filtering fills it without
                    // touching the list on the original device, which is still needed for
                    // deletion.
                    PrinterDevice pdTemp = CopyDevice(pd);

                    foreach (Event ev in pd.EventsList)
                    {
                        //Regas local
                        if (!ev.IsSent && !LimitTimeHistoricExpired(ev))
                        {
                            pdTemp.EventsList.Add(ev);
                        }
                    }

                    // Devices left with no matching events are left out, so the file gets only
                    // devices that have events.
                    if (pdTemp.EventsList.Count > 0)
                    {
                        pdHistoric.Add(pdTemp);
                    }
                }
            }

            return pdHistoric;
        }

        /// <summary>
        /// Descartar todos os eventos que já foram enviados 
        /// </summary>
        /// <param name="historicToTemp"></param>
        /// <returns></returns>
        private List<PrinterDevice> DiscardTempEvents(List<PrinterDevice> historicToTemp)
        {
            List<PrinterDevice> pdHistoric = new List<PrinterDevice>();
            foreach (PrinterDevice pd in historicToTemp)
            {
                if (pd.EventsList != null && pd.EventsList.Count > 0)
                {
                    // As in GetLocalHistoricEvents, the copy keeps the source list intact. Only
                    // devices with at least one unsent, expired event are returned.
                    PrinterDevice pdTemp = CopyDevice(pd);

                    foreach (Event ev in pd.EventsList)
                    {
                        //Regas server
                        if (!ev.IsSent && LimitTimeHistoricExpired(ev))
                        {
                            pdTemp.EventsList.Add(ev);
                        }
                    }

                    if (pdTemp.EventsList.Count > 0)
                    {
                        pdHistoric.Add(pdTemp);
                    }
                }
            }

            return pdHistoric;
        }

        /// <summary>
        /// Copiar os dados do device, removendo referências
        /// </summary>
        /// <param name="pd">Objeto de impressora</param>
        /// <returns></returns>
        private PrinterDevice CopyDevice(PrinterDevice pd)
        {
            return new PrinterDevice
            {
                Id = pd.Id,
                Manufacturer = pd.Manufacturer,
                AddressName = pd.AddressName,
                IpAddressResolved = pd.IpAddressResolved,
                MacAddress = pd.MacAddress,
                Model = pd.Model,
                SerialNumber = pd.SerialNumber,
                Tag = pd.Tag,
                Location = pd.Location,
                RegisteredDate = pd.RegisteredDate,
                LastComunication = pd.LastComunication,
                LastSync = pd.LastSync,
                SnmpEntry = pd.SnmpEntry,
                EventsList = new List<Event>(),
                LastCounterRead = pd.LastCounterRead,
                LastSupplyRead = pd.LastSupplyRead,
                IsRemoved = pd.IsRemoved
            };
        }

        /// <summary>
        /// Remover eventos do banco de dados
        /// </summary>
        /// <param name="historicEvents">Lista de eventos a serem removidos</param>
        private void DataEventRemove(List<Event> historicEvents)
        {
            // Each delete is tried on its own, so one failing event does not stop the rest from
            // being removed.
            foreach (Event pd in historicEvents)
            {
                try
                {
                    Event.Delete(pd);
                }
                catch (Exception ex)
                {
                    // do nothing               
                }
            }
        }

        /// <summary>
        /// Método que carrega eventos históricos
        /// </summary>
        /// <param name="printer">Objeto impressora monitorada</param>
        private void LoadHistoricEvents(PrinterDevice printer)
        {
            // This replaces whatever EventsList the device already had. Later steps read this list
            // back for both the files and the deletion.
            var eventsList = Event.GetHistoricEvents(printer.Id);
            printer.EventsList = eventsList;
        }
        #endregion
    }
}
