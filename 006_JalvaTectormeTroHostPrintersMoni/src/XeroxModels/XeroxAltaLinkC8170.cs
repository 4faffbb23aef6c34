/*
 * Reports the device as a colour copier with fax, duplex and scan, then classifies the supplies
 * loaded by the base XeroxStatistics implementation. Toners get colorants from colour words in
 * several languages, and drums from the r1 to r4 markers. Translated names for transfer belt
 * cleaners, second bias transfer rolls and fan filters retype those supplies as BeltCleaner, Bias
 * and AirFilter. Part and serial numbers stay as loaded, and counters come from
 * XeroxAltaLinkEngine unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxAltaLinkC8170 : XeroxStatistics
    {
        public XeroxAltaLinkC8170(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Reads nothing from the device; IsCopier is simply set to true, as are the other four
        /// capability flags below.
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
            // Populates SuppliesList first; the loop then only changes ColorantValue and Type on
            // those entries.
            base.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Colour blocks overwrite each other in the order Black, Yellow, Cyan, Magenta. A
                // toner mentioning both 'black' and 'magenta' ends as Magenta, and a toner
                // matching none keeps its loaded colorant.
                if (item.Type == SupplyType.Toner)
                {
                    // Terms are checked with Contains against the lowercased description, so a
                    // term can match anywhere and in any casing.
                    if (
                        item.Description.ToLower().Contains("black") ||
                        item.Description.ToLower().Contains("preto") ||
                        item.Description.ToLower().Contains("negro") ||
                        item.Description.ToLower().Contains("svart") ||
                        item.Description.ToLower().Contains("sort") ||
                        item.Description.ToLower().Contains("negre") ||
                        item.Description.ToLower().Contains("czarny") ||
                        item.Description.ToLower().Contains("nero") ||
                        item.Description.ToLower().Contains("noir")
                        )
                    {
                        item.ColorantValue = "Black";
                    }

                    if (
                        item.Description.ToLower().Contains("yellow") ||
                        item.Description.ToLower().Contains("amarelo") ||
                        item.Description.ToLower().Contains("amarillo") ||
                        item.Description.ToLower().Contains("gul") ||
                        item.Description.ToLower().Contains("groc") ||
                        item.Description.ToLower().Contains("żółty") ||
                        item.Description.ToLower().Contains("giallo") ||
                        item.Description.ToLower().Contains("jaune")
                       )
                    {
                        item.ColorantValue = "Yellow";
                    }

                    if (
                        item.Description.ToLower().Contains("cyan") ||
                        item.Description.ToLower().Contains("ciano") ||
                        item.Description.ToLower().Contains("cian") ||
                        item.Description.ToLower().Contains("cyjan")
                        )
                    {
                        item.ColorantValue = "Cyan";
                    }

                    if (
                        item.Description.ToLower().Contains("magenta")
                        )
                    {
                        item.ColorantValue = "Magenta";
                    }
                }

                // r1, r2, r3 and r4 map to Black, Cyan, Magenta and Yellow; with several markers
                // present, the one checked last wins.
                if (item.Type == SupplyType.Drum)
                {
                    if (
                        item.Description.ToLower().Contains("r1")
                        )
                    {
                        item.ColorantValue = "Black";
                    }

                    if (
                        item.Description.ToLower().Contains("r2")
                        )
                    {
                        item.ColorantValue = "Cyan";
                    }

                    if (
                        item.Description.ToLower().Contains("r3")
                        )
                    {
                        item.ColorantValue = "Magenta";
                    }

                    if (
                       item.Description.ToLower().Contains("r4")
                       )
                    {
                        item.ColorantValue = "Yellow";
                    }
                }

                // This check and the next two ignore the current Type, so any supply whose
                // description carries one of the phrases is retyped.
                if (item.Description.ToLower().Contains("transfer belt cleaner") ||
                    item.Description.ToLower().Contains("limpador de correia de transferência") ||
                    item.Description.ToLower().Contains("limpiador de banda de transferencia") ||
                    item.Description.ToLower().Contains("środek do czyszczenia pasa transferowego") ||
                    item.Description.ToLower().Contains("netejador de corretges de transferència") ||
                    item.Description.ToLower().Contains("overførselsbælterenser") ||
                    item.Description.ToLower().Contains("overføringsbelterenser") ||
                    item.Description.ToLower().Contains("pulitore per nastri di trasferimento") ||
                    item.Description.ToLower().Contains("nettoyeur de courroie de transfert")
                   )
                {
                    item.Type = SupplyType.BeltCleaner;
                }

                // A match here overrides a BeltCleaner type set just above when a description
                // contains phrases from both lists.
                if (item.Description.ToLower().Contains("second bias transfer roll") ||
                    item.Description.ToLower().Contains("segundo rolo de transferência de polarização") ||
                    item.Description.ToLower().Contains("segundo rodillo de transferencia de polarización") ||
                    item.Description.ToLower().Contains("druga rolka transferu polaryzacji") ||
                    item.Description.ToLower().Contains("segon rotlle de transferència de biaix") ||
                    item.Description.ToLower().Contains("anden bias -overførselsrulle") ||
                    item.Description.ToLower().Contains("andre bias -overføringsrulle") ||
                    item.Description.ToLower().Contains("secondo rullo di trasferimento diagonale") ||
                    item.Description.ToLower().Contains("deuxième rouleau de transfert de polarisation"))
                {
                    item.Type = SupplyType.Bias;
                }

                // As the last check, fan filter names decide the type when a description matches
                // more than one of these three lists.
                if (item.Description.ToLower().Contains("fan filter") ||
                    item.Description.ToLower().Contains("filtro de ventilador") ||
                    item.Description.ToLower().Contains("filtro de ventilador") ||
                    item.Description.ToLower().Contains("filtr wentylatora") ||
                    item.Description.ToLower().Contains("filtre de ventilador") ||
                    item.Description.ToLower().Contains("ventilator filter") ||
                    item.Description.ToLower().Contains("viftefilter") ||
                    item.Description.ToLower().Contains("filtre de ventilateur") ||
                    item.Description.ToLower().Contains("filtro della ventola"))
                {
                    item.Type = SupplyType.AirFilter;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Counters are delegated to a fresh XeroxAltaLinkEngine on the same device, with no
            // edits afterwards.
            var engine = new XeroxAltaLinkEngine(_printerDevice);
            engine.LoadCountersList();
        }
    }
}
