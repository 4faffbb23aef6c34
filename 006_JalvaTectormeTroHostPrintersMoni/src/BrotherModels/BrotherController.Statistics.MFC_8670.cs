/*
 * Parses a flat byte buffer of maintenance records into a list of Supply objects. The constructor
 * only stores the buffer, and DoParser must be called before SuppliesList is read. DoParser first
 * splits the buffer into InfoMaintenanceItem records (ID, tag, length, content). It then maps each
 * record ID through the ItemType switch to a Supply and drops IDs that map to nothing. Record
 * content is decoded either as a status code read from its last byte or as a big-endian number
 * scaled to a percentage. Finally, entries whose descriptions differ only by a " Status" or "
 * Life" suffix are merged, keeping the Life entry, and the suffixes are stripped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    /// <summary>
    /// Keeps the raw buffer, the intermediate record list and the resulting supplies as instance
    /// state, and each DoParser call rebuilds both lists from the stored buffer.
    /// </summary>
    public class PrivateMibInfoMaintenance
    {
        /// <summary>
        /// Holds the final result, and is null until DoParser runs. During the merge it still holds
        /// every unmerged supply and serves as the lookup source for
        /// GetSupplyWithSpecificDescription. It is then replaced by the merged list.
        /// </summary>
        private List<Supply> _suppliesList;
        /// <summary>
        /// The list is kept by reference, so changes the caller makes to it before DoParser are
        /// seen by the parse.
        /// </summary>
        private List<byte> _infoMaintenanceByteList;
        /// <summary>
        /// Holds the intermediate records built by LoadInfoMaintenancesList, and only
        /// LoadSuppliesList reads them.
        /// </summary>
        private List<InfoMaintenanceItem> _infoMaintenanceList;

        /// <summary>
        /// Returns null before DoParser has been called. Afterwards it returns the list instance
        /// that DoParser last built.
        /// </summary>
        public List<Supply> SuppliesList
        {
            get { return _suppliesList; }
        }

        /// <summary>
        /// Nothing is validated here, so a null buffer only fails later, when DoParser reads its
        /// Count.
        /// </summary>
        public PrivateMibInfoMaintenance(List<byte> infoMaintenanceByteList)
        {
            _infoMaintenanceByteList = infoMaintenanceByteList;
        }

        /// <summary>
        /// The order matters because LoadSuppliesList iterates _infoMaintenanceList, which
        /// LoadInfoMaintenancesList must build first. Exceptions from malformed buffers propagate
        /// to the caller.
        /// </summary>
        public void DoParser()
        {
            LoadInfoMaintenancesList();
            LoadSuppliesList();
        }

        /// <summary>
        /// Each record is three header bytes (ID, tag, length) followed by length content bytes. A
        /// 0xFF byte where an ID is expected ends the scan, and so does reaching the end of the
        /// list. Example: 31 01 01 03 FF gives one record with ID 0x31, tag 1, length 1 and content
        /// {03}. Then i moves to 3, the loop increment takes it to 4, and the FF stops the loop.
        /// </summary>
        private void LoadInfoMaintenancesList()
        {
            _infoMaintenanceList = new List<InfoMaintenanceItem>();

            for (var i = 0; i < _infoMaintenanceByteList.Count; i++)
            {
                // The terminator is checked only at record boundaries, so a 0xFF inside content
                // bytes does not stop parsing.
                if (_infoMaintenanceByteList[i] == 0xff) break;

                var info = new InfoMaintenanceItem();
                info.ID = _infoMaintenanceByteList[i];
                // If the buffer ends inside a header, indexing i + 1 or i + 2 throws
                // ArgumentOutOfRangeException. GetRange throws ArgumentException when the declared
                // length runs past the end. Neither exception is caught here.
                info.Tag = _infoMaintenanceByteList[i + 1];
                info.Length = _infoMaintenanceByteList[i + 2];
                info.Content = _infoMaintenanceByteList.GetRange(i + 3, (int)info.Length).ToArray();
                _infoMaintenanceList.Add(info);
                // Skips the tag, length and content bytes. Together with the loop's own i++, this
                // advances i by length + 3, to the next record's ID byte.
                i = i + info.Length + 2;
            }
        }

        /// <summary>
        /// Does a linear search by exact, case-sensitive description and returns the first match,
        /// or null when there is none.
        /// </summary>
        private Supply GetSupplyWithSpecificDescription(string description)
        {
            foreach (var supply in _suppliesList)
            {
                if (supply.Description == description)
                    return supply;
            }

            return null;
        }

        /// <summary>
        /// Builds the list in two passes: each record is converted, then Status/Life pairs are
        /// merged. Example: records 0x31 and 0x6F give "Toner Black Status" and "Toner Black Life".
        /// The Status entry finds its Life partner and adds that object, while the Life entry finds
        /// its Status partner and adds nothing. One supply remains, renamed "Toner Black", carrying
        /// the percentage decoded from 0x6F.
        /// </summary>
        private void LoadSuppliesList()
        {
            Supply supply = null;
            _suppliesList = new List<Supply>();

            foreach (var item in _infoMaintenanceList)
            {
                supply = GetSupplyFromInfoMaintenanceItem(item);
                // IDs without a mapping yield null and are left out, so this list can be shorter
                // than the record list.
                if (supply != null)
                    _suppliesList.Add(supply);
            }

            // Collects the survivors in the order of the entries that trigger them. A Status entry
            // that has a partner contributes the Life object at its own position.
            var aux = new List<Supply>();
            foreach (var s in _suppliesList)
            {
                // IndexOf matches the suffix anywhere in the text, not only at the end.
                if (s.Description.IndexOf(" Status") > -1)
                {
                    // Pairing needs descriptions that are identical apart from the suffix. "Belt
                    // Status" pairs with "Belt Life", but "Fuser Unit" with "Fuser Life" and "Drum
                    // Cyan Unit" with "Drum Cyan Status" do not, so those stay as separate
                    // entries.
                    var supply2 = GetSupplyWithSpecificDescription(s.Description.Replace(" Status", " Life"));
                    // If the same Status description occurs twice, its Life partner is added once
                    // per occurrence, so the same object can appear twice in the result.
                    if (supply2 == null)
                        aux.Add(s);
                    else
                        aux.Add(supply2);
                }
                else if (s.Description.IndexOf(" Life") > -1)
                {
                    // A Life entry is added here only when no Status partner exists. Otherwise the
                    // Status branch adds it, so skipping it here avoids a duplicate.
                    var supply2 = GetSupplyWithSpecificDescription(s.Description.Replace(" Life", " Status"));
                    if (supply2 == null)
                        aux.Add(s);
                }
                else
                    aux.Add(s);
            }

            // Strips both suffixes wherever they occur and renames the Supply objects in place.
            // For example, "Maintenance Kit 120K Status" becomes "Maintenance Kit 120K".
            foreach (var a in aux)
            {
                a.Description = a.Description.Replace(" Status", "");
                a.Description = a.Description.Replace(" Life", "");
            }
            // The merged list replaces the first-pass list, which is no longer referenced.
            _suppliesList = aux;
        }

        /// <summary>
        /// Starts from a new Supply whose ClientControlID is the record ID as decimal text (0x31
        /// gives "31"), then fills colorant, description, type, capacity and remaining status
        /// according to the ID. Status and unit entries decode content with
        /// GetStatusRemainFromItemContent, while Life and roller entries use GetPercentStatus. The
        /// PFkit1-3, PFkitMP, DrumCount and DrumCountCyan/Magenta/Yellow cases, ItemType members
        /// without a case, and bytes outside the enum all return null.
        /// </summary>
        private Supply GetSupplyFromInfoMaintenanceItem(InfoMaintenanceItem item)
        {
            var supply = new Supply();
            supply.ClientControlID = item.ID.ToString();
            // Every mapped supply leaves with Level -2, and only StatusRemain depends on the
            // content.
            supply.Level = -2;

            // The cast accepts any byte, and values not named in ItemType reach the default
            // branch.
            switch ((ItemType)item.ID)
            {
                case (ItemType.TonerBlack):
                    supply.ColorantValue = "Black";
                    supply.Description = "Toner Black Status";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    // These toner entries use the status-code decoder, while their 0x6F-0x72
                    // counterparts further down use the percentage decoder. When both exist, the
                    // merge keeps the percentage.
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.TonerCyan):
                    supply.ColorantValue = "Cyan";
                    supply.Description = "Toner Cyan Status";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.TonerMagenta):
                    supply.ColorantValue = "Magenta";
                    supply.Description = "Toner Magenta Status";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.TonerYellow):
                    supply.ColorantValue = "Yellow";
                    supply.Description = "Toner Yellow Status";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.PFkit1):
                    // These recognised IDs return null, which keeps them out of SuppliesList.
                    supply = null;
                    break;
                case (ItemType.PFkit2):
                    supply = null;
                    break;
                case (ItemType.PFkit3):
                    supply = null;
                    break;
                case (ItemType.DrumCount):
                    supply = null;
                    break;
                case (ItemType.OilBotlleStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Oil Botlle Status";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.FCRollerStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "FC Roller Status";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.OPCBeltStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "OPC Belt Status";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.FuserUnit):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Fuser Unit";
                    supply.Type = SupplyType.Fuser;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.WasteTonerPack):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Waste Toner Pack Status";
                    supply.Type = SupplyType.WasteToner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.Kit120KStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Maintenance Kit 120K Status";
                    supply.Type = SupplyType.Undefined;
					// Only the two maintenance kit entries carry a fixed capacity, 120000 and
					// 240000. Every other case uses Utils.Counter.Undefined.
					supply.MaxCapacity = 120000;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.Kit240KStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Maintenance Kit 240K Status";
                    supply.Type = SupplyType.Undefined;
					supply.MaxCapacity = 240000;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.TransferDrumStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Transfer Drum Status";
                    supply.Type = SupplyType.TransferKit;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.StackerFullStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Stacker Full Status";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.DrumUnit):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Drum Status";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.PFkitMP):
                    supply = null;
                    break;
                case (ItemType.BeltUnitStatus):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Belt Status";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.LaserUnit):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Laser Unit";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.BeltLife):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Belt Life";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.FuserLife):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Fuser Life";
                    supply.Type = SupplyType.Fuser;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.LaserLife):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Laser Life";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.PFMpLife):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "PF KIT MP";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.PF1Life):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "PF KIT 1";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.PF2Life):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "PF KIT 2";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.TonerLifeBlack):
                    supply.ColorantValue = "Black";
                    supply.Description = "Toner Black Life";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.TonerLifeCyan):
                    supply.ColorantValue = "Cyan";
                    supply.Description = "Toner Cyan Life";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.TonerLifeMagenta):
                    supply.ColorantValue = "Magenta";
                    supply.Description = "Toner Magenta Life";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.TonerLifeYellow):
                    supply.ColorantValue = "Yellow";
                    supply.Description = "Toner Yellow Life";
                    supply.Type = SupplyType.Toner;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.DrumCountCyan):
                    supply = null;
                    break;
                case (ItemType.DrumCountMagenta):
                    supply = null;
                    break;
                case (ItemType.DrumCountYellow):
                    supply = null;
                    break;
                case (ItemType.DrumUnitCyanStatus):
                    supply.ColorantValue = "Cyan";
                    supply.Description = "Drum Cyan Unit";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.DrumUnitMagentaStatus):
                    supply.ColorantValue = "Magenta";
                    supply.Description = "Drum Magenta Unit";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                case (ItemType.DrumUnitYellowStatus):
                    supply.ColorantValue = "Yellow";
                    supply.Description = "Drum Yellow Unit";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                // These Life IDs get "Status" descriptions. "Drum Cyan Status" looks for "Drum
                // Cyan Life", which no case produces, so it stays unmerged and becomes "Drum
                // Cyan".
                case (ItemType.CyanDrumLife):
                    supply.ColorantValue = "Cyan";
                    supply.Description = "Drum Cyan Status";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.MagentaDrumLife):
                    supply.ColorantValue = "Magenta";
                    supply.Description = "Drum Magenta Status";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.YellowDrumLife):
                    supply.ColorantValue = "Yellow";
                    supply.Description = "Drum Yellow Status";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.BlackDrumStatus):
                    supply.ColorantValue = "Black";
                    supply.Description = "Drum Black Status";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetStatusRemainFromItemContent(item.Content);
                    break;
                // "Drum Black Life" pairs with "Drum Black Status", so after the merge this
                // percentage from 0x80 replaces the status code from 0x7F.
                case (ItemType.BlackDrumLife):
                    supply.ColorantValue = "Black";
                    supply.Description = "Drum Black Life";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.DrumLife):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Drum Life";
                    supply.Type = SupplyType.Drum;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                // These descriptions contain " Life" but have no Status partner, so they survive
                // the merge as "Toner/Ink Black" and so on.
                case (ItemType.InkBlack):
                    supply.ColorantValue = "Black";
                    supply.Description = "Toner/Ink Black Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.InkCyan):
                    supply.ColorantValue = "Cyan";
                    supply.Description = "Toner/Ink Cyan Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.InkMagenta):
                    supply.ColorantValue = "Magenta";
                    supply.Description = "Toner/Ink Magenta Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.InkYellow):
                    supply.ColorantValue = "Yellow";
                    supply.Description = "Toner/Ink Yellow Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.WasteTank):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Waste Tank Life";
                    supply.Type = SupplyType.WasteReceptacle;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                // The Ink_ IDs give "Ink ... Life" descriptions, which are distinct from the
                // "Toner/Ink" ones above, so both kinds can coexist after the merge.
                case (ItemType.Ink_Black):
                    supply.ColorantValue = "Black";
                    supply.Description = "Ink Black Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.Ink_Cyan):
                    supply.ColorantValue = "Cyan";
                    supply.Description = "Ink Cyan Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.Ink_Magenta):
                    supply.ColorantValue = "Magenta";
                    supply.Description = "Ink Magenta Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.Ink_Yellow):
                    supply.ColorantValue = "Yellow";
                    supply.Description = "Ink Yellow Life";
                    supply.Type = SupplyType.Ink;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.PickUpRoller):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Pick up Roller";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.ReverseRoller):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Reverse Roller";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                case (ItemType.ScheduledMaintenance):
                    supply.ColorantValue = "NoApply";
                    supply.Description = "Scheduled Maintenance";
                    supply.Type = SupplyType.Undefined;
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.StatusRemain = GetPercentStatus(item.Content);
                    break;
                // Covers TotalPages, TotalMono, TotalColor and any ID outside the enum.
                default:
                    supply = null;
                    break;
            }

            return supply;
        }

        /// <summary>
        /// Interprets only the last content byte as a status code and ignores the earlier bytes.
        /// Example: content {00, 01} ends in 1 and yields Utils.Counter.MaxLevel. Codes 3, 5 and 6
        /// give 0, code 2 gives the literal -3, and code 4 or any byte above 6 gives Undefined.
        /// </summary>
        private int GetStatusRemainFromItemContent(byte[] content)
        {
            // Empty content has no status byte, so Undefined is returned instead of indexing
            // position -1.
            if (content.Length == 0)
                return (int)Utils.Counter.Undefined;

            switch (content[content.Length - 1])
            {
                case 0:
                    return (int)Utils.Counter.MinLevel;
                case 1:
                    return (int)Utils.Counter.MaxLevel;
                case 2:
                    return -3;
                case 3:
                    return 0;
                case 4:
                    return (int)Utils.Counter.Undefined;
                case 5:
                    return 0;
                case 6:
                    return 0;
                default:
                    return (int)Utils.Counter.Undefined;
            }
        }

        /// <summary>
        /// Reads one to four content bytes as a big-endian unsigned number, divides by 100 and
        /// rounds to the nearest integer. Example: {1F, 40} is 8000, giving 80, and {27, 10} is
        /// 10000, giving 100. Results above 100 return -999. Content of length 0 or longer than 4
        /// leaves level at 0 and returns 0.
        /// </summary>
        private int GetPercentStatus(byte[] content)
        {
            double level = 0;

            if (content.Length == 4)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 3);
                level = level + Convert.ToDouble(content[1]) * Math.Pow(256, 2);
                level = level + Convert.ToDouble(content[2]) * Math.Pow(256, 1);
                level = level + Convert.ToDouble(content[3]) * Math.Pow(256, 0);
            }
            else if (content.Length == 3)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 2);
                level = level + Convert.ToDouble(content[1]) * Math.Pow(256, 1);
                level = level + Convert.ToDouble(content[2]) * Math.Pow(256, 0);
            }
            else if (content.Length == 2)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 1);
                level = level + Convert.ToDouble(content[1]) * Math.Pow(256, 0);
            }
            else if (content.Length == 1)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 0);
            }

            // Convert.ToInt32 rounds ties to even. Example: a single byte of 255 gives 2.55, which
            // rounds to 3, while 250 gives 2.5, which rounds to 2.
            level = Convert.ToInt32(level / 100);
            // level is never negative at this point, so in practice only the upper bound filters.
            // For example, {00, 01, 00, 00} is 65536, which gives 655 and falls through to -999.
            if (level > -1 && level < 101)
            {
                var capacity = Convert.ToInt32(level);
                // A single byte is at most 255, which scales to at most 3, so every one-byte
                // content is decoded as a status code instead. Multi-byte content with a small
                // value stays a percentage; for example, {00, 64} is 100, which gives 1.
                if (capacity <= 6 && content.Length == 1)
                    return GetStatusRemainFromItemContent(content);

                return capacity;
            }

            return -999;
        }

        /// <summary>
        /// The byte base type matches the one-byte ID field that LoadInfoMaintenancesList reads.
        /// The cast in GetSupplyFromInfoMaintenanceItem relies on these values.
        /// </summary>
        private enum ItemType : byte
        {
            PFkit1 = 0x35,
            PFkit2 = 0x36,
            PFkit3 = 0x37,
            OilBotlleStatus = 0x51,
            FCRollerStatus = 0x52,
            OPCBeltStatus = 0x53,
            FuserUnit = 0x54,
            WasteTonerPack = 0x55,
            Kit120KStatus = 0x56,
            Kit240KStatus = 0x57,
            TransferDrumStatus = 0x58,
            StackerFullStatus = 0x59,
            DrumUnit = 0x63,
            PFkitMP = 0x66,
            BeltUnitStatus = 0x68,

            TonerBlack = 0x31,
            TonerCyan = 0x32,
            TonerMagenta = 0x33,
            TonerYellow = 0x34,
            
            DrumUnitCyanStatus = 0x76,
            DrumUnitMagentaStatus = 0x77,
            DrumUnitYellowStatus = 0x78,
            
            /// <summary>
            /// These counter IDs have no case in the switch, so they never become supplies.
            /// </summary>
            TotalPages = 0x00,
            TotalMono = 0x01,
            TotalColor = 0x02,
            
            DrumCount = 0x11,
            DrumCountCyan = 0x73,
            DrumCountMagenta = 0x74,
            DrumCountYellow = 0x75,
            
            LaserUnit = 0x67,
            FuserLife = 0x6A,
            LaserLife = 0x6B,
            PFMpLife = 0x6C,
            PF1Life = 0x6D,
            PF2Life = 0x6E,
            TonerLifeBlack = 0x6F,
            TonerLifeCyan = 0x70,
            TonerLifeMagenta = 0x71,
            TonerLifeYellow = 0x72,
            DrumLife = 0x41,
            BeltLife = 0x69,
            CyanDrumLife = 0x79,
            MagentaDrumLife = 0x7A,
            YellowDrumLife = 0x7B,
            /// <summary>
            /// BlackDrumStatus content is decoded as a status code, while BlackDrumLife content is
            /// decoded as a percentage.
            /// </summary>
            BlackDrumStatus = 0x7F,
            BlackDrumLife = 0x80,
            
            InkBlack = 0x81,
            InkCyan = 0x82,
            InkMagenta = 0x83,
            InkYellow = 0x84,
            WasteTank = 0x85,
            
            PickUpRoller = 0xC5,
            ScheduledMaintenance = 0xCC,
            
            ReverseRoller = 0xC9,

            Ink_Black = 0xA1,
            Ink_Cyan = 0xA2,
            Ink_Magenta = 0xA3,
            Ink_Yellow = 0xA4,
            
        }
    }
}
