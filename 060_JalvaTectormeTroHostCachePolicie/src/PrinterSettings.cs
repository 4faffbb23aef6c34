/*
 * Answers printer lookups with JSON strings. Each lookup method finds a PrinterDevice by address,
 * serial number or MAC through PrinterDevice's static lookups. Depending on the method, it probes
 * the printer over SNMP with DataInformation when the stored record is missing, removed or stale.
 * Results go out wrapped in PrinterDeviceInfo, and exceptions in the lookup methods become an
 * AccessError carrying id 1100000 and the exception message. AddPrinter hands a Printer to the
 * IPrintersService resolved from the IoC container, and GetPrinters sorts a batch of lookup
 * commands into found and not-found lists without probing.
 */
using JalvaTec.tormeTro.Host._360.Domain.PrintersModule;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Cache.Common.Exceptions;
using JalvaTec.tormeTro.Host.Cache.Policies.Business.JSONResults;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using JalvaTec.Core.Net;
using AdvancedSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class PrinterSettings
    {
        /// <summary>
        /// For a known printer, returns it unless it is removed; a removed one yields an empty
        /// reply without probing. For an unknown printer, tries every SNMP community in turn and
        /// keeps the first device DataInformation produces.
        /// </summary>
        public string GetPrinterToAgent(string ipAddress)
        {
            try
            {
                var printer = PrinterDevice.GetPrinterDeviceByAdressName(ipAddress);
                var printerDeviceInfo = new PrinterDeviceInfo();

                // SNMP probing runs only when the address is unknown and the ping succeeds. An
                // unknown printer that does not answer ping gets a reply with no device.
                if (printer == null && NetworkTools.DoPing(ipAddress))
                {
                    var snmpEntries = SnmpEntry.GetAllSnmpCommunities();

                    foreach (var snmpEntry in snmpEntries)
                    {
                        // A failure with one community is swallowed so that the next one is tried;
                        // if all fail, the reply carries no device.
                        try
                        {
                            var printerInfo = new DataInformation(new PrinterDevice { AddressName = ipAddress, SnmpEntry = snmpEntry }, null, true);
                            if (printerInfo.PrinterDevice == null) continue;
                            printerDeviceInfo.printerDevice = printerInfo.PrinterDevice;
                            break;
                        }
                        catch { }
                    }
                }

                if (printer != null && !printer.IsRemoved)
                {
                    printerDeviceInfo.printerDevice = printer;
                }

                return JsonConvert.SerializeObject(printerDeviceInfo);

            }
            catch (Exception ex)
            {
                // Any exception, including one from the lookup or the ping, becomes an AccessError
                // JSON string instead of propagating.
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        /// <summary>
        /// Cache-only variant: no ping or SNMP, so an unknown or removed address gives a reply with
        /// no device.
        /// </summary>
        public string GetPrinter(string ipAddress)
        {
            try
            {

                var printer = PrinterDevice.GetPrinterDeviceByAdressName(ipAddress);
                var printerDeviceInfo = new PrinterDeviceInfo();

                if (printer != null && !printer.IsRemoved)
                {
                    printerDeviceInfo.printerDevice = printer;
                }

                return JsonConvert.SerializeObject(printerDeviceInfo);

            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        public string GetPrinterV2(string addressName)
        {
            try
            {

                var printer = PrinterDevice.GetPrinterDeviceByAdressName(addressName);

                // Reprobes when the record is missing, removed or more than a day old. For
                // example, last contact yesterday at 09:00 plus one day is today at 09:00, which
                // is earlier than now at 10:00, so it reprobes.
                if (printer == null || printer.IsRemoved || printer.LastComunication.AddDays(1) < DateTime.Now)
                {
                    printer = new PrinterDevice();
                    printer.AddressName = addressName;
                    var snmpList = SnmpEntry.GetAllEntries();
                    // LoadSnmpEntry receives printer by ref, so it can update the instance before
                    // DataInformation reads it; the ping-test switch comes from the monitoring
                    // settings.
                    DataInformation.LoadSnmpEntry(ref printer, snmpList, AdvancedSettings.MonitorationSettings.EnablePingTest);
                    printer = new DataInformation(printer, null, true).PrinterDevice;
                }

                // Unlike GetPrinterToAgent, the reply always holds whatever device the lookup or
                // probe produced.
                var printerDeviceInfo = new PrinterDeviceInfo { printerDevice = printer };
                return JsonConvert.SerializeObject(printerDeviceInfo);

            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        /// <summary>
        /// snmpInfo is deserialized only when the address is unknown or removed; invalid JSON there
        /// ends in the AccessError reply.
        /// </summary>
        public string GetPrinter(string ipAddress, string snmpInfo)
        {
            try
            {
                var printerDeviceInfo = new PrinterDeviceInfo();
                var printer = PrinterDevice.GetPrinterDeviceByAdressName(ipAddress);

                if (printer != null && !printer.IsRemoved)
                {
                    printerDeviceInfo.printerDevice = printer;
                }
                else
                {
                    printer = new PrinterDevice
                    {
                        AddressName = ipAddress,
                        SnmpEntry = JsonConvert.DeserializeObject<SnmpEntry>(snmpInfo)
                    };
                    var printerInfo = new DataInformation(printer, null, true);
                    printerDeviceInfo.printerDevice = printerInfo.PrinterDevice;
                }
                return JsonConvert.SerializeObject(printerDeviceInfo);

            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        /// <summary>
        /// Always probes with the supplied SNMP settings and never consults stored records.
        /// </summary>
        public string GetPrinterV2(string addressName, string snmpInfo)
        {
            try
            {
                var printerInfo = new DataInformation(new PrinterDevice
                {
                    AddressName = addressName,
                    SnmpEntry = JsonConvert.DeserializeObject<SnmpEntry>(snmpInfo)
                }, null, true);

                var printerDeviceInfo = new PrinterDeviceInfo { printerDevice = printerInfo.PrinterDevice };

                return JsonConvert.SerializeObject(printerDeviceInfo);

            }
            catch (Exception ex)
            {
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ex.Message,
                    errorId = 1100000
                });
            }
        }

        /// <summary>
        /// Returns an empty string on success. Only ArgumentException is turned into an
        /// AccessError, using InvalidPrinterModelException's id and description; other exceptions
        /// reach the caller.
        /// </summary>
        public string AddPrinter(Printer printer)
        {
            try
            {
                IoC.GetInstance().Get<IPrintersService>().AddPrinter(printer);
                return string.Empty;
            }
            catch (ArgumentException e)
            {
                var ex = new InvalidPrinterModelException(e.Message, e);
                return JsonConvert.SerializeObject(new AccessError
                {
                    errorDescription = ex.ErrorDescription,
                    errorId = ex.ErrorId
                });
            }
        }

        /// <summary>
        /// Commands with no serial number, MAC or address are skipped and appear in neither list.
        /// The lookup tries serial number, then MAC, then address, and stops at the first hit.
        /// </summary>
        public GetPrintersModel GetPrinters(List<GetPrinterCommand> printersCommand)
        {
            var result = new GetPrintersModel();

            foreach (var printerCommand in printersCommand)
            {
                if (string.IsNullOrWhiteSpace(printerCommand.SerialNumber) && 
                    string.IsNullOrWhiteSpace(printerCommand.MacAddress) && 
                    string.IsNullOrWhiteSpace(printerCommand.AddressName)) continue;

                PrinterDevice objPrinterDevice = null;
                if(!string.IsNullOrWhiteSpace(printerCommand.SerialNumber))
                    objPrinterDevice = PrinterDevice.GetPrinterDeviceBySerialNumber(printerCommand.SerialNumber);

                if (objPrinterDevice == null && !string.IsNullOrWhiteSpace(printerCommand.MacAddress))
                    objPrinterDevice = PrinterDevice.GetPrinterDeviceByMacAddress(printerCommand.MacAddress);

                if (objPrinterDevice == null && !string.IsNullOrWhiteSpace(printerCommand.AddressName))
                    objPrinterDevice = PrinterDevice.GetPrinterDeviceByAdressName(printerCommand.AddressName);

                // Staleness here counts whole days above 1. With 47 hours since last contact, Days
                // is 1 and the printer counts as found; with 48 hours, Days is 2 and it counts as
                // not found. This is a looser limit than GetPrinterV2's one day.
                if (objPrinterDevice == null || objPrinterDevice.IsRemoved || (DateTime.Now - objPrinterDevice.LastComunication).Days > 1)
                {
                    result.NotFoundPrinters.Add(printerCommand);
                }
                else
                {
                    result.FoundPrinters.Add(objPrinterDevice);
                }
            }

            return result;
        }


    }
}
