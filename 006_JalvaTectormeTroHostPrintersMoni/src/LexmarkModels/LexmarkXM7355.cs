/*
 * Handles a model whose supply descriptions may be in several languages. The firmware is one
 * string of ten major/minor pairs. Supplies come from the inherited loader and are retyped by
 * localized phrases. Counters come from LexmarkDefaultModel followed by a LexmarkScan pass.
 * LoadSerialsbySNMP is a separate public step, not called in this class, that sets serial numbers
 * for imaging units, black cartridges and maintenance kits. It only walks SuppliesList, so it has
 * an effect only after that list has been filled.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    internal class LexmarkXM7355 : LexmarkStatistics
    {
        public LexmarkXM7355(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            // Reads indexes 1 to 10 one by one. Each pair is joined by a space, and pairs are
            // separated by ¬ with none after the last. Any failed read discards the whole string
            // and an empty one is returned.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.1", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.1", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.2", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.2", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.3", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.3", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.4", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.4", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.5", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.5", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.6", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.6", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.7", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.7", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.8", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.8", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.9", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.9", _printerDevice).ToString() + "¬" +
                        SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.10", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.10", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Each lowercased description is tested against the maintenance-kit phrase in
                // English, Spanish, Portuguese, Catalan, French, Polish, Norwegian, Danish and
                // Italian. LoadSerialsbySNMP repeats this same list, so a new phrase has to be
                // added in both places.
                if (s.Description.ToLower().Contains("maintenance kit") || s.Description.ToLower().Contains("kit de mantenimiento")
                   || s.Description.ToLower().Contains("kit de manutenção") || s.Description.ToLower().Contains("kit de manteniment")
                   || s.Description.ToLower().Contains("kit de maintenance") || s.Description.ToLower().Contains("zestaw konserwacyjny")
                   || s.Description.ToLower().Contains("vedlikeholdssett") || s.Description.ToLower().Contains("vedligeholdelsessæt")
                   || s.Description.ToLower().Contains("kit di manutenzione"))
                {
                    s.Type = SupplyType.MaintanceKit;
                }

                // The ADF check runs after the maintenance check, so a description matching both
                // ends as AdfKit.
                if (s.Description.ToLower().Contains("adf kit") || s.Description.ToLower().Contains("kit adf"))
                {
                    s.Type = SupplyType.AdfKit;
                }
            }
        }

        /// <summary>
        /// Each supply's description selects one fixed index: imaging unit reads index 2, black
        /// cartridge index 3 and maintenance kit index 4. Every matching supply gets that same
        /// serial, so two supplies of one kind share a value. A supply matching no phrase keeps its
        /// existing serial. Matching is a plain substring test after lowercasing, so phrases must
        /// match character for character, including the curly apostrophe in the Catalan
        /// imaging-unit phrase.
        /// </summary>
        public void LoadSerialsbySNMP()
        {
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("imaging unit") || s.Description.ToLower().Contains("unidad de imagen")
                   || s.Description.ToLower().Contains("unidade de imagem") || s.Description.ToLower().Contains("unitat d’imatge")
                   || s.Description.ToLower().Contains("unité d'imagerie") || s.Description.ToLower().Contains("jednostka obrazowania")
                   || s.Description.ToLower().Contains("bildeenhet") || s.Description.ToLower().Contains("billeddannelse")
                   || s.Description.ToLower().Contains("unità di imaging"))
                {
                    try
                    {
                        s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.2", _printerDevice).ToString();
                    }
                    catch
                    {
                        // A failed read sets an empty serial instead of ending the loop, so the
                        // remaining supplies are still handled.
                        s.SerialNumber = string.Empty;
                    }
                }

                if (s.Description.ToLower().Contains("black cartridge") || s.Description.ToLower().Contains("cartucho negro")
                   || s.Description.ToLower().Contains("cartucho preto") || s.Description.ToLower().Contains("cartutx negre")
                   || s.Description.ToLower().Contains("cartouche noire") || s.Description.ToLower().Contains("czarny nabój")
                   || s.Description.ToLower().Contains("svart patron") || s.Description.ToLower().Contains("sort patron")
                   || s.Description.ToLower().Contains("cartuccia nera"))
                {
                    try
                    {
                        s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.3", _printerDevice).ToString();
                    }
                    catch
                    {
                        s.SerialNumber = string.Empty;
                    }
                }

                if (s.Description.ToLower().Contains("maintenance kit") || s.Description.ToLower().Contains("kit de mantenimiento")
                   || s.Description.ToLower().Contains("kit de manutenção") || s.Description.ToLower().Contains("kit de manteniment")
                   || s.Description.ToLower().Contains("kit de maintenance") || s.Description.ToLower().Contains("zestaw konserwacyjny")
                   || s.Description.ToLower().Contains("vedlikeholdssett") || s.Description.ToLower().Contains("vedligeholdelsessæt")
                   || s.Description.ToLower().Contains("kit di manutenzione"))
                {
                    try
                    {
                        s.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.4", _printerDevice).ToString();
                    }
                    catch
                    {
                        s.SerialNumber = string.Empty;
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            // Counters come from LexmarkDefaultModel instead of the base loader, followed by the
            // LexmarkScan pass on the same device.
            new LexmarkDefaultModel(_printerDevice).LoadCountersList();
            new LexmarkScan(_printerDevice).LoadCountersList();
        }
    }
}
