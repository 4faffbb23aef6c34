/*
 * Builds XML fragments as plain strings for computer metadata, printers, users, print jobs,
 * plotter print jobs and their extra name/value fields. Each builder opens a wrapper tag and loops
 * over its list. For each item it writes scalar values through BuilElement, then appends
 * BuildXMLDataEx for the item's extra fields, and finally closes the tags. Text values are
 * escaped, but tag names are written as given. The methods share no state: each returns a new
 * string that the caller concatenates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Text;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    internal class XMLManager
    {
        /// <summary>
        /// Writes one element. A non-empty value is escaped with SecurityElement.Escape, so
        /// characters such as &lt; or &amp; become entities. An empty value yields a self-closing
        /// tag: name "IP" with value "" gives "&lt;IP /&gt;". A null value throws at value.Length,
        /// so callers must pass strings. When indent is true a '\n' then a '\r' are appended; every
        /// call in this class passes false.
        /// </summary>
        internal static String BuilElement(String name, String value, Boolean indent)
        {
            StringBuilder sb = new StringBuilder();
            if (value.Length > 0)
                sb.Append("<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">");
            else
                sb.Append("<" + name + " />");
            if (indent)
            {
                sb.Append('\n');
                sb.Append('\r');
            }

            return sb.ToString();
        }
        /// <summary>
        /// Writes the computer's fields and then a NetworkAddresses wrapper. The wrapper is written
        /// even when the address list is empty, giving
        /// "&lt;NetworkAddresses&gt;&lt;/NetworkAddresses&gt;". Every string field goes through
        /// BuilElement, so none of them may be null.
        /// </summary>
        internal static String BuildXMLComputer(ComputerMetadata computer)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<ComputerMetadata>");
            sb.Append(BuilElement("OperationalSystem", computer.OperationalSystem, false));
            sb.Append(BuilElement("StrongName", computer.StrongName, false));
            sb.Append(BuilElement("ComputerName", computer.ComputerName, false));
            sb.Append("<NetworkAddresses>");
            // Each address becomes one NetworkAddress element with IP, Mask and MacAddress
            // children, in that order.
            foreach (var na in computer.NetworksAddresses)
            {
                sb.Append("<NetworkAddress>");
                sb.Append(BuilElement("IP", na.IP, false));
                sb.Append(BuilElement("Mask", na.Mask, false));
                sb.Append(BuilElement("MacAddress", na.MacAddress, false));
                sb.Append("</NetworkAddress>");
            }
            sb.Append("</NetworkAddresses>");
            sb.Append("</ComputerMetadata>");

            return sb.ToString();
        }
        /// <summary>
        /// The Printers wrapper is written even for an empty list. The ID goes into an attribute
        /// rather than a child element. Because it bypasses BuilElement, it is converted with
        /// Convert.ToString and escaped here directly.
        /// </summary>
        internal static String BuildXMLPrinters(List<Printer> printers)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Printers>");
            foreach (var printer in printers)
            {
                sb.Append("<Printer ID=\"" + SecurityElement.Escape(Convert.ToString(printer.ID)) + "\">");
                // If PrinterType is the PrinterTypes enum, GetHashCode yields its underlying
                // integer, so Shared is written as "2" and Network as "4" rather than as names.
                sb.Append(BuilElement("PrinterType", printer.PrinterType.GetHashCode().ToString(), false));
                sb.Append(BuilElement("QueueName", printer.QueueName, false));
                sb.Append(BuilElement("QueueDriverName", printer.QueueDriverName, false));
                sb.Append(BuilElement("QueueShareName", printer.QueueShareName, false));
                sb.Append(BuilElement("QueuePort", printer.QueuePort, false));
                sb.Append(BuilElement("DeviceModelName", printer.DeviceModelName, false));
                sb.Append(BuilElement("DeviceManufacturer", printer.DeviceManufacturer, false));
                sb.Append(BuilElement("DeviceSerialNumber", printer.DeviceSerialNumber, false));
                sb.Append(BuilElement("AddressName", printer.AddressName, false));
                sb.Append(BuilElement("AddressPort", printer.AddressPort, false));
                sb.Append(BuilElement("AddressMAC", printer.AddressMAC, false));
                // The flags use Boolean.ToString, which writes "True" or "False" with a capital
                // first letter.
                sb.Append(BuilElement("IsCopier", printer.IsCopier.ToString(), false));
                sb.Append(BuilElement("IsFax", printer.IsFax.ToString(), false));
                sb.Append(BuilElement("IsColor", printer.IsColor.ToString(), false));
                sb.Append(BuilElement("IsDuplex", printer.IsDuplex.ToString(), false));
                sb.Append(BuilElement("IsScan", printer.IsScan.ToString(), false));
                sb.Append(BuilElement("IsLargeMedia", printer.IsLargeMedia.ToString(), false));
                // Extra fields follow the fixed ones. A null or empty DataEx adds nothing.
                sb.Append(BuildXMLDataEx(printer.DataEx));
                sb.Append("</Printer>");
            }
            sb.Append("</Printers>");

            return sb.ToString();
        }
        /// <summary>
        /// Follows the same pattern as printers, with the wrapper always present. UserID is written
        /// with ToString, and DomainType goes through GetHashCode. For a DomainTypes value, Network
        /// would therefore be written as "2".
        /// </summary>
        internal static String BuildXMLUsers(List<User> users)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<Users>");
            foreach (var user in users)
            {
                sb.Append("<User>");
                sb.Append(BuilElement("UserID", user.UserID.ToString(), false));
                sb.Append(BuilElement("LogonName", user.LogonName, false));
                sb.Append(BuilElement("FullName", user.FullName, false));
                sb.Append(BuilElement("Email", user.Email, false));
                sb.Append(BuilElement("DomainName", user.DomainName, false));
                sb.Append(BuilElement("DomainType", user.DomainType.GetHashCode().ToString(), false));
                sb.Append(BuildXMLDataEx(user.DataEx));
                sb.Append("</User>");
            }
            sb.Append("</Users>");

            return sb.ToString();
        }
        /// <summary>
        /// Unlike printers and users, an empty job list returns an empty string with no PrintJobs
        /// wrapper at all.
        /// </summary>
        internal static String BuildXMLPrintJobs(List<PrintJob> printJobs)
        {
            StringBuilder sb = new StringBuilder();
            if (printJobs.Count > 0)
            {
                sb.Append("<PrintJobs>");
                foreach (var printJob in printJobs)
                {
                    sb.Append("<PrintJob>");
                    sb.Append(BuilElement("Data", printJob.Data.PrintJobLine, false));
                    // The error element is left out entirely when the string is null or empty,
                    // instead of being written as a self-closing tag.
                    if (!String.IsNullOrEmpty(printJob.ErrorResourceString))
                        sb.Append(BuilElement("ErrorResourceString", printJob.ErrorResourceString, false));
                    // The supplies block appears only when SuppliesUsed is non-null. With the
                    // invariant culture, a SupplyCyan of 1.5 is written as "1.5", even on a
                    // machine whose culture uses a comma as the separator.
                    if (printJob.SuppliesUsed != null)
                    {
                        sb.Append("<SuppliesUsed>");
                        sb.Append(BuilElement("SupplyUnit", printJob.SuppliesUsed.SupplyUnit, false));
                        // Supply values are written with the invariant culture, so the decimal
                        // separator is the same on every machine.
                        sb.Append(BuilElement("SupplyCyan", printJob.SuppliesUsed.SupplyCyan.ToString(CultureInfo.InvariantCulture), false));
                        sb.Append(BuilElement("SupplyMagenta", printJob.SuppliesUsed.SupplyMagenta.ToString(CultureInfo.InvariantCulture), false));
                        sb.Append(BuilElement("SupplyYellow", printJob.SuppliesUsed.SupplyYellow.ToString(CultureInfo.InvariantCulture), false));
                        sb.Append(BuilElement("SupplyBlack", printJob.SuppliesUsed.SupplyBlack.ToString(CultureInfo.InvariantCulture), false));
                        sb.Append("</SuppliesUsed>");
                    }
                    if (printJob.ColorLevels != null)
                    {
                        sb.Append("<ColorLevels>");
                        // Unlike the supply values, the colour levels use ToString without a
                        // culture argument.
                        sb.Append(BuilElement("MiddleColor", printJob.ColorLevels.MiddleColor.ToString(), false));
                        sb.Append(BuilElement("FullColor", printJob.ColorLevels.FullColor.ToString(), false));
                        sb.Append("</ColorLevels>");
                    }
                    sb.Append(BuildXMLDataEx(printJob.DataEx));
                    sb.Append("</PrintJob>");
                }
                sb.Append("</PrintJobs>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Mirrors BuildXMLPrintJobs. An empty list returns an empty string without a wrapper, and
        /// an empty error string is omitted.
        /// </summary>
        internal static String BuildXMLPrintJobsPlotter(List<PrintJobPlotter> printJobsPlotter)
        {
            StringBuilder sb = new StringBuilder();
            if (printJobsPlotter.Count > 0)
            {
                sb.Append("<PrintJobsPlotter>");
                foreach (var pjp in printJobsPlotter)
                {
                    sb.Append("<PrintJobPlotter>");
                    sb.Append(BuilElement("Data", pjp.Data.PrintJobPlotterLine, false));
                    if (!String.IsNullOrEmpty(pjp.ErrorResourceString))
                        sb.Append(BuilElement("ErrorResourceString", pjp.ErrorResourceString, false));
                    // The wrapper is written whenever the supply list is non-null. An empty list
                    // therefore gives "<PlotterSuppliesUsed></PlotterSuppliesUsed>".
                    if (pjp.PlotterSuppliesUsed != null)
                    {
                        sb.Append("<PlotterSuppliesUsed>");
                        // Each supply becomes one PlotterSupply element holding unit, name and
                        // value. The value is written with the invariant culture, like the print
                        // job supplies.
                        foreach (var psu in pjp.PlotterSuppliesUsed)
                        {
                            sb.Append("<PlotterSupply>");
                            sb.Append(BuilElement("PlotterSupplyUnit", psu.PlotterSupplyUnit, false));
                            sb.Append(BuilElement("PlotterSupplyName", psu.PlotterSupplyName, false));
                            sb.Append(BuilElement("PlotterSupplyValue", psu.PlotterSupplyValue.ToString(CultureInfo.InvariantCulture), false));
                            sb.Append("</PlotterSupply>");
                        }
                        sb.Append("</PlotterSuppliesUsed>");
                    }
                    sb.Append(BuildXMLDataEx(pjp.DataEx));
                    sb.Append("</PrintJobPlotter>");
                }
                sb.Append("</PrintJobsPlotter>");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Returns an empty string for both a null and an empty list, so the other builders can
        /// append its result without checking. Each field's Name and Value go through BuilElement,
        /// so neither may be null.
        /// </summary>
        internal static String BuildXMLDataEx(List<DataExField> dataEx)
        {
            if (dataEx == null)
                return String.Empty;
            StringBuilder sb = new StringBuilder();
            if (dataEx.Count > 0)
            {
                sb.Append("<DataEx>");
                foreach (var dxf in dataEx)
                {
                    sb.Append("<DataExField>");
                    sb.Append(BuilElement("Name", dxf.Name, false));
                    sb.Append(BuilElement("Value", dxf.Value, false));
                    sb.Append("</DataExField>");
                }
                sb.Append("</DataEx>");
            }
            return sb.ToString();
        }
    }
}
