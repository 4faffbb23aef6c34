/*
 * Collects status, supply and page-counter data for one HP colour laser multifunction model over
 * SNMP and stores it on the PrinterDevice passed to the constructor. The capability overrides set
 * fixed flags without querying the device. The firmware is read as two hex-encoded SNMP strings,
 * and supplies and counters are read as numbered SNMP values. LoadSuppliesList lets the base class
 * fill the list first, appends five more rows, and then reclassifies every row by matching words
 * in its description in several languages. LoadCountersList builds on the counters that two other
 * HP model classes load into the same device, then appends spoiled-page counters.
 */
using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Every method reads and writes the shared _printerDevice, so supplies and counters build up
    /// on that one object across calls.
    /// </summary>
    class ColorLaserJetMFPE87650 : HPStatistics
    {
        public ColorLaserJetMFPE87650(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// This override and the four after it set a fixed capability value for this model without
        /// contacting the printer.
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

        /// <summary>
        /// Reads two hex-encoded SNMP values, decodes each one and joins them as hardware and
        /// software parts.
        /// </summary>
        public override String GetFirmwareVersion()
        {
            // Remove(0, 2) drops the first two characters of the decoded text, and it throws
            // ArgumentOutOfRangeException if the decoded text is shorter than two characters.
            var hw = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2);
            var sw = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            // The "¬" character separates the two parts, so code that reads this value can split
            // on it.
            return hw+"¬"+sw;
        }

        /// <summary>
        /// The base list has to be loaded first, because the loop below also reclassifies and fills
        /// the rows the base class added, not only the five added here.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Five extra rows are read from the same SNMP table at indexes 23 to 27, and each row
            // takes its description and remaining level from two parallel columns.
            var k = new Supply(SupplyType.FuserUnit);
            k.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString();
            k.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.23", _printerDevice);
            k.Type = SupplyType.FuserUnit;
            k.MaxCapacity = -2;
            // Only this first row gets a part number when it is created. The other four rows get
            // one only if the description loop below matches them.
            k.PartNumber = HPStatistics.GetPartNumberFromDescription(k.Description);
            k.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, k);

            var y = new Supply(SupplyType.FuserUnit);
            y.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString();
            y.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.24", _printerDevice);
            y.Type = SupplyType.FuserUnit;
            y.MaxCapacity = -2;
            y.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, y);

            var c = new Supply(SupplyType.FuserUnit);
            c.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString();
            c.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.25", _printerDevice);
            c.Type = SupplyType.FuserUnit;
            c.MaxCapacity = -2;
            c.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, c);

            var m = new Supply(SupplyType.FuserUnit);
            m.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26", _printerDevice).ToString();
            m.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.26", _printerDevice);
            m.Type = SupplyType.FuserUnit;
            m.MaxCapacity = -2;
            m.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, m);

            // This row starts as FuserUnit like the other four. The description checks below can
            // change its Type, for example to TransferBelt or TransferRoller, if its text matches.
            var transferKit = new Supply(SupplyType.FuserUnit);
            transferKit.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27", _printerDevice).ToString();
            transferKit.StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.27", _printerDevice);
            transferKit.Type = SupplyType.FuserUnit;
            transferKit.MaxCapacity = -2;
            transferKit.ColorantValue = "NoApply";

            Statistic.AddSupply(_printerDevice, transferKit);

            // ToList takes a snapshot, so the loop walks every supply present at this point, base
            // rows and added rows alike. Rows are changed in place and none are added or removed.
            foreach (var suply in _printerDevice.SuppliesList.ToList())
            {
                // For toner cartridges, a match on any colour sets the part number through the
                // shared HPStatistics helper rather than the private last-word helper below.
                if (suply.Type == SupplyType.TonerCartridge)
                {
                    // Contains is a substring test on the lower-cased description. Any description
                    // with one of these words anywhere in it matches, even inside a longer word.
                    if (suply.Description.ToLower().Contains("black") || suply.Description.ToLower().Contains("negro") || suply.Description.ToLower().Contains("preto") || suply.Description.ToLower().Contains("czarny") || suply.Description.ToLower().Contains("sort") || suply.Description.ToLower().Contains("svart") || suply.Description.ToLower().Contains("negre") || suply.Description.ToLower().Contains("nero") || suply.Description.ToLower().Contains("noir"))
                    {
                        suply.PartNumber = HPStatistics.GetPartNumberFromDescription(suply.Description);
                    }

                    if ((suply.Description.ToLower().Contains("yellow") || suply.Description.ToLower().Contains("amarillo") || suply.Description.ToLower().Contains("amarelo") || suply.Description.ToLower().Contains("żółty") || suply.Description.ToLower().Contains("gul") || suply.Description.ToLower().Contains("groc") || suply.Description.ToLower().Contains("giallo") || suply.Description.ToLower().Contains("jaune")))
                    {
                        suply.PartNumber = HPStatistics.GetPartNumberFromDescription(suply.Description);
                    }

                    if (suply.Description.ToLower().Contains("cyan") || suply.Description.ToLower().Contains("cian") || suply.Description.ToLower().Contains("ciano") || suply.Description.ToLower().Contains("cyjan"))
                    {
                        suply.PartNumber = HPStatistics.GetPartNumberFromDescription(suply.Description);
                    }

                    if (suply.Description.ToLower().Contains("magenta"))
                    {
                        suply.PartNumber = HPStatistics.GetPartNumberFromDescription(suply.Description);
                    }
                }

                // Developer rows follow the same colour tests but take the part number from the
                // last space-separated word of the description.
                if (suply.Type == SupplyType.Developer)
                {
                    if (suply.Description.ToLower().Contains("black") || suply.Description.ToLower().Contains("negro") || suply.Description.ToLower().Contains("preto") || suply.Description.ToLower().Contains("czarny") || suply.Description.ToLower().Contains("sort") || suply.Description.ToLower().Contains("svart") || suply.Description.ToLower().Contains("negre") || suply.Description.ToLower().Contains("nero") || suply.Description.ToLower().Contains("noir"))
                    {
                        suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    }

                    if ((suply.Description.ToLower().Contains("yellow") || suply.Description.ToLower().Contains("amarillo") || suply.Description.ToLower().Contains("amarelo") || suply.Description.ToLower().Contains("żółty") || suply.Description.ToLower().Contains("gul") || suply.Description.ToLower().Contains("groc") || suply.Description.ToLower().Contains("giallo") || suply.Description.ToLower().Contains("jaune")))
                    {
                        suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    }

                    if (suply.Description.ToLower().Contains("cyan") || suply.Description.ToLower().Contains("cian") || suply.Description.ToLower().Contains("ciano") || suply.Description.ToLower().Contains("cyjan"))
                    {
                        suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    }

                    if (suply.Description.ToLower().Contains("magenta"))
                    {
                        suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    }
                }

                // For print cartridges only the black branch sets a part number. Every branch sets
                // ColorantValue.
                if (suply.Type == SupplyType.PrintCartridge)
                {
                    if (suply.Description.ToLower().Contains("black") || suply.Description.ToLower().Contains("negro") || suply.Description.ToLower().Contains("preto") || suply.Description.ToLower().Contains("czarny") || suply.Description.ToLower().Contains("sort") || suply.Description.ToLower().Contains("svart") || suply.Description.ToLower().Contains("negre") || suply.Description.ToLower().Contains("nero") || suply.Description.ToLower().Contains("noir"))
                    {
                        suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                        suply.ColorantValue = "Black";
                    }

                    // The colour checks are independent ifs, so a description that matches more
                    // than one colour keeps the last one assigned, with magenta checked last.
                    if (suply.Description.ToLower().Contains("yellow") || suply.Description.ToLower().Contains("amarillo") || suply.Description.ToLower().Contains("amarelo") || suply.Description.ToLower().Contains("żółty") || suply.Description.ToLower().Contains("gul") || suply.Description.ToLower().Contains("groc") || suply.Description.ToLower().Contains("giallo") || suply.Description.ToLower().Contains("jaune"))
                    {
                        suply.ColorantValue = "Yellow";
                    }

                    if (suply.Description.ToLower().Contains("cyan") || suply.Description.ToLower().Contains("cian") || suply.Description.ToLower().Contains("ciano") || suply.Description.ToLower().Contains("cyjan"))
                    {
                        suply.ColorantValue = "Cyan";
                    }

                    if (suply.Description.ToLower().Contains("magenta"))
                    {
                        suply.ColorantValue = "Magenta";
                    }
                }

                // This check and the ones after it apply to every supply whatever its type. They
                // run after the colour blocks and can replace the Type or part number set earlier
                // in the same pass.
                if (suply.Description.ToLower().Contains("transfer cleaning unit") || suply.Description.ToLower().Contains("unidad de limpieza de transferencia") || suply.Description.ToLower().Contains("transferir unidade de limpeza") || suply.Description.ToLower().Contains("jednostka czyszcząca transfer") || suply.Description.ToLower().Contains("transfer rengøringsenhed") || suply.Description.ToLower().Contains("overføringsrengjøringsenhet") || suply.Description.ToLower().Contains("unitat de neteja de transferència") || suply.Description.ToLower().Contains("unità di pulizia di trasferimento") || suply.Description.ToLower().Contains("unité de nettoyage de transfert"))
                {
                    suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                }

                // A transfer belt match changes the row's Type to TransferBelt, so a FuserUnit row
                // whose description names a belt is reclassified here.
                if (suply.Description.ToLower().Contains("transfer belt") || suply.Description.ToLower().Contains("cinta de transferencia") || suply.Description.ToLower().Contains("cinturao de transferencia") || suply.Description.ToLower().Contains("pasek transferu") || suply.Description.ToLower().Contains("overførselsbælte") || suply.Description.ToLower().Contains("overføringsbelte") || suply.Description.ToLower().Contains("corretja de transferència") || suply.Description.ToLower().Contains("cinghia di trasferimento") || suply.Description.ToLower().Contains("courroie de transfert"))
                {
                    suply.Type = SupplyType.TransferBelt;
                    suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                }

                if (suply.Description.ToLower().Contains("transfer rollers") || suply.Description.ToLower().Contains("rodillos de transferencia") || suply.Description.ToLower().Contains("rolos de transferencia") || suply.Description.ToLower().Contains("rolki transferowe") || suply.Description.ToLower().Contains("overføringsruller") || suply.Description.ToLower().Contains("overførselsruller") || suply.Description.ToLower().Contains("rodets de transferència") || suply.Description.ToLower().Contains("rulli di trasferimento") || suply.Description.ToLower().Contains("rouleaux de transfert"))
                {
                    suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    suply.Type = SupplyType.TransferRoller;
                }

                // Collection-unit matches change the Type to CollectionUnit and set the part
                // number from the last word.
                if (suply.Description.ToLower().Contains("collection") || suply.Description.ToLower().Contains("colección") || suply.Description.ToLower().Contains("colecao") || suply.Description.ToLower().Contains("kolekcja") || suply.Description.ToLower().Contains("samling") || suply.Description.ToLower().Contains("kollektion") || suply.Description.ToLower().Contains("collecció") || suply.Description.ToLower().Contains("collezione") || suply.Description.ToLower().Contains("collection"))
                {
                    suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    suply.Type = SupplyType.CollectionUnit;
                }

                // Pickup and separation matches, in the next check, both set the Type to
                // FuserUnit.
                if (suply.Description.ToLower().Contains("pickup") || suply.Description.ToLower().Contains("recoger") || suply.Description.ToLower().Contains("escolher") || suply.Description.ToLower().Contains("ulec poprawie") || suply.Description.ToLower().Contains("saml op") || suply.Description.ToLower().Contains("plukke opp") || suply.Description.ToLower().Contains("recollida") || suply.Description.ToLower().Contains("raccogliere") || suply.Description.ToLower().Contains("recuperer"))
                {
                    suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    suply.Type = SupplyType.FuserUnit;
                }

                if (suply.Description.ToLower().Contains("separation") || suply.Description.ToLower().Contains("separacion") || suply.Description.ToLower().Contains("separacao") || suply.Description.ToLower().Contains("separacja") || suply.Description.ToLower().Contains("adskillelse") || suply.Description.ToLower().Contains("atskillelse") || suply.Description.ToLower().Contains("separacio") || suply.Description.ToLower().Contains("separazione") || suply.Description.ToLower().Contains("séparation"))
                {
                    suply.PartNumber = GetPartnumberFromDescription(suply.Description);
                    suply.Type = SupplyType.FuserUnit;
                }

                // Fuser kit matches change only the Type. The part number stays as earlier steps
                // left it.
                if (suply.Description.ToLower().Contains("fuser kit") || suply.Description.ToLower().Contains("kit de fusor") || suply.Description.ToLower().Contains("kit fusor") || suply.Description.ToLower().Contains("zestaw utrwalający") || suply.Description.ToLower().Contains("fikseringssett") || suply.Description.ToLower().Contains("kit fusore") || suply.Description.ToLower().Contains("kit de fusion"))
                {
                    suply.Type = SupplyType.FuserKit;
                }
            }
        }

        /// <summary>
        /// Counters come from three sources in order: the default HP model, the duplex-engine
        /// model, and the spoiled-page reads in this method. All of them are added to the same
        /// CountersList.
        /// </summary>
        public override void LoadCountersList()
        {
            HPDefaultModel defaultModel = new HPDefaultModel(_printerDevice);
            defaultModel.LoadCountersList();

            HPDuplexEngine engine = new HPDuplexEngine(_printerDevice);
            engine.LoadCountersList();

            // After both loaders have run, only the first Switch1 counter found is removed,
            // because of the break. Any later Switch1 counters stay in the list.
            foreach (Counter _Counter in _printerDevice.CountersList.ToList())
            {
                if (_Counter.Type == CounterType.Switch1)
                {
                    _printerDevice.CountersList.Remove(_Counter);
                    break;
                }
            }

            // Where two SNMP reads are added together, each field is the sum of both. For example,
            // 120 and 30 give a Total of 150.
            var TotalColorMonoSpoiled = new Counter(CounterType.ColorMonoFeeAccount3);
            TotalColorMonoSpoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.2.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.258.0", _printerDevice);
            TotalColorMonoSpoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0", _printerDevice);
            TotalColorMonoSpoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.258.0", _printerDevice);
           
            // The fallback replaces only Total. Mono and Color keep their summed values even when
            // Total was 0, so if Total sums to 0 and the fallback read returns 500, the counter
            // holds 500 with the original Mono and Color.
            if (TotalColorMonoSpoiled.Total == 0)
            {
                TotalColorMonoSpoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, TotalColorMonoSpoiled);

            // The next six counters follow the same pattern: read Total, Mono and Color, replace
            // Total from another value if it is 0, then add the counter.
            var Scans_FeatureApplications_Spoiled = new Counter(CounterType.ColorMonoFeeAccount0);
            Scans_FeatureApplications_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.3.0", _printerDevice);
            Scans_FeatureApplications_Spoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
            Scans_FeatureApplications_Spoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", _printerDevice);
            if (Scans_FeatureApplications_Spoiled.Total == 0)
            {
                Scans_FeatureApplications_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, Scans_FeatureApplications_Spoiled);

            var TotalJobs_Spoiled = new Counter(CounterType.AFE_JOBS);
            TotalJobs_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.10.0", _printerDevice);
            TotalJobs_Spoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", _printerDevice);
            TotalJobs_Spoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", _printerDevice);
            if (TotalJobs_Spoiled.Total == 0)
            {
                TotalJobs_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, TotalJobs_Spoiled);

            // Copies and prints add two values for each field, like the first counter. The other
            // counters here read one value for each field.
            var Copies_Spoiled = new Counter(CounterType.Copies);
            Copies_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.26.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.282.0", _printerDevice);
            Copies_Spoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.282.0", _printerDevice);
            Copies_Spoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.26.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.282.0", _printerDevice);
            if (Copies_Spoiled.Total == 0)
            {
                Copies_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, Copies_Spoiled);

            var Prints_Spoiled = new Counter(CounterType.Prints);
            Prints_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.25.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.281.0", _printerDevice);
            Prints_Spoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.281.0", _printerDevice);
            Prints_Spoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.281.0", _printerDevice);
            if (Prints_Spoiled.Total == 0)
            {
                Prints_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, Prints_Spoiled);

            var FaxImages_Spoiled = new Counter(CounterType.FaxImages);
            FaxImages_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.27.0", _printerDevice);
            FaxImages_Spoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.27.0", _printerDevice);
            FaxImages_Spoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.27.0", _printerDevice);
            if (FaxImages_Spoiled.Total == 0)
            {
                FaxImages_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, FaxImages_Spoiled);

            var USBDirectJobs_Spoiled = new Counter(CounterType.USBDirectJobs);
            USBDirectJobs_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.13.101.0", _printerDevice);
            USBDirectJobs_Spoiled.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
            USBDirectJobs_Spoiled.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0", _printerDevice);
            if (USBDirectJobs_Spoiled.Total == 0)
            {
                // This fallback path ends in ".0", unlike the fallbacks for the other counters.
                USBDirectJobs_Spoiled.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            }

            Statistic.AddCounter(_printerDevice, USBDirectJobs_Spoiled);
        }

        /// <summary>
        /// Returns the text after the last space, with whitespace trimmed. For "Toner Black X1",
        /// LastIndexOf gives 11, Remove(0, 11) leaves " X1", and trimming gives "X1".
        /// </summary>
        private string GetPartnumberFromDescription(string description)
        {
            try
            {
                // If the description has no space, LastIndexOf returns -1 and Remove throws. A
                // trailing space leaves only whitespace, which trims to an empty string.
                var i = description.LastIndexOf(" ");
                return description.Remove(0, i).TrimStart().TrimEnd();
            }
            catch
            {
                // Any exception, including a null description, makes the method return an empty
                // string instead of failing the supply load.
                return string.Empty;
            }
        }
    }
}
