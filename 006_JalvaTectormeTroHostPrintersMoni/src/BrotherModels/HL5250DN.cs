/*
 * Builds the supply list in three steps: take HL5340D's decode, swap every drum entry for one
 * computed from a second vendor reply, then replace a StatusRemain of 100 with -3 across the list.
 * GetDrum turns that reply into bytes the same way HL5340D does. LoadInfoMaintenancesList splits
 * the bytes into records of ID, tag, length and content. GetPercentStatus turns the content of
 * record 0x41 into a percentage.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class HL5250DN : BrotherStatistics
    {
        public HL5250DN(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            new HL5340D(_printerDevice).LoadSuppliesList();

            // Every drum entry from the shared decode is dropped before the computed one is added,
            // so this method leaves at most one drum. If GetDrum returns null, the list has no
            // drum at all.
            _printerDevice.SuppliesList.RemoveAll(supply => supply.Description.ToLower().Contains("drum"));
            Supply drum = GetDrum();
            if (drum != null)
                _printerDevice.SuppliesList.Add(drum);

            // This pass runs after the drum is added, so a computed drum at 100 is stored as -3 as
            // well.
            foreach (Supply supplie in _printerDevice.SuppliesList)
            {
                if (supplie.StatusRemain == 100)
                {
                    supplie.StatusRemain = -3;
                }
            }
        }

        private Supply GetDrum()
        {
            // An empty reply, or any failure while decoding, yields no drum.
            var flag = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.11.0", _printerDevice).ToString();
            if (flag.Trim() == "")
            {
                return null;
            }

            try
            {
                string[] brInfoMaintenanceArr = null;

                // The reply is normalised as in HL5340D. Raw octets become dashed hex, and 0x20
                // bytes after 01-04, 01-03 or 01-02 become 00, longest pattern first. A reply
                // already holding " ff" or "-ff" is split as it stands.
                if (!flag.ToLower().Contains(" ff") && !flag.ToLower().Contains("-ff"))
                {
                    flag = BitConverter.ToString(Encoding.GetEncoding("iso-8859-1").GetBytes(flag.Trim()));

                    flag = flag.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    flag = flag.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    flag = flag.Replace("01-02-20", "01-02-00");
                }

                brInfoMaintenanceArr = flag.Trim().Split('-');

                if (brInfoMaintenanceArr.Length == 1)
                {
                    brInfoMaintenanceArr = flag.Trim().Split(' ');
                }

                List<byte> brInfoMaintenanceByteList = new List<byte>();
                foreach (var item in brInfoMaintenanceArr)
                {
                    brInfoMaintenanceByteList.Add(byte.Parse(item, System.Globalization.NumberStyles.HexNumber));
                }

                var infoMaintenanceList = LoadInfoMaintenancesList(brInfoMaintenanceByteList);

                foreach (var item in infoMaintenanceList)
                {
                    // Only the first record with ID 0x41 is used. Its Level and MaxCapacity are
                    // fixed values, not read from the device.
                    if(item.ID == 0x41)
                    {
                        return new Supply() { ColorantValue = "NoApply", Description = "Drum", Type = SupplyType.LF_Cartridge, Level = -2, StatusRemain = GetPercentStatus(item.Content), MaxCapacity = 25000 };
                    }                    
                }
            }
            catch { return null; }

            return null;
        }

        /// <summary>
        /// Reads the content as a big-endian unsigned number of one to four bytes and divides it by
        /// 100: 00 00 1D 4C is 7500, giving 75. Empty content, or content longer than four bytes,
        /// counts as 0. Convert.ToInt32 rounds to nearest with halves to even, so 250 gives 2. Any
        /// result outside 0 to 100 returns -2.
        /// </summary>
        private int GetPercentStatus(byte[] content)
        {
            var totalCountConsume = 0D;

            if (content.Length == 4)
            {
                totalCountConsume = Convert.ToDouble(content[0]) * Math.Pow(256, 3);
                totalCountConsume += Convert.ToDouble(content[1]) * Math.Pow(256, 2);
                totalCountConsume += Convert.ToDouble(content[2]) * Math.Pow(256, 1);
                totalCountConsume += Convert.ToDouble(content[3]) * Math.Pow(256, 0);
            }
            else if (content.Length == 3)
            {
                totalCountConsume = Convert.ToDouble(content[0]) * Math.Pow(256, 2);
                totalCountConsume += Convert.ToDouble(content[1]) * Math.Pow(256, 1);
                totalCountConsume += Convert.ToDouble(content[2]) * Math.Pow(256, 0);
            }
            else if (content.Length == 2)
            {
                totalCountConsume = Convert.ToDouble(content[0]) * Math.Pow(256, 1);
                totalCountConsume += Convert.ToDouble(content[1]) * Math.Pow(256, 0);
            }
            else if (content.Length == 1)
            {
                totalCountConsume = Convert.ToDouble(content[0]) * Math.Pow(256, 0);
            }

            totalCountConsume = Convert.ToInt32(totalCountConsume / 100);

            if (totalCountConsume > -1 && totalCountConsume < 101)
                return Convert.ToInt32(totalCountConsume);

            return -2;
        }

        /// <summary>
        /// Each record is an ID byte, a tag byte, a length byte and that many content bytes. The
        /// next ID sits Length + 3 bytes on, since i gains Length + 2 here and 1 from the loop.
        /// Example: 41 01 04 00 00 27 10 FF gives one record with content 00 00 27 10 (10000, so
        /// 100 percent) and stops at FF. Parsing ends at an 0xFF in an ID position or at the end of
        /// the list. A record cut short throws, and GetDrum turns that into null.
        /// </summary>
        private List<InfoMaintenanceItem> LoadInfoMaintenancesList(List<byte> infoMaintenanceByteList)
        {
            List<InfoMaintenanceItem> infoMaintanceItemList = new List<InfoMaintenanceItem>();

            for (int i = 0; i < infoMaintenanceByteList.Count; i++)
            {
                if (infoMaintenanceByteList[i] != 0xFF)
                {
                    InfoMaintenanceItem infoMaintenanceItem = new InfoMaintenanceItem();
                    infoMaintenanceItem.ID = infoMaintenanceByteList[i];
                    infoMaintenanceItem.Tag = infoMaintenanceByteList[i + 1];
                    infoMaintenanceItem.Length = infoMaintenanceByteList[i + 2];
                    infoMaintenanceItem.Content = infoMaintenanceByteList.GetRange(i + 3, (int)infoMaintenanceItem.Length).ToArray();

                    infoMaintanceItemList.Add(infoMaintenanceItem);
                    i = i + infoMaintenanceItem.Length + 2;
                }
                else
                    break;
            }
            return infoMaintanceItemList;
        }
    }
}
