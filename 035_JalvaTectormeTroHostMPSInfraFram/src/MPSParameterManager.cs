/*
 * Translates configuration entries between the keys the MPS server uses and the host's own
 * parameter names, in both directions. GetHostParameter turns one server key and value into a host
 * Parameter, and GetMPSEquivalentParameter does the reverse. Both match the incoming name
 * case-insensitively through an upper-cased switch and throw ParameterNotFoundException for a name
 * they do not know. Most entries keep the value text as it is, but a few convert it: two boolean
 * flags become enum integers, two intervals move between "HH:mm" on the server side and whole
 * minutes on the host side, and an empty schedule becomes the "[NONE]" marker. The two helpers at
 * the end do the interval conversions and keep no state.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Domain.ParametersModule;
using System;
using System.Globalization;

namespace JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper
{
    public static class MPSParameterManager
    {
        /// <summary>
        /// Returns a new Parameter under the host name for the given server key, converting the
        /// value where the host stores it in another form. A null name throws
        /// NullReferenceException from ToUpper, and an unknown name falls past the switch to the
        /// exception at the end. Most values are not checked, so malformed text passes through and
        /// only fails where it is later parsed.
        /// </summary>
        public static Parameter GetHostParameter(string mpsEquivalentParameterName, string mpsParameterValue)
        {
            HostMonitoringConfigurationMode cloudConfig;
            SendTimeType sendOption;

            switch (mpsEquivalentParameterName.ToUpper())
            {
                case "USE_CLOUD_CONFIG":
                    // bool.Parse accepts "true" or "false" in any letter case and throws
                    // FormatException on anything else, including null. The host stores the enum
                    // as its integer text, not its name.
                    cloudConfig = bool.Parse(mpsParameterValue) ? HostMonitoringConfigurationMode.Cloud : HostMonitoringConfigurationMode.Local;
                    return new Parameter() { Name = "HostMonitoringConfigurationMode", Value = ((int)cloudConfig).ToString() };
                case "COUNTERS_AND_SUPPLIES_MONITORING":
                    return new Parameter() { Name = "CountersSuppliesMonitorEnabled", Value = mpsParameterValue };
                case "EVENTS_MONITORING":
                    return new Parameter() { Name = "EventsMonitorEnabled", Value = mpsParameterValue };
                case "FULL_NSL_GENERATION_MINUTES":
                    return new Parameter() { Name = "MonitorarionCompleteInterval", Value = mpsParameterValue };
                case "JUST_SUPPLIES_NSL_GENERATION_MINUTES":
                    return new Parameter() { Name = "MonitorationSupliesInterval", Value = mpsParameterValue };
                case "EVENTS_MONITORING_SECONDS":
                    return new Parameter() { Name = "MonitorationEventsInterval", Value = mpsParameterValue };
                case "TIMEOUT_MONITORING_SECONDS":
                    return new Parameter() { Name = "PrinterMonitorationTimeOut", Value = mpsParameterValue };
                case "EVENTS_REALIZATIONTIME_MINUTES":
                    return new Parameter() { Name = "TimeToEfetivationEvent", Value = mpsParameterValue };
                case "EVENTS_HISTORICTIME_MINUTES":
                    return new Parameter() { Name = "LimiteForHistoricEvents", Value = mpsParameterValue };
                case "NPA_GENERATIONTIME_HOURS":
                    return new Parameter() { Name = "GenerateNPAHistoricInterval", Value = mpsParameterValue };
                case "NSL_MAXPRINTERS_VALUE":
                    return new Parameter() { Name = "AmountPrintersDevicesByNSL", Value = mpsParameterValue };
                case "PRINTER_CONTACTANDLOCATION_SEND":
                    // Both sides mean "send": locally, True puts location and contact in the
                    // NSL. The reverse mapping in GetMPSEquivalentParameter passes it through.
                    var isToSendPrinterLocation = bool.Parse(mpsParameterValue);
                    // Parsing and then calling ToString normalises the text to "True" or "False"
                    // and rejects any other value with FormatException.
                    return new Parameter() { Name = "SendPrinterLocation", Value = isToSendPrinterLocation.ToString() };
                case "ENABLE_REGISTRATION_PRINTERS_CONSOLIDATION":
                    return new Parameter() { Name = "AddPrintersByConsolidation", Value = mpsParameterValue };
                case "SCHEDULE_SEARCH_PRINTERS":
                    return new Parameter() { Name = "TimeToExecuteDiscoveryPrinters", Value = mpsParameterValue };
                case "WS_REQUEST_SIZE":
                    return new Parameter() { Name = "MaxRequestSize", Value = mpsParameterValue };
                case "NPA_SEND_VERIFICATION_INTERVAL":
                    return new Parameter() { Name = "NpaSendInterval", Value = mpsParameterValue };
                case "NPL_NSL_VERIFICATION_INTERVAL":
                    return new Parameter() { Name = "NplNslSendInterval", Value = mpsParameterValue };
                case "SIMULTANEOUS_THEADS_MONITORING":
                    return new Parameter() { Name = "PrintersMonitorationConcurrency", Value = mpsParameterValue };
                case "HTTP_CAPTURE_PORT":
                    return new Parameter() { Name = "MonitorHttpPort", Value = mpsParameterValue };
                case "USE_FORCED_TIMEZONE":
                    return new Parameter() { Name = "IsToForceTimeZoneLocal", Value = mpsParameterValue };
                case "FORCED_TIMEZONE_ID":
                    return new Parameter() { Name = "TimeZoneLocal", Value = mpsParameterValue };
                case "INTERVAL_REQUEST_SNMP":
                    return new Parameter() { Name = "SnmpV3WaitInterval", Value = mpsParameterValue };
                case "USE_HTTPS_CLOUD":
                    return new Parameter() { Name = "IsUseHTTPSCloud", Value = mpsParameterValue };
                case "ENABLED_MONITORING_SPECIFIC_BRANDS":
                    return new Parameter() { Name = "DiscoveryManufacturerRestrictionEnabled", Value = mpsParameterValue };
                case "USE_HTTPS_TORMETRO360":
                    return new Parameter() { Name = "IsUseHTTPS360", Value = mpsParameterValue };
                case "USE_HTTPS_TORMETROMPS":
                    return new Parameter() { Name = "IsUseHTTPSMPS", Value = mpsParameterValue };
                case "USE_FIXED_TIME":
                    // Follows the same pattern as USE_CLOUD_CONFIG: "true" selects SpecificHour
                    // and "false" selects Interval, stored as the enum's integer text.
                    sendOption = bool.Parse(mpsParameterValue) ? SendTimeType.SpecificHour : SendTimeType.Interval;
                    return new Parameter() { Name = "SendTimeType", Value = ((int)sendOption).ToString() };
                case "ENABLED_BROADCAST_SEARCH":
                    return new Parameter() { Name = "BroadcastSearchEnabled", Value = mpsParameterValue };
                case "ENABLED_UNICAST_SEARCH":
                    return new Parameter() { Name = "UnicastSearchEnabled", Value = mpsParameterValue };
                case "SEND_MONITORED_INFO_INTERVAL":
                    // The server sends this interval as "HH:mm" and the host keeps whole minutes,
                    // so "01:30" becomes "90". GetHoursMinutes turns it back when the value is
                    // sent to the server.
                    return new Parameter() { Name = "SendHostMonitorationInfoToMPSInterval", Value = GetMinutes(mpsParameterValue) };
                case "DOWNLOAD_MONITORING_CONFIG_INTERVAL":
                    return new Parameter() { Name = "DownloadMonitorationConfigurationFromMPSInterval", Value = GetMinutes(mpsParameterValue) };
                case "SCHEDULE_SEARCH_PRINTERS_ADDITIONAL":
                   Parameter printersSearchParameter = new Parameter() { Name = "SchedulePrintersSearch", Value = mpsParameterValue };
                    // Any value containing "[NONE]", in any letter case, means no schedule and is
                    // stored as an empty string, and any text around the marker is dropped with
                    // it. GetMPSEquivalentParameter restores the marker for an empty value.
                    if (printersSearchParameter.Value.ToUpper().Contains("[NONE]"))
                    {
                        printersSearchParameter.Value = "";
                    }
                    return printersSearchParameter;
                case "NSL_NPA_MONITORING_INTERVALS":
                    Parameter monitorationParameters = new Parameter() { Name = "MonitorationsIntervals", Value = mpsParameterValue };
                    // Uses the same "[NONE]" rule as the printer search schedule above.
                    if (monitorationParameters.Value.ToUpper().Contains("[NONE]"))
                    {
                        monitorationParameters.Value = "";
                    }
                    return monitorationParameters;
                // MigrateToCloudConfig and RequestSynchronization have no reverse case in
                // GetMPSEquivalentParameter, so mapping either back to a server key throws
                // ParameterNotFoundException.
                case "MIGRATE_TO_CLOUD_CONFIG":
                    return new Parameter() { Name = "MigrateToCloudConfig", Value = mpsParameterValue };
                case "REQUEST_SYNCHRONIZATION":
                    return new Parameter() { Name = "RequestSynchronization", Value = mpsParameterValue };
                case "USB_ENABLE_COUNTER":
                    return new Parameter() { Name = "UsbEnableCounter", Value = mpsParameterValue };
                case "USB_SEND_TIME_INTERVAL":
                    return new Parameter() { Name = "UsbSendTimeInterval", Value = mpsParameterValue };
                case "USB_MONITOR_ALL_MODELS":
                    return new Parameter() { Name = "UsbMonitorAllModels", Value = mpsParameterValue };
                case "USB_OVERRIDE_HOST_LOCAL_SETTINGS":
                    return new Parameter() { Name = "UsbOverrideHostLocalSettings", Value = mpsParameterValue };
                case "COUNTERS_AND_SUPPLIES_PING_MONITORING":
                    return new Parameter() { Name = "EnablePingTest", Value = mpsParameterValue };
            }

            // Reached only when no case matched. GetParameters in ParametersDataCenterService
            // catches this exception and logs it, so one unknown server key skips that entry
            // instead of failing the whole load.
            throw new ParameterNotFoundException(mpsEquivalentParameterName + " parameter does not exist.");
        }

        /// <summary>
        /// Maps a host parameter name and value back to the server key, as the inverse of
        /// GetHostParameter for the keys both sides share. The same case-insensitive match and the
        /// same exception for unknown names apply, and a null name throws from ToUpper.
        /// </summary>
        public static Parameter GetMPSEquivalentParameter(string hostParameterName, string hostParameterValue)
        {
            HostMonitoringConfigurationMode cloudConfig;

            switch (hostParameterName.ToUpper())
            {
                case "HOSTMONITORINGCONFIGURATIONMODE":
                    // The value is the enum's integer text written by GetHostParameter; the cloud
                    // key takes "true" or "false".
                    cloudConfig = (HostMonitoringConfigurationMode)int.Parse(hostParameterValue);
                    // Any integer other than Cloud's, including values outside the enum, is
                    // reported as "false". int.Parse throws FormatException on text that is not a
                    // number.
                    return new Parameter() { Name = "USE_CLOUD_CONFIG", Value = cloudConfig == HostMonitoringConfigurationMode.Cloud ? "true" : "false" };
                case "COUNTERSSUPPLIESMONITORENABLED":
                    return new Parameter() { Name = "COUNTERS_AND_SUPPLIES_MONITORING", Value = hostParameterValue };
                case "EVENTSMONITORENABLED":
                    return new Parameter() { Name = "EVENTS_MONITORING", Value = hostParameterValue };
                case "MONITORARIONCOMPLETEINTERVAL":
                    return new Parameter() { Name = "FULL_NSL_GENERATION_MINUTES", Value = hostParameterValue };
                case "MONITORATIONSUPLIESINTERVAL":
                    return new Parameter() { Name = "JUST_SUPPLIES_NSL_GENERATION_MINUTES", Value = hostParameterValue };
                case "MONITORATIONEVENTSINTERVAL":
                    return new Parameter() { Name = "EVENTS_MONITORING_SECONDS", Value = hostParameterValue };
                case "PRINTERMONITORATIONTIMEOUT":
                    return new Parameter() { Name = "TIMEOUT_MONITORING_SECONDS", Value = hostParameterValue };
                case "TIMETOEFETIVATIONEVENT":
                    return new Parameter() { Name = "EVENTS_REALIZATIONTIME_MINUTES", Value = hostParameterValue };
                case "LIMITEFORHISTORICEVENTS":
                    return new Parameter() { Name = "EVENTS_HISTORICTIME_MINUTES", Value = hostParameterValue };
                case "GENERATENPAHISTORICINTERVAL":
                    return new Parameter() { Name = "NPA_GENERATIONTIME_HOURS", Value = hostParameterValue };
                case "AMOUNTPRINTERSDEVICESBYNSL":
                    return new Parameter() { Name = "NSL_MAXPRINTERS_VALUE", Value = hostParameterValue };
                case "SENDPRINTERLOCATION":
                    return new Parameter() { Name = "PRINTER_CONTACTANDLOCATION_SEND", Value = hostParameterValue };
                case "ADDPRINTERSBYCONSOLIDATION":
                    return new Parameter() { Name = "ENABLE_REGISTRATION_PRINTERS_CONSOLIDATION", Value = hostParameterValue };
                case "TIMETOEXECUTEDISCOVERYPRINTERS":
                    return new Parameter() { Name = "SCHEDULE_SEARCH_PRINTERS", Value = hostParameterValue };
                case "MAXREQUESTSIZE":
                    return new Parameter() { Name = "WS_REQUEST_SIZE", Value = hostParameterValue };
                case "NPASENDINTERVAL":
                    return new Parameter() { Name = "NPA_SEND_VERIFICATION_INTERVAL", Value = hostParameterValue };
                case "NPLNSLSENDINTERVAL":
                    return new Parameter() { Name = "NPL_NSL_VERIFICATION_INTERVAL", Value = hostParameterValue };
                case "PRINTERSMONITORATIONCONCURRENCY":
                    return new Parameter() { Name = "SIMULTANEOUS_THEADS_MONITORING", Value = hostParameterValue };
                case "MONITORHTTPPORT":
                    return new Parameter() { Name = "HTTP_CAPTURE_PORT", Value = hostParameterValue };
                case "ISTOFORCETIMEZONELOCAL":
                    return new Parameter() { Name = "USE_FORCED_TIMEZONE", Value = hostParameterValue };
                case "TIMEZONELOCAL":
                    return new Parameter() { Name = "FORCED_TIMEZONE_ID", Value = hostParameterValue };
                case "SNMPV3WAITINTERVAL":
                    return new Parameter() { Name = "INTERVAL_REQUEST_SNMP", Value = hostParameterValue };
                case "ISUSEHTTPSCLOUD":
                    return new Parameter() { Name = "USE_HTTPS_CLOUD", Value = hostParameterValue };
                case "DISCOVERYMANUFACTURERRESTRICTIONENABLED":
                    return new Parameter() { Name = "ENABLED_MONITORING_SPECIFIC_BRANDS", Value = hostParameterValue };
                case "ISUSEHTTPS360":
                    return new Parameter() { Name = "USE_HTTPS_TORMETRO360", Value = hostParameterValue };
                case "ISUSEHTTPSMPS":
                    return new Parameter() { Name = "USE_HTTPS_TORMETROMPS", Value = hostParameterValue };
                case "SENDTIMETYPE":
                    // Unlike HOSTMONITORINGCONFIGURATIONMODE, this value is not converted back to
                    // "true" or "false"; the server receives the stored text as it is.
                    return new Parameter() { Name = "USE_FIXED_TIME", Value = hostParameterValue };
                case "BROADCASTSEARCHENABLED":
                    return new Parameter() { Name = "ENABLED_BROADCAST_SEARCH", Value = hostParameterValue };
                case "UNICASTSEARCHENABLED":
                    return new Parameter() { Name = "ENABLED_UNICAST_SEARCH", Value = hostParameterValue };
                case "SENDHOSTMONITORATIONINFOTOMPSINTERVAL":
                    // Minutes become "HH:mm", so "90" gives "01:30". This is the inverse of the
                    // GetMinutes conversion done on the way in.
                    return new Parameter() { Name = "SEND_MONITORED_INFO_INTERVAL", Value = GetHoursMinutes(hostParameterValue) };
                case "DOWNLOADMONITORATIONCONFIGURATIONFROMMPSINTERVAL":
                    return new Parameter() { Name = "DOWNLOAD_MONITORING_CONFIG_INTERVAL", Value = GetHoursMinutes(hostParameterValue) };
                // Both host names come from the single SEND_DATA_TIME_VALUE key, which
                // GetParameters turns into one or the other depending on USE_FIXED_TIME. Each maps
                // back to that same key with its value unchanged.
                case "SENDINTERVAL":
                case "SENDSPECIFICHOUR":
                    return new Parameter() { Name = "SEND_DATA_TIME_VALUE", Value = hostParameterValue };
                case "SCHEDULEPRINTERSSEARCH":
                    Parameter printersSearchParameter = new Parameter() { Name = "SCHEDULE_SEARCH_PRINTERS_ADDITIONAL", Value = hostParameterValue };
                    // An empty or null schedule is sent as "[NONE]", the marker GetHostParameter
                    // turns back into an empty string.
                    if (String.IsNullOrEmpty(printersSearchParameter.Value))
                    {
                        printersSearchParameter.Value = "[NONE]";
                    }
                    return printersSearchParameter;
                case "MONITORATIONSINTERVALS":
                    Parameter monitorationParameters = new Parameter() { Name = "NSL_NPA_MONITORING_INTERVALS", Value = hostParameterValue };
                    if (String.IsNullOrEmpty(monitorationParameters.Value))
                    {
                        monitorationParameters.Value = "[NONE]";
                    }
                    return monitorationParameters;
                case "USBENABLECOUNTER":
                    return new Parameter() { Name = "USB_ENABLE_COUNTER", Value = hostParameterValue };
                case "USBSENDTIMEINTERVAL":
                    return new Parameter() { Name = "USB_SEND_TIME_INTERVAL", Value = hostParameterValue };
                case "USBMONITORALLMODELS":
                    return new Parameter() { Name = "USB_MONITOR_ALL_MODELS", Value = hostParameterValue };
                case "USBOVERRIDEHOSTLOCALSETTINGS":
                    return new Parameter() { Name = "USB_OVERRIDE_HOST_LOCAL_SETTINGS", Value = hostParameterValue };
                case "ENABLEPINGTEST":
                    return new Parameter() { Name = "COUNTERS_AND_SUPPLIES_PING_MONITORING", Value = hostParameterValue };
            }

            throw new ParameterNotFoundException(hostParameterName + " parameter does not exist.");
        }

        /// <summary>
        /// Adds the minute count to a fixed midnight in UTC and formats only the time of day, so
        /// the date never reaches the result. Counts of 1440 or more wrap past midnight, so "1530"
        /// gives "01:30". Negative counts go back into the previous day, so "-30" gives "23:30".
        /// Convert.ToInt32 returns 0 for null, which gives "00:00", and it throws FormatException
        /// on text that is not a number. InvariantCulture keeps the colon separator fixed.
        /// </summary>
        private static string GetHoursMinutes(string interval)
        {
            DateTime minutesTimeSpan = new DateTime(2018, 2, 21, 0, 0, 0, DateTimeKind.Utc);
            minutesTimeSpan = minutesTimeSpan.AddMinutes(Convert.ToInt32(interval));
            return (minutesTimeSpan.ToString("HH:mm", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Splits "HH:mm" on the colon and returns hours times 60 plus minutes, so "02:15" gives
        /// 135. Text without a colon throws IndexOutOfRangeException, and any part after a second
        /// colon is ignored. Hours are not limited to 23, so "25:00" gives 1500.
        /// </summary>
        private static string GetMinutes(string interval)
        {
            string[] IntervalParts = interval.Split(':');
            return ((int.Parse(IntervalParts[0]) * 60) + int.Parse(IntervalParts[1])).ToString();
        }
    }
}
