/*
 * Turns computer and printer metadata objects into XML text by joining strings. The two internal
 * methods each return a fragment wrapped in one outer element. The printer method goes through
 * each device and calls private helpers for counters, other counters and supply readings. The
 * readings helper calls the supplies helper, and several helpers call the DataEx helper, so the
 * XML nesting follows the object graph. Every leaf value goes through BuilElement. No state is
 * shared: each method fills its own StringBuilder and returns the string, so the calls can be made
 * in any order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security;
using System.Runtime.Remoting;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    class XMLManager
    {
        /// <summary>
        /// Builds one leaf element. SecurityElement.Escape turns the special characters in the
        /// value (&lt;, &gt;, &amp;, quotes) into entities, but the name is inserted unchanged, so
        /// callers must pass a valid XML name. The value must not be null, because its Length is
        /// read first. Example: name "Tag" with value "A&amp;B" gives
        /// &lt;Tag&gt;A&amp;amp;B&lt;/Tag&gt;, and an empty value gives the self-closing &lt;Tag
        /// /&gt;.
        /// </summary>
        internal static string BuilElement(string name, string value, bool indent)
        {
            StringBuilder sbValue = new StringBuilder();
            if (value.Length > 0)
            {
                sbValue.Append("<" + name + ">" + SecurityElement.Escape(value) + "</" + name + ">");
            }
            else
            {
                sbValue.Append("<" + name + " />");
            }
            // Every call in this file passes false, so nothing is appended here and each fragment
            // comes out as one unbroken line.
            if (indent)
            {
                sbValue.Append('\n');
                sbValue.Append('\r');
            }

            return sbValue.ToString();
        }
        /// <summary>
        /// Writes the three scalar computer fields, then one NetworkAddress element per entry
        /// inside a NetworkAddresses wrapper. With no addresses the wrapper is still written, as
        /// &lt;NetworkAddresses&gt;&lt;/NetworkAddresses&gt;.
        /// </summary>
        internal static string BuildXMLComputer(ComputerMetadata computer)
        {
            StringBuilder sbValue = new StringBuilder();
            sbValue.Append("<ComputerMetadata>");
            sbValue.Append(BuilElement("OperationalSystem", computer.OperationalSystem, false));
            sbValue.Append(BuilElement("StrongName", computer.StrongName, false));
            sbValue.Append(BuilElement("ComputerName", computer.ComputerName, false));
            sbValue.Append("<NetworkAddresses>");
            foreach (NetworkAddress na in computer.NetworksAddresses)
            {
                sbValue.Append("<NetworkAddress>");
                sbValue.Append(BuilElement("IP", na.IP, false));
                sbValue.Append(BuilElement("Mask", na.Mask, false));
                sbValue.Append(BuilElement("MacAddress", na.MacAddress, false));
                sbValue.Append("</NetworkAddress>");
            }
            sbValue.Append("</NetworkAddresses>");

            sbValue.Append("</ComputerMetadata>");

            return sbValue.ToString();
        }
        /// <summary>
        /// Writes one PrinterDevice element per device, in list order. The flat fields come first,
        /// then three sub-lists. This method writes each sub-list's wrapper tags, while the helpers
        /// return only the inner items.
        /// </summary>
        internal static string BuildXMLPrintersDevices(List<PrinterDevice> printersDevices)
        {
            StringBuilder sbValue = new StringBuilder();
            sbValue.Append("<PrintersDevices>");
            foreach (PrinterDevice pd in printersDevices)
            {
                sbValue.Append("<PrinterDevice>");

                sbValue.Append(BuilElement("PrinterDeviceID", pd.ID.ToString(), false));
                // Date text comes from LogsManager.GetStringDate, which supply readings also use,
                // so both dates are written in the same form.
                sbValue.Append(BuilElement("DateTimeRead", LogsManager.GetStringDate(pd.LastRead), false));
                sbValue.Append(BuilElement("PrinterType", pd.PrinterType.ToString(), false));
                sbValue.Append(BuilElement("PrinterName", pd.PrinterName, false));
                sbValue.Append(BuilElement("ModelName", pd.ModelName, false));
                sbValue.Append(BuilElement("Manufacturer", pd.Manufacturer, false));
                sbValue.Append(BuilElement("SerialNumber", pd.SerialNumber, false));
                sbValue.Append(BuilElement("AddressName", pd.AddressName, false));
                sbValue.Append(BuilElement("AddressPort", pd.AddressPort, false));
                sbValue.Append(BuilElement("AddressMac", pd.AddressMac, false));
                // Boolean.GetHashCode gives 1 for true and 0 for false, so these six flags are
                // written as digits. For example, IsColor true becomes <IsColor>1</IsColor>.
                sbValue.Append(BuilElement("IsCopier", pd.IsCopier.GetHashCode().ToString(), false));
                sbValue.Append(BuilElement("IsFax", pd.IsFax.GetHashCode().ToString(), false));
                sbValue.Append(BuilElement("IsColor", pd.IsColor.GetHashCode().ToString(), false));
                sbValue.Append(BuilElement("IsDuplex", pd.IsDuplex.GetHashCode().ToString(), false));
                sbValue.Append(BuilElement("IsScan", pd.IsScan.GetHashCode().ToString(), false));
                sbValue.Append(BuilElement("IsLargeMedia", pd.IsLargeMedia.GetHashCode().ToString(), false));
                sbValue.Append(BuilElement("Location", pd.Location, false));
                sbValue.Append(BuilElement("Contact", pd.Contact, false));
                sbValue.Append(BuilElement("Tag", pd.Tag, false));
                sbValue.Append(BuilElement("FirmwareVersion", pd.FirmwareVersion, false));

                // The wrapper is written here rather than in the helper, so an empty list still
                // produces <Counters></Counters> rather than dropping the element.
                sbValue.Append("<Counters>");
                sbValue.Append(BuildXMLCounters(pd.CountersList));
                sbValue.Append("</Counters>");

                sbValue.Append("<OtherCounters>");
                sbValue.Append(BuildXMLOthersCounters(pd.OtherCountersList));
                sbValue.Append("</OtherCounters>");

                sbValue.Append("<SuppliesReadings>");
                sbValue.Append(BuildXMLSuppliesReadings(pd.ReadingsList));
                sbValue.Append("</SuppliesReadings>");

                sbValue.Append("</PrinterDevice>");
            }
            sbValue.Append("</PrintersDevices>");

            return sbValue.ToString();
        }
        /// <summary>
        /// Returns only the Reading elements, without a wrapper. Each reading holds its timestamp,
        /// total and colour counters, and its own Supplies list built by BuildXMLSupplies, so the
        /// supplies nest one level below each reading.
        /// </summary>
        private static string BuildXMLSuppliesReadings(List<SupplyReading> list)
        {
            StringBuilder sbValue = new StringBuilder();
            foreach (SupplyReading sr in list)
            {
                sbValue.Append("<Reading>");
                sbValue.Append(BuilElement("DateTimeRead", LogsManager.GetStringDate(sr.DateTimeRead), false));
                sbValue.Append(BuilElement("CounterTotal", sr.CounterTotal.ToString(), false));
                sbValue.Append(BuilElement("CounterColor", sr.CounterColor.ToString(), false));
                sbValue.Append("<Supplies>");
                sbValue.Append(BuildXMLSupplies(sr.SuppliesHistorics));
                sbValue.Append("</Supplies>");

                sbValue.Append("</Reading>");
            }
            return sbValue.ToString();
        }
        /// <summary>
        /// Writes the type and three numbers for each counter. DataEx goes last inside each Counter
        /// and is left out entirely when the counter has none.
        /// </summary>
        private static string BuildXMLCounters(List<Counter> counters)
        {
            StringBuilder sbValue = new StringBuilder();
            foreach (Counter counter in counters)
            {
                sbValue.Append("<Counter>");
                sbValue.Append(BuilElement("CounterType", counter.CounterType.ToString(), false));
                sbValue.Append(BuilElement("CounterNumber", counter.CounterNumber.ToString(), false));
                sbValue.Append(BuilElement("CounterNumberColor", counter.CounterNumberColor.ToString(), false));
                sbValue.Append(BuilElement("CounterNumberBlack", counter.CounterNumberBlack.ToString(), false));
                sbValue.Append(BuildXMLDataEx(counter.DataEx));
                sbValue.Append("</Counter>");
            }

            return sbValue.ToString();
        }
        /// <summary>
        /// Same shape as BuildXMLCounters, with a unit field in place of the colour/black split.
        /// Tag names here do not always match property names (the CounterUnitType property is
        /// written as CounterUnit), so the output is read by its literal tags.
        /// </summary>
        private static string BuildXMLOthersCounters(List<OtherCounter> othersCounters)
        {
            StringBuilder sbValue = new StringBuilder();
            foreach (OtherCounter counter in othersCounters)
            {
                sbValue.Append("<OtherCounter>");
                sbValue.Append(BuilElement("CounterType", counter.CounterType.ToString(), false));
                sbValue.Append(BuilElement("CounterUnit", counter.CounterUnitType.ToString(), false));
                sbValue.Append(BuilElement("CounterNumber", counter.CounterNumber.ToString(), false));
                sbValue.Append(BuildXMLDataEx(counter.DataEx));
                sbValue.Append("</OtherCounter>");
            }

            return sbValue.ToString();
        }
        /// <summary>
        /// Writes nine fields per supply, plus any DataEx. The SupplyColor and SupplyUnit tags come
        /// from properties ending in Type. SerialNumber, ModelName and PartNumber go straight into
        /// BuilElement, whose Length check requires them to be non-null.
        /// </summary>
        private static string BuildXMLSupplies(List<SupplyHistoric> supplies)
        {
            StringBuilder sbValue = new StringBuilder();
            foreach (SupplyHistoric supply in supplies)
            {
                sbValue.Append("<Supply>");
                sbValue.Append(BuilElement("SupplyType", supply.SupplyType.ToString(), false));
                sbValue.Append(BuilElement("SupplyColor", supply.SupplyColorType.ToString(), false));
                sbValue.Append(BuilElement("SerialNumber", supply.SerialNumber, false));
                sbValue.Append(BuilElement("StatusPercent", supply.StatusPercent.ToString(), false));
                sbValue.Append(BuilElement("ModelName", supply.ModelName, false));
                sbValue.Append(BuilElement("MaxCapacity", supply.MaxCapacity.ToString(), false));
                sbValue.Append(BuilElement("PartNumber", supply.PartNumber, false));
                sbValue.Append(BuilElement("ClientControlID", supply.ClientControlID.ToString(), false));
                sbValue.Append(BuilElement("SupplyUnit", supply.SupplyUnitType.ToString(), false));
                sbValue.Append(BuildXMLDataEx(supply.DataEx));
                sbValue.Append("</Supply>");
            }
            return sbValue.ToString();
        }
        /// <summary>
        /// The only helper that checks its list for null. A null list and an empty list both return
        /// an empty string, so no DataEx element appears at all, unlike the wrapped lists above. A
        /// list with two fields gives &lt;DataEx&gt; containing two DataExField elements, each
        /// holding a Name and a Value.
        /// </summary>
        private static string BuildXMLDataEx(List<DataExField> dataEx)
        {
            if (dataEx == null) return string.Empty;
            StringBuilder sbValue = new StringBuilder();
            if (dataEx.Count > 0)
            {
                sbValue.Append("<DataEx>");
                foreach (DataExField field in dataEx)
                {
                    sbValue.Append("<DataExField>");
                    sbValue.Append(BuilElement("Name", field.Name, false));
                    sbValue.Append(BuilElement("Value", field.Value, false));
                    sbValue.Append("</DataExField>");
                }
                sbValue.Append("</DataEx>");
            }
            return sbValue.ToString();
        }
    }
}
