/*
 * Builds XML as plain strings describing a computer, one product, its network addresses, and
 * printers with their event logs. Each static method fills its own StringBuilder and returns a
 * fragment, and the caller appends that fragment inside its own tags, so the nesting of calls
 * gives the nesting of elements. Leaf values all pass through BuilElement, which escapes them.
 * BuildXmlComputerMetada covers the computer, product and network addresses, while
 * BuildXMLPrinters is a separate entry that nests events and then DataEx fields. No state is
 * shared between calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    /// <summary>
    /// BuildXMLEvents writes these numeric values into the event XML and uses them to choose which
    /// timestamps an event carries.
    /// </summary>
    public enum EventsStatus
    {
        [System.ComponentModel.Description("Fechado")]
        Closed = 0,
        [System.ComponentModel.Description("Aberto")]
        Open = 1,
        [System.ComponentModel.Description("Histórico")]
        Historic = 2
    }

    class XMLManager
    {
        /// <summary>
        /// The value must not be null, because its Length is read. An empty value gives a
        /// self-closing tag, for example name "Mask" with "" yields "&lt;Mask /&gt;". Otherwise,
        /// "a&lt;b" yields "&lt;Mask&gt;a&amp;lt;b&lt;/Mask&gt;".
        /// </summary>
        internal static string BuilElement(string name, string value)
        {
            StringBuilder xml = new StringBuilder();

            if (value.Length > 0)
            {
                // Value is escaped for XML text; name is used as given and must already be
                // a valid element name.
                xml.Append("<" + name + ">" + System.Security.SecurityElement.Escape(value) + "</" + name + ">");                
            }
            else
            {
                xml.Append("<" + name + " />");
            }
            return xml.ToString();
        }

        internal static string BuildXmlComputerMetada(ComputerMetadata computer, string productName, string productVersion)
        {
            StringBuilder xml = new StringBuilder();
            xml.Append("<ComputerMetadata>");
            xml.Append(BuilElement("OperationalSystem", computer.OperationalSystem));
            xml.Append(BuilElement("StrongName", computer.StrongName));
            xml.Append(BuilElement("ComputerName", computer.ComputerName));
            
            // The Products block always holds exactly one Product, built from the two parameters
            // rather than from the computer object.
            xml.Append(BuildXMLProducts(productName, productVersion));
            // The address list must not be null, because it is enumerated directly. An empty list
            // yields "<NetworkAddresses></NetworkAddresses>".
            xml.Append(BuildXMLNetworkAddresses(computer.NetworksAddresses));

            xml.Append("</ComputerMetadata>");
            
            return xml.ToString();
        }

        internal static string BuildXMLProducts(string productName, string productVersion)
        {
            StringBuilder xml = new StringBuilder();

            xml.Append("<Products>");

            xml.Append("<Product>");

            xml.Append(BuilElement("ProductName", productName));
            xml.Append(BuilElement("ProductVersion", productVersion));

            xml.Append("</Product>");

            xml.Append("</Products>");

            return xml.ToString();
        }

        internal static string BuildXMLNetworkAddresses(List<NetworkAddress> networksAddressesList)
        {
            StringBuilder xml = new StringBuilder();

            xml.Append("<NetworkAddresses>");
            foreach (NetworkAddress na in networksAddressesList)
            {
                xml.Append("<NetworkAddress>");

                xml.Append(BuilElement("IP", na.IP));
                xml.Append(BuilElement("Mask", na.Mask));
                xml.Append(BuilElement("MacAddress", na.MacAddress));

                xml.Append("</NetworkAddress>");
            }
            xml.Append("</NetworkAddresses>");

            return xml.ToString();

        }

        internal static string BuildXMLPrinters(List<Printer> printersDevices)
        {
            StringBuilder xml = new StringBuilder();

            xml.Append("<Printers>");
            foreach (Printer p in printersDevices)
            {
                xml.Append("<Printer>");

                xml.Append(BuilElement("PrinterName", p.PrinterName));
                xml.Append(BuilElement("ModelName", p.ModelName));
                xml.Append(BuilElement("Manufacturer", p.Manufacturer));
                xml.Append(BuilElement("SerialNumber", p.SerialNumber));
                xml.Append(BuilElement("AddressName", p.AddressName));
                xml.Append(BuilElement("AddressPort", p.AddressPort));                
                xml.Append(BuilElement("AddressMAC", p.AddressMac));                

                // The Events wrapper is added here because BuildXMLEvents returns only bare Event
                // elements. A printer with no events still gets "<Events></Events>".
                xml.Append("<Events>");
                xml.Append(BuildXMLEvents(p.EventsList));
                xml.Append("</Events>");

                xml.Append("</Printer>");
            }
            xml.Append("</Printers>");

            return xml.ToString();
        }

        internal static string BuildXMLEvents(List<EventItem> eventList)
        {
            StringBuilder xml = new StringBuilder();

            foreach (EventItem ev in eventList)
            {
                xml.Append("<Event>");

                xml.Append(BuilElement("RFCCode", ev.RFCCode.ToString()));

                // Status decides which dates are written. Closed writes only ResolvedDateTime,
                // Open writes only StartedDateTime, and Historic writes both. A value outside
                // these three writes no date element at all.
                switch (ev.EventStatus)
                { 
                    case EventsStatus.Closed:
                    {
                        xml.Append(BuilElement("ResolvedDateTime", LogsManager.GetStringDateOffset(ev.ResolvedDateTime)));
                        break;
                    }
                    case EventsStatus.Open:
                    {
                        xml.Append(BuilElement("StartedDateTime", LogsManager.GetStringDateOffset(ev.StartedDateTime)));
                        break;
                    }
                    case EventsStatus.Historic:
                    {
                        xml.Append(BuilElement("StartedDateTime", LogsManager.GetStringDateOffset(ev.StartedDateTime)));
                        xml.Append(BuilElement("ResolvedDateTime", LogsManager.GetStringDateOffset(ev.ResolvedDateTime)));
                        break;
                    }
                }
                
                // For an int-based enum, GetHashCode returns the underlying value, so Historic is
                // written as "<EventStatus>2</EventStatus>" rather than its name.
                xml.Append(BuilElement("EventStatus", ev.EventStatus.GetHashCode().ToString()));
                xml.Append(BuilElement("TrainingLevel", ev.TrainingLevel.ToString()));
                xml.Append(BuilElement("SeverityLevel", ev.SeverityLevel.ToString()));
                xml.Append(BuilElement("Unit", ev.Unit.ToString()));
                // An empty AdditionalInfo still produces a self-closing element, unlike
                // ErrorResourceString below.
                xml.Append(BuilElement("AdditionalInfo", ev.AdditionalInfo));
                
                // ErrorResourceString is left out entirely when it is null or empty, so readers of
                // the XML must treat that element as optional.
                if (!string.IsNullOrEmpty(ev.ErrorResourceString))
                {
                    xml.Append(BuilElement("ErrorResourceString", ev.ErrorResourceString));
                }
               
                // DataEx comes last inside each Event and may add nothing, depending on the list.
                xml.Append(BuildXMLDataEx(ev.DataEx));

                xml.Append("</Event>");

            }
            return xml.ToString();
        }

        internal static string BuildXMLDataEx(List<DataExField> dataEx)
        {
            // A null list and an empty list both return an empty string, so no DataEx element
            // appears. Otherwise there is one DataEx holding a DataExField per entry, in list
            // order.
            if (dataEx == null)
            {
                return string.Empty;
            }

            StringBuilder dataExXml = new StringBuilder();

            if (dataEx.Count > 0)
            {
               
                dataExXml.Append("<DataEx>");

                foreach (DataExField f in dataEx)
                {
                    dataExXml.Append("<DataExField>");
                    dataExXml.Append(BuilElement("Name", f.Name));
                    dataExXml.Append(BuilElement("Value", f.Value));
                    dataExXml.Append("</DataExField>");
                }

                dataExXml.Append("</DataEx>");
            }

            return dataExXml.ToString();
        }
    }
}
