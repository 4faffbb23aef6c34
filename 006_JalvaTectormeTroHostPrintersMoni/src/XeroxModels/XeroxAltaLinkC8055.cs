/*
 * Reports the device as a colour copier with fax, duplex and scan, and reshapes the supply list
 * loaded by the base XeroxStatistics implementation. For each supply, LoadSuppliesList first lets
 * GetPartNumber pull a part number out of a ', PN' description and shorten the description. It
 * then retypes belt, roll and filter entries, colours toners from English colour words and blanks
 * 'unknown' serial numbers. Drums marked r1 to r4 get a colour and lose their part number.
 * Counters come straight from XeroxAltaLinkEngine.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    public class XeroxAltaLinkC8055 : XeroxStatistics
    {
        public XeroxAltaLinkC8055(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each Get* override sets its flag to true without querying the device, so these
        /// capabilities are fixed for this model.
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



        public override void LoadSuppliesList()
        {
            // Fills SuppliesList before the loop, which only edits existing supplies and adds or
            // removes none.
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Runs first, so every later check sees the shortened description; for drums the
                // part number it sets is cleared again below.
                GetPartNumber(item);

                // Only Other supplies are retyped. A description with both 'belt' and 'roll'
                // becomes BeltCleaner, because it then fails the Other test of the next check.
                if (item.Type == SupplyType.Other && item.Description.ToLower().Contains("belt"))
                {
                    item.Type = SupplyType.BeltCleaner;
                }

                if (item.Type == SupplyType.Other && item.Description.ToLower().Contains("roll"))
                {
                    item.Type = SupplyType.Bias;
                }

                // Colour is set only for toners, and the last matching colour word wins; 'black'
                // together with 'cyan' gives Cyan.
                if (item.Description.ToLower().Contains("black"))
                {
                    if (item.Type.Equals(SupplyType.Toner))
                    {
                        item.ColorantValue = "Black";
                    }
                }

                if (item.Description.ToLower().Contains("cyan"))
                {
                    if (item.Type.Equals(SupplyType.Toner))
                    {
                        item.ColorantValue = "Cyan";
                    }
                }

                if (item.Description.ToLower().Contains("magenta"))
                {
                    if (item.Type.Equals(SupplyType.Toner))
                    {
                        item.ColorantValue = "Magenta";
                    }
                }

                if (item.Description.ToLower().Contains("yellow"))
                {
                    if (item.Type.Equals(SupplyType.Toner))
                    {
                        item.ColorantValue = "Yellow";
                    }
                }

                // Ignores Type, so a toner whose description contains 'filter' keeps the colour
                // set above but becomes AirFilter.
                if (item.Description.ToLower().Contains("filter"))
                {
                    item.Type = SupplyType.AirFilter;
                }

                if (item.SerialNumber.ToLower().Contains("unknown"))
                {
                    item.SerialNumber = string.Empty;
                }

                // The type test is inside, so a non-drum containing 'r1' is untouched; a matching
                // drum also loses any part number GetPartNumber set.
                if (item.Description.ToLower().Contains("r1"))
                {
                    if (item.Type.Equals(SupplyType.Drum))
                    {
                        item.ColorantValue = "Black";
                        item.PartNumber = string.Empty;
                    }
                }

                if (item.Description.ToLower().Contains("r2"))
                {
                    if (item.Type.Equals(SupplyType.Drum))
                    {
                        item.ColorantValue = "Cyan";
                        item.PartNumber = string.Empty;
                    }
                }

                if (item.Description.ToLower().Contains("r3"))
                {
                    if (item.Type.Equals(SupplyType.Drum))
                    {
                        item.ColorantValue = "Magenta";
                        item.PartNumber = string.Empty;
                    }
                }

                if (item.Description.ToLower().Contains("r4"))
                {
                    if (item.Type.Equals(SupplyType.Drum))
                    {
                        item.ColorantValue = "Yellow";
                        item.PartNumber = string.Empty;
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            var engine = new XeroxAltaLinkEngine(_printerDevice);
            engine.LoadCountersList();
        }
        /// <summary>
        /// Trims the description and acts only when it contains ', pn' in any casing; position is
        /// the last space, where the part-number token starts.
        /// </summary>
        private void GetPartNumber(Supply item)
        {
            item.Description = item.Description.Trim();
            if (item.Description.ToLower().IndexOf(", pn") > -1)
            {
                int position = item.Description.LastIndexOf(" ");
                int length = item.Description.Length;
                // With no '(' the token after the last space is the part number: 'Black Toner, PN
                // 123' has its last space at 15, giving '123' and the description 'Black Toner
                // (123)'.
                if (item.Description.IndexOf("(") == -1)
                {
                    length = item.Description.Length - position;
                    string pn = item.Description.Substring(position, length).Trim();
                    // An 'unknown' token leaves PartNumber empty, so 'Black Toner, PN Unknown'
                    // becomes 'Black Toner ()'.
                    if (pn.ToLower().Contains("unknown"))
                    {
                        item.PartNumber = string.Empty;
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        return;
                    }

                    item.PartNumber = pn;
                    item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                    return;
                }
                // With '(' and '110 v' present, the part number is the trimmed text from 14
                // characters before the last space up to the last '('.
                if (item.Description.ToLower().IndexOf("110 v") > -1)
                {
                    position = position - 14;
                    length = item.Description.LastIndexOf("(");

                    item.PartNumber = item.Description.Substring(position, length - position).Trim();
                    item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                    return;
                }
                else
                {
                    // With '(' but no '110 v', the token after the last space is used exactly as
                    // in the no-parenthesis branch.
                    length = item.Description.Length - position;
                    string pn = item.Description.Substring(position, length).Trim();
                    if (pn.ToLower().Contains("unknown"))
                    {
                        item.PartNumber = string.Empty;
                        item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                        return;
                    }

                    item.PartNumber = pn;
                    item.Description = item.Description.Substring(0, item.Description.IndexOf(",")) + " (" + item.PartNumber + ")";
                }
            }
        }
    }
}
