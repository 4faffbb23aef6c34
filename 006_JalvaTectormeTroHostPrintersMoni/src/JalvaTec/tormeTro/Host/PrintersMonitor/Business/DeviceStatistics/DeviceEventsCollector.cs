/*
 * Turns the printer's SNMP alert table into a list of Event objects for one device. EventCollector
 * drives the flow: AlertsCollector walks the table into Alert objects, GetEvent drops blacklisted
 * alerts and remaps generic codes through the injected dictionary, and GenerateEvent builds each
 * Event. EventCollector then merges events that share a DescriptionCode. Paper-empty codes take a
 * separate path that reads the input trays over SNMP and caches the filtered tray list in
 * _deviceInputs across calls. _noPaperCollected is reset at the start of each EventCollector call,
 * so each call yields at most one no-paper event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Events;
using System.Text;
using JalvaTec.tormeTro.Host.Business.Events.Enums;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics
{
    public class DeviceEventsCollector
    {
        private PrinterDevice _device;
        /// <summary>
        /// Holds the filtered tray list. PrinterHasPaper fills it lazily while it is empty, and
        /// afterwards only the levels are refreshed.
        /// </summary>
        private List<PrinterInput> _deviceInputs;
        /// <summary>
        /// Set once a no-paper event is created, so later paper-empty alerts in the same pass are
        /// skipped without further SNMP reads.
        /// </summary>
        private bool _noPaperCollected;
        /// <summary>
        /// Maps description fragments, matched case-insensitively, to replacement codes for generic
        /// and maintenance alerts.
        /// </summary>
        private Dictionary<string, int> _genericAlerts;

        public DeviceEventsCollector(PrinterDevice device, Dictionary<string, int> genericAlerts)
        {
            _device = device;
            _deviceInputs = new List<PrinterInput>();
            _noPaperCollected = false;
            // A null map becomes an empty one, so the lookup loop in GetEvent needs no null check
            // and simply remaps nothing.
            _genericAlerts = genericAlerts ?? new Dictionary<string, int>();
        }

        /// <summary>
        /// Exceptions from the alert walk or the tray reads are not caught here and leave this
        /// method.
        /// </summary>
        public List<Event> EventCollector()
        {
            _noPaperCollected = false;
            List<Event> eventList = new List<Event>();

            foreach (Alert alert in AlertsCollector())
            {
                Event currentEvent = GetEvent(alert);

                if (currentEvent != null)
                {
                    // Events are keyed by DescriptionCode. A later event with the same code only
                    // contributes its text; the first event's severity, dates and other fields are
                    // kept.
                    var idx = eventList.FindIndex(e => e.DescriptionCode.Equals(currentEvent.DescriptionCode));

                    if (idx > -1)
                    {
                        var description = eventList[idx].Description + " " + currentEvent.Description;

                        // Text longer than 254 characters is cut to its first 253. For example,
                        // 200 + 1 + 60 = 261 characters becomes 253, while exactly 254 is kept.
                        if (description.Length > 254)
                            eventList[idx].Description = description.Substring(0, 253);
                        else
                            eventList[idx].Description = description;
                    }
                    else
                    {
                        var description = currentEvent.Description;

                        // New events get the same length cap as merged ones.
                        if (description.Length > 254)
                            currentEvent.Description = description.Substring(0, 253);
                        else
                            currentEvent.Description = description;

                        eventList.Add(currentEvent);
                    }
                }
            }

            return eventList;
        }

        /// <summary>
        /// Gera o evento do alerta quando ele não está na lista negra, ajustando o código dos alertas genéricos.
        /// </summary>
        private Event GetEvent(Alert alert)
        {
            Event evt = null;

            if (alert != null && !isEventBlackList(alert))
            {
                // Enum.IsDefined with an int checks whether the value is a DescriptionCode member.
                // Codes outside the enum still become events when they carry a description.
                if (Enum.IsDefined(typeof(DescriptionCode), alert.DescriptionCode))
                {
                    // Compares the alert's code with the hash codes of GenericAlert and
                    // MaintanceAlert, which equal their numeric values for an int-backed enum.
                    if ((int)alert.DescriptionCode == DescriptionCode.GenericAlert.GetHashCode() || (int)alert.DescriptionCode == DescriptionCode.MaintanceAlert.GetHashCode())
                    {
                        var matchKey = string.Empty;

                        // The longest key found in the lowercased description wins, and equal
                        // lengths keep the first key seen. An empty key never wins because its
                        // length is not greater than zero. For example, keys "toner" and "toner
                        // low" both match "Toner Low Black", and "toner low" is used. Description
                        // must be non-null when the map has entries.
                        foreach (var item in _genericAlerts)
                        {
                            if (alert.Description.ToLower().Contains(item.Key.ToLower()))
                            {
                                if (item.Key.Length > matchKey.Length)
                                {
                                    matchKey = item.Key;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(matchKey))
                        {
                            // The code is rewritten on the Alert itself after the blacklist check,
                            // so the new code is not checked again. If the new code is 13, 40 or
                            // 808, GenerateEvent treats the alert as paper-empty.
                            alert.DescriptionCode = _genericAlerts[matchKey];
                        }
                    }

                    evt = GenerateEvent(alert);
                }
                else if (!string.IsNullOrEmpty(alert.Description))
                {
                    evt = GenerateEvent(alert);
                }
            }
            return evt;
        }

        /// <summary>
        /// Gera o objeto evento com as informações do SNMP, exceto no caso de falta de papel, solicita a verificação das bandejas.
        /// </summary>
        private Event GenerateEvent(Alert alert)
        {
            Event evt = null;
            // When this branch leaves evt null, EventCollector skips the alert.
            if (isRfcNoPaper(alert.DescriptionCode))
            {
                // Trays are queried only until one no-paper event exists. While PrinterHasPaper
                // returns true the flag stays false, so the next paper-empty alert reads the trays
                // again.
                if (!_noPaperCollected && !PrinterHasPaper())
                {
                    evt = new Event();

                    evt.ID = 0;
                    evt.Unit = alert.Unit;
                    evt.DateRaised = alert.DateRaised;
                    evt.DateSolved = null;
                    evt.IsSolved = false;
                    evt.DescriptionCode = alert.DescriptionCode;
                    evt.Description = NoPaperDescription();
                    evt.Location = alert.Location;
                    evt.Training = alert.Training;
                    evt.Severity = alert.Severity;
                    evt.PrinterDeviceID = _device.Id;
                    _noPaperCollected = true;
                }
            }
            else
            {
                evt = new Event();

                evt.ID = 0;
                evt.Unit = alert.Unit;
                evt.DateRaised = alert.DateRaised;
                evt.DateSolved = null;
                evt.IsSolved = false;
                evt.DescriptionCode = alert.DescriptionCode;
                // Replace removes each pair of spaces outright, so "Paper  jam" becomes "Paperjam"
                // and three spaces leave one. Trim then strips both ends.
                evt.Description = alert.Description.Replace("  ", "").Trim();
                evt.Location = alert.Location;
                evt.Training = alert.Training;
                evt.Severity = alert.Severity;
                evt.PrinterDeviceID = _device.Id;
            }
            return evt;
        }

        /// <summary>
        /// Método que verifica se o código que veio do SNMP é uma correspondente ao paper-empty (Falta de papel).
        /// </summary>
        private bool isRfcNoPaper(int rfcCode)
        {
            switch (rfcCode)
            {
                case 13:
                    return true;
                case 40:
                    return true;
                case 808:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// Gera uma string que contém todas as bandejas sem papel.
        /// </summary>
        private string NoPaperDescription()
        {
            // Appends every cached input, using Name or Description when Name is empty, each
            // followed by "; ". Trays "Tray 1" and "Tray 2" give "No Paper: Tray 1; Tray 2; ", and
            // an empty cache gives "No Paper: ".
            StringBuilder description = new StringBuilder();
            description.Append("No Paper: ");

            foreach (var item in _deviceInputs)
            {
                string inputName = item.Name;

                if (string.IsNullOrEmpty(inputName))
                {
                    inputName = item.Description;
                }

                description.Append(inputName + "; ");
            }

            return description.ToString();
        }
        
        #region Verificação de black list
        
        private bool isEventBlackList(Alert alert)
        {
            // Training 7 excludes an alert whatever its code. Alerts matched here are dropped by
            // GetEvent before any remapping or event creation.
            if (alert.Training == 7)
            {
                return true;
            }

            switch (alert.DescriptionCode)
            {
                case 4:
                case 6:
                case 7:
                    return true;

                case 19:
                case 20:
                case 21:
                case 23:
                case 24:
                case 25:
                case 27:
                    return true;

                case 502:
                case 503:
                case 504:
                case 505:
                case 506:
                case 507:
                    return true;

                case 802:
                case 803:
                case 804:
                case 805:
                case 806:
                case 807:
                    return true;

                case 1001:
                case 1005:
                case 1304:
                case 1502:
                case 1503:
                case 1505:
                case 1801:
                    return true;

                default:
                    return false;
            }
        }

        #endregion

        #region Alerts

        /// <summary>
        /// Walks the alert table with repeated GetNext calls. Values arrive column by column, so
        /// rows are matched to Alert objects by their position within each column, not by their OID
        /// row index.
        /// </summary>
        private List<Alert> AlertsCollector()
        {
            List<Alert> alertList = new List<Alert>();

            string currentbale = string.Empty;
            string l_OID = ".1.3.6.1.2.1.43.18.1.1.2.1";
            int index = 0;
            int array3VMostLastDescriptionCode = 0;

            do
            {
                try
                {
                    // The walk stops when GetNext returns no OID or the same OID again, since
                    // repeating the same request would never advance.
                    string previousOID = l_OID;
                    string alrtValue = SnmpHelper.GetNextResponse(ref l_OID, _device).ToString();

                    if (string.IsNullOrEmpty(l_OID) || l_OID == previousOID)
                        break;

                    if (l_OID.StartsWith(".")) l_OID = l_OID.Substring(1);

                    string[] l_oid = l_OID.Split('.');
                    // After the leading dot is dropped, components 6 and 7 name the table and
                    // component 10 is the column. For 1.3.6.1.2.1.43.18.1.1.7.1.5 these are 43, 18
                    // and 7.
                    currentbale = l_oid[6].ToString() + '.' + l_oid[7].ToString();

                    if (currentbale.Equals("43.18"))
                    {
                        // An empty value ends the whole walk, except in column 8, where an empty
                        // description is allowed.
                        if (string.IsNullOrEmpty(alrtValue) && Convert.ToInt32(l_oid[10]) != 8)
                            break;

                        // Each row of column 2 creates one Alert, so the alert count equals the
                        // row count of column 2. The walk starts in that column, so the alerts
                        // exist before the other columns are assigned.
                        if (Convert.ToInt32(l_oid[10]) == 2)
                        {
                            Alert alt = new Alert();
                            alertList.Add(alt);
                        }

                        // Within a column the index advances one per row, capped at the last
                        // Alert; extra rows are skipped by continue. A new column restarts at 0.
                        // For example, three column-2 rows fill indexes 0, 1 and 2, and column 3
                        // starts again at 0.
                        if (Convert.ToInt32(l_oid[10]) == array3VMostLastDescriptionCode)
                        { if (index < alertList.Count - 1) index++; else continue; }
                        else
                            index = 0;

                        switch (Convert.ToInt32(l_oid[10]))
                        {
                            case 2:
                                alertList[index].Severity = Convert.ToInt32(alrtValue);
                                break;

                            case 3:
                                alertList[index].Training = Convert.ToInt32(alrtValue);
                                break;

                            case 4:
                                alertList[index].Unit = Convert.ToInt32(alrtValue);
                                break;

                            case 6:
                                alertList[index].Location = Convert.ToInt32(alrtValue);
                                break;

                            case 7:
                                alertList[index].DescriptionCode = Convert.ToInt32(alrtValue.Replace("-1","503"));//fix xerox model 6022 response -1 to 503
                                break;

                            case 8:
                                alertList[index].Description = alrtValue.TrimEnd();
                                break;
                        }

                        array3VMostLastDescriptionCode = Convert.ToInt32(l_oid[10]);
                    }
                }
                catch (Exception ex)
                {
                    // Any read or parse failure discards the partial list and is rethrown with the
                    // original message and stack trace in its text, which aborts EventCollector.
                    alertList.Clear();
                    throw new Exception("Falha ao tentar realizar leitura SNMP. Desc.: " + ex.Message + "\r\nStatck Trace: " + ex.StackTrace);
                }

            } while (currentbale.Equals("43.18"));

            return alertList;
        }
        #endregion

        #region Validação de falta de papel
        /// <summary>
        /// The tray list is loaded only while the cache is null or empty, so a device with no trays
        /// left after filtering is walked again on every call. Levels are re-read every time.
        /// </summary>
        private bool PrinterHasPaper()
        {
            if (_deviceInputs == null || _deviceInputs.Count == 0)
            {
                _deviceInputs = GetInputList();
            }

            RefreshInputStatus();

            foreach (var item in _deviceInputs)
            {
                // Any tray whose level is outside 0, -1 and -2 returns true. GenerateEvent
                // therefore creates a no-paper event only when every cached tray reports one of
                // those three values, or when the cache is empty.
                if (InputHasNoPaper(item))
                {
                    return true;
                }
            }

            return false;
        }

        private void RefreshInputStatus()
        {
            foreach (var input in _deviceInputs)
            {
                // Re-reads each tray's level from the OID stored during the walk's column 10. A
                // failed read or conversion is not caught here.
                input.CurrentLevel = Convert.ToInt32(SnmpHelper.GetResponse(input.CurrentStatusOID, _device).ToString());
            }
        }

        private List<PrinterInput> GetInputList()
        {
            List<PrinterInput> allInputs = GetAllInputsList();
            return FilterPrinterInputs(allInputs);
        }
        
        /// <summary>
        /// Drops trays of type 5 and trays whose Name or Description, with spaces removed and
        /// lowercased, contain manual, mptray or bypasstray, or whose Model contains manual or
        /// mptray. For example, Name "MP Tray" becomes "mptray" and is dropped. Name, Model and
        /// Description must be non-null for Replace.
        /// </summary>
        private List<PrinterInput> FilterPrinterInputs(List<PrinterInput> lstInputs)
        {
            var inputsInPaper = new List<PrinterInput>();

            foreach (var inputValid in lstInputs)
            {
                var inputName = inputValid.Name.Replace(" ", "").ToLower();
                var inputModel = inputValid.Model.Replace(" ", "").ToLower();
                var inputDescription = inputValid.Description.Replace(" ", "").ToLower();

                if (inputValid.Type != 5
                    && inputName.IndexOf("manual") == -1 && inputName.IndexOf("mptray") == -1 && inputName.IndexOf("bypasstray") == -1
                    && inputModel.IndexOf("manual") == -1 && inputModel.IndexOf("mptray") == -1
                    && inputDescription.IndexOf("bypasstray") == -1 && inputDescription.IndexOf("manual") == -1 && inputDescription.IndexOf("mptray") == -1 && inputDescription.IndexOf("bypasstray") == -1)
                    inputsInPaper.Add(inputValid);
            }

            return inputsInPaper;
        }

        private List<PrinterInput> GetAllInputsList()
        {
            List<PrinterInput> inputsList = new List<PrinterInput>();
            
            string currentbale = string.Empty;
            // Walks the input table like AlertsCollector, but only checks that OID component 7 is
            // 8, and expects a leading dot, which Substring(1) drops.
            string l_OID = ".1.3.6.1.2.1.43.8.2.1";
            int idx = 0;
            int array4mostLastOctet = 0;

            do
            {
                try
                {
                    //Faz uma leitura SNMP pelo próximo. Nesse caso o início se da no 8.2.1 (Bandejas de entrada)
                    string previousOID = l_OID;
                    string alrtValue = SnmpHelper.GetNextResponse(ref l_OID, _device).ToString();

                    if (string.IsNullOrEmpty(l_OID) || l_OID == previousOID)
                        break;

                    string[] l_oid = l_OID.Substring(1, l_OID.Length - 1).Split('.');
                    currentbale = l_oid[7].ToString();
                    
                    if (currentbale.Equals("8"))
                    {
                        if (Convert.ToInt32(l_oid[10]) == 2)
                        {
                            PrinterInput pi = new PrinterInput();
                            inputsList.Add(pi);
                        }

                        // idx has no upper cap here. An index past the list throws, and the catch
                        // below ends the walk and returns the inputs gathered so far.
                        if (Convert.ToInt32(l_oid[10]) == array4mostLastOctet)
                            idx++;
                        else
                            idx = 0;

                        switch (Convert.ToInt32(l_oid[10]))
                        {
                            #region Case
                            case 2:
                                inputsList[idx].Type = Convert.ToInt32(alrtValue);//1:other , 2:plainpaper, 3:tractor, 4:adfFeed, 5:mpTray
                                break;

                            case 3:
                                inputsList[idx].DimUnit = Convert.ToInt32(alrtValue);//1:other,2:tenThousandthsOfInches, 3:micromiters
                                break;

                            case 4:
                                inputsList[idx].MediaDimFeedDirDeclared = Convert.ToInt32(alrtValue);
                                break;

                            case 5:
                                inputsList[idx].MediaDimXFeedDirDeclared = Convert.ToInt32(alrtValue);
                                break;

                            case 6:
                                inputsList[idx].MediaDimFeedDirChosen = Convert.ToInt32(alrtValue);
                                break;

                            case 7:
                                inputsList[idx].MediaDimXFeedDirChosen = Convert.ToInt32(alrtValue);
                                break;

                            case 8:
                                inputsList[idx].CapacityUnit = Convert.ToInt32(alrtValue);//1:other, 7:impressions
                                break;

                            case 9:
                                inputsList[idx].MaxCapacity = Convert.ToInt32(alrtValue);
                                break;

                            case 10:
                                inputsList[idx].CurrentLevel = Convert.ToInt32(alrtValue);//if the input has known maxcapacity, then a (-3) valid be retorned, this means the printer has at least one of this input in printer pool, indicades by MaxCapacity.
                                // The full OID is kept so that RefreshInputStatus can re-read this
                                // tray's level later.
                                inputsList[idx].CurrentStatusOID = l_OID;
                                break;

                            case 11:
                                inputsList[idx].Status = Convert.ToInt32(alrtValue);//2:engaged, 3:idle, 4:printing, 5:warmup
                                break;

                            case 12:
                                inputsList[idx].MediaName = alrtValue;
                                break;

                            case 13:
                                inputsList[idx].Name = alrtValue;
                                break;

                            case 14:
                                inputsList[idx].VendorName = alrtValue;
                                break;

                            case 15:
                                inputsList[idx].Model = alrtValue;
                                break;

                            case 16:
                                inputsList[idx].Version = alrtValue;
                                break;

                            case 17:
                                inputsList[idx].SerialNumber = alrtValue;
                                break;

                            case 18:
                                inputsList[idx].Description = alrtValue;
                                break;

                            case 19:
                                inputsList[idx].Security = Convert.ToInt32(alrtValue);//1:other, 3: securityNotSupported
                                break;

                            case 20:
                                inputsList[idx].MediaWeight = Convert.ToInt32(alrtValue);
                                break;

                            case 21:
                                inputsList[idx].MediaType = alrtValue;
                                break;

                            case 22:
                                inputsList[idx].MediaColor = alrtValue;
                                break;

                            case 23:
                                inputsList[idx].MediaFormParts = Convert.ToInt32(alrtValue);
                                break;
                                #endregion
                        }

                        array4mostLastOctet = Convert.ToInt32(l_oid[10]);
                    }
                }
                catch
                {
                    // Any failure ends the walk without an error and returns what was collected.
                    break;
                }

            } while (currentbale.Equals("8"));

            return inputsList;
        }

        private bool InputHasNoPaper(PrinterInput pi)
        {
            // Levels 0, -1 and -2 return false; every other value, including positive counts and
            // -3, returns true. For example, 250 gives true and 0 gives false.
            if (pi.CurrentLevel == 0 || pi.CurrentLevel == -2 || pi.CurrentLevel == -1)
            {
                return false;
            }
            return true;
        }
        #endregion

    }
}
