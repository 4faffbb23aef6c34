/*
 * Collects firmware, counters and supplies for a printer from the same three device XML documents,
 * cached once by the constructor, plus one SNMP read for the overall print count. LoadSuppliesList
 * relies on the base SNMP discovery to build the supply list, then attaches level, part number and
 * serial number from the consumable XML by matching each supply's colour to a one-letter label
 * code. Both Load methods replace any failure with a generic exception. The capability methods
 * mark the device as copier, fax, colour, duplex and scanner without querying it.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels;
public class HPOfficejet7612 : HPStatistics
{
    private System.Xml.XmlDocument xmlDoc;
    private System.Xml.XmlDocument xmlDocProductConfigDyn;
    private System.Xml.XmlDocument xmlDocConsumableConfigDyn;

    /// <summary>
    /// All three documents are fetched here once per instance, and the Get and Load methods read
    /// only these cached copies.
    /// </summary>
    public HPOfficejet7612(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
    {
        _printerDevice = printerDevice;
        var webParserXml = new JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser.HPXmlHelper(_printerDevice, null);
        this.xmlDoc = webParserXml.GetProductUsageDyn();
        xmlDocProductConfigDyn = webParserXml.GetProductConfigDyn();
        xmlDocConsumableConfigDyn = webParserXml.GetConsumableConfigDyn();
    }

    public override string GetFirmwareVersion()
    {
        // The lookup matches the one used for the other model, with the last Version's Revision
        // winning, but any failure, such as a missing node, returns an empty string instead of
        // throwing.
        try
        {
            string retVal = "";

            var nsmgrUsage = new System.Xml.XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgrUsage.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            nsmgrUsage.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            nsmgrUsage.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var nsmgr = new System.Xml.XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            foreach (var item in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", nsmgrUsage))
            {
                var padrao = ((System.Xml.XmlNode)item).SelectSingleNode("dd:Revision", nsmgr);
                retVal = padrao.InnerText;
            }

            return retVal;
        }
        catch
        {
            return "";
        }
    }

    public override void LoadCountersList()
    {
        try
        {
            var nsmgrUsage = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrUsage.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            var nsmgr = new System.Xml.XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // cabeçalho impressao
            var count = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.ImpressaoMono);
            // The overall page count comes from SNMP rather than XML and is registered only when
            // it is positive.
            count.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            if (count.Total > 0)
            {
                Statistic.AddCounter(_printerDevice, count);
            }

            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrUsage))
            {
                count = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Outros);
                count.Mono = System.Convert.ToInt32(item.SelectSingleNode("dd:MonochromeImpressions", nsmgr).InnerText);
                count.Color = System.Convert.ToInt32(item.SelectSingleNode("dd:ColorImpressions", nsmgr).InnerText);
                // Total is computed from its two parts, for example 300 mono and 200 colour give
                // 500, and subunits whose total is zero are skipped.
                count.Total = count.Color + count.Mono;
                if (count.Total > 0)
                {
                    Statistic.AddCounter(_printerDevice, count);
                }
            }

            // ADF and flatbed counts go into two separate counters, which are added even when
            // zero.
            foreach (System.Xml.XmlNode item in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrUsage))
            {
                count = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.DigitalizadoPorADF);
                count.Total = System.Convert.ToInt32(item.SelectSingleNode("dd:AdfImages", nsmgr).InnerText); //Digitalizado ADF
                Statistic.AddCounter(_printerDevice, count);

                count = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.DigitalizadoPorManual);
                count.Total = System.Convert.ToInt32(item.SelectSingleNode("dd:FlatbedImages", nsmgr).InnerText); //Digitalizado PE
                Statistic.AddCounter(_printerDevice, count);
            }
        }
        catch (System.Exception)
        {
            // The original exception is discarded, so callers see only this message, and counters
            // added before the failure stay registered.
            throw new System.Exception("Error: load counters");
        }
    }

    public override void LoadSuppliesList()
    {
        try
        {
            var nsmgrUsage = new System.Xml.XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgrUsage.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
            var nsmgr = new System.Xml.XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgr.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");


            //primeiro faz o padrao de snmp para indicar se é desconhecido
            base.LoadSuppliesList();

            string documentDesconto = "";
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Every supply from the base discovery gets MaxCapacity -2 before its XML entry is
                // looked for.
                supply.MaxCapacity = -2;
                // Each colour is reduced to a one-letter label: black k, cyan c, magenta m, yellow
                // y; when a colour contains several of these names, the last matching check wins.
                if (supply.ColorantValue.ToLower().Contains("black"))
                {
                    documentDesconto = "k";
                }
                if (supply.ColorantValue.ToLower().Contains("cyan"))
                {
                    documentDesconto = "c";
                }
                if (supply.ColorantValue.ToLower().Contains("magenta"))
                {
                    documentDesconto = "m";
                }
                if (supply.ColorantValue.ToLower().Contains("yellow"))
                {
                    documentDesconto = "y";
                }

                // All consumable entries are scanned for each supply, and one whose
                // ConsumableLabelCode equals the letter, ignoring case, supplies level, status,
                // product number and serial number.
                foreach (System.Xml.XmlNode item in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgrUsage))
                {
                    try
                    {
                        if (item.SelectSingleNode("dd:ConsumableLabelCode", nsmgr).InnerText.ToLower().Equals(documentDesconto))
                        {
                            supply.Level = System.Convert.ToInt32(item.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgr).InnerText);
                            supply.StatusRemain = supply.Level;
                            supply.PartNumber = System.Convert.ToString(item.SelectSingleNode("dd:ProductNumber", nsmgr).InnerText);
                            supply.SerialNumber = System.Convert.ToString(item.SelectSingleNode("dd:SerialNumber", nsmgr).InnerText);
                        }
                    }
                    catch
                    {
                        // Any exception while reading an entry sets this supply's Level and
                        // StatusRemain to -3, and the scan moves on to the next entry.
                        supply.Level = -3;
                        supply.StatusRemain = -3;
                    }
                }
            }
        }
        catch (System.Exception)
        {
            // As in LoadCountersList, the original exception is replaced by a generic one.
            throw new System.Exception("Error: load supplies");
        }
    }

    /// <summary>
    /// Each capability method sets its flag to true unconditionally, with no device query.
    /// </summary>
    public override void GetIsCopier()
    {
        _printerDevice.IsCopier = true;
    }

    public override void GetIsFax()
    {
        _printerDevice.IsFax = true;
    }

    public override void GetIsColor()
    {
        _printerDevice.IsColor = true;
    }

    public override void GetIsDuplex()
    {
        _printerDevice.IsDuplex = true;
    }

    public override void GetIsScan()
    {
        _printerDevice.IsScan = true;
    }
}
