/*
 * Reports fixed capabilities for this model, adjusts the supplies loaded by the base class, and
 * builds page counters by walking an SNMP table. LoadCountersList first reads one general total.
 * Then, for row indices 1 to 99, it reads the use type, media size, sides and size-unit columns
 * and adds that row's impression count to one or more Counter objects chosen by those four values.
 * Counters are only summed inside the loop; their Total fields are set afterwards, and all of them
 * are registered with Statistic.AddCounter at the end.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SamsungModels
{
    /// <summary>
    /// Takes OIDGeneral, _printerDevice and the base supply loading from SamsungStatistics.
    /// </summary>
    public class SamsungX7600LX : SamsungStatistics
    {

        /// <summary>
        /// Only stores the device. No SNMP request is made until a Get or Load method is called.
        /// </summary>
        public SamsungX7600LX(PrinterDevice printerDevice)
            : base()
        {

            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Like the other four capability overrides below, this sets its flag to true without any
        /// SNMP request. The device is therefore always reported as copier, duplex, colour, fax and
        /// scan capable, whatever it would answer.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        /// <summary>
        /// The base builds the supply list first. This override then walks that list and changes
        /// part numbers and types in place, so it depends on the base having filled SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var sup in _printerDevice.SuppliesList)
            {
                // Only toner cartridges get a part number read from the device. A toner whose
                // colorant is none of the four names below keeps whatever PartNumber the base set.
                if (sup.Type.Equals(SupplyType.TonerCartridge))
                {
                    // The colorant is compared after ToLower, so "Cyan" and "CYAN" both match. The
                    // four colours map to the last OID index in order: cyan 1, magenta 2, yellow
                    // 3, black 4. A null ColorantValue would throw here.
                    if (sup.ColorantValue.ToLower().Equals("cyan"))
                    {
                        sup.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.1", _printerDevice).ToString();
                    }
                    if (sup.ColorantValue.ToLower().Equals("magenta"))
                    {
                        sup.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.2", _printerDevice).ToString();
                    }
                    if (sup.ColorantValue.ToLower().Equals("yellow"))
                    {
                        sup.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.3", _printerDevice).ToString();
                    }
                    if (sup.ColorantValue.ToLower().Equals("black"))
                    {
                        sup.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.236.11.5.11.53.61.5.2.1.19.1.4", _printerDevice).ToString();
                    }
                }
                // Every supply the base typed as PrintCartridge is retyped. A description
                // containing "cleaner" in any letter case becomes MaintenanceKit, and every other
                // one becomes MaintenanceKitUnit.
                if (sup.Type.Equals(SupplyType.PrintCartridge))
                {
                    if (sup.Description.ToLower().Contains("cleaner"))
                    {
                        sup.Type = SupplyType.MaintenanceKit;
                    }
                    else
                    {
                        sup.Type = SupplyType.MaintenanceKitUnit;
                    }

                }
                // Any supply still typed Other becomes PluckingUnit. The earlier branches never
                // produce Other, so each supply is retyped at most once in a pass. Reordering
                // these checks, or adding one that sets Other, would change that.
                if (sup.Type.Equals(SupplyType.Other))
                {
                    sup.Type = SupplyType.PluckingUnit;
                }
            }
        }

        public override void LoadCountersList()
        {

            // The general total fills only Total, and Mono and Color are set to 0 explicitly. This
            // counter is registered at once, before the table walk.
            var counterTotal = new Counter(CounterType.Total);
            counterTotal.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            counterTotal.Mono = 0;
            counterTotal.Color = 0;
            Statistic.AddCounter(_printerDevice, counterTotal);



            // Each base string ends in a dot, so appending the row index i gives the full OID for
            // that column and row. The columns are 2 (use type), 3 (the size unit read into
            // OID16_media_size_unit), 5 (media size), 6 (sides) and 7 (impressions).
            string baseOID = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.2.1.";
            string baseOID_media_size_unit_m = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.3.1.";

            string baseOID5_media_size = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.5.1.";
            string baseOID6_Sides = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.6.1.";
            string baseOID7_TotalImpressions = ".1.3.6.1.4.1.236.11.5.11.53.11.2.1.7.1.";



            // These twelve counters are only accumulated inside the loop. Each row can add to
            // several of them at once, so they are not disjoint partitions of the general total.
            var counterTotal0 = new Counter(CounterType.BlackAndWhite);

            var counterTotalA3 = new Counter(CounterType.TotalA3);
            var counterTotal1 = new Counter(CounterType.ColorAndMono);

            // counterTotal_e collects impressions from media-size-2 rows of several use types, and
            // from size 2 or 3 in use type 3, on top of each row's own use-type counter.
            var counterTotal_e = new Counter(CounterType.TotalDuplex);
            var counterTotal_d = new Counter(CounterType.BlackAndWhiteDuplex);

            var counterTotal_f = new Counter(CounterType.Scans);
            var counterTotal3 = new Counter(CounterType.Copiadora);

            var counterTotalA3_2 = new Counter(CounterType.BlackAndWhiteA3);
            var counterTotal2 = new Counter(CounterType.BlackOnly);

            var counterTotal_FAX = new Counter(CounterType.FaxPages);
            var counterTotal_PRINTS = new Counter(CounterType.TotalPages);
            var counterTotal_2K = new Counter(CounterType.Duplex2K);



            // Rows 1 to 99 are always scanned, whatever the device has. Each row costs four SNMP
            // reads before the switch, plus one impressions read for each matching branch, so a
            // full pass makes at least 396 requests.
            for (int i = 1; i < 100; i++)
            {
                // All four column values are read before the switch, even for rows whose use type
                // falls to the default case and contributes nothing.
                int OID1_useTypeEntry = SnmpHelper.GetResponseInt32(baseOID + i.ToString(), _printerDevice);
                int OID5_media_size = SnmpHelper.GetResponseInt32(baseOID5_media_size + i.ToString(), _printerDevice);
                int OID6_Sides = SnmpHelper.GetResponseInt32(baseOID6_Sides + i.ToString(), _printerDevice);
                int OID16_media_size_unit = SnmpHelper.GetResponseInt32(baseOID_media_size_unit_m + i.ToString(), _printerDevice);


                // Only use types 1, 2, 3, 5, 6, 11, 12 and 21 are counted. Any other value leaves
                // every counter unchanged.
                switch (OID1_useTypeEntry)
                {
                    // Use type 1 feeds counterTotal0 (BlackAndWhite). For size units 2 or 20 it
                    // also feeds counterTotalA3 and counterTotalA3_2.
                    case 1:

                        // Only media sizes 1 and 2 are handled in this case. Any other media size
                        // adds nothing, and so do sides values other than 3 and 1.
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                // The impressions OID is read only inside a matching sides branch,
                                // so rows that match nothing cost no fifth request. For example, a
                                // row with use type 1, media size 1, sides 3, unit 5 and 40
                                // impressions adds 40 to counterTotal0.Mono only.
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal0.Mono += total;

                                // The size-unit test accepts exactly the values 2 and 20. Every
                                // other unit value skips the extra counters.
                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Mono += total;
                                    counterTotal0.Mono += total;
                                    counterTotalA3_2.Mono += total;
                                }

                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal0.Color += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Color += total;
                                    counterTotal0.Color += total;
                                    counterTotalA3_2.Color += total;
                                }

                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            // With media size 2, the same row also adds to counterTotal_e
                            // (TotalDuplex) before the size-unit test.
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_e.Mono += total;
                                counterTotal0.Mono += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Mono += total;
                                    counterTotal_e.Mono += total;
                                    counterTotal0.Mono += total;
                                    counterTotalA3_2.Mono += total;
                                }

                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_e.Color += total;
                                counterTotal0.Color += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Color += total;
                                    counterTotal_e.Color += total;
                                    counterTotal0.Color += total;
                                    counterTotalA3_2.Color += total;
                                }

                            }
                        }

                        break;

                    // Use type 2 feeds counterTotal1 (ColorAndMono). For size units 2 or 20 it
                    // also feeds counterTotalA3 and counterTotal2 (BlackOnly), not
                    // counterTotalA3_2.
                    case 2:

                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal1.Mono += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Mono += total;
                                    counterTotal1.Mono += total;
                                    counterTotal2.Mono += total;
                                }


                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal1.Color += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Color += total;
                                    counterTotal1.Color += total;
                                    counterTotal2.Color += total;
                                }


                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                // As in use type 1, media size 2 also adds to counterTotal_e
                                // alongside the use-type counter.
                                counterTotal_e.Mono += total;
                                counterTotal1.Mono += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Mono += total;
                                    counterTotal_e.Mono += total;
                                    counterTotal1.Mono += total;
                                    counterTotal2.Mono += total;
                                }


                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_e.Color += total;
                                counterTotal1.Color += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Color += total;
                                    counterTotal_e.Color += total;
                                    counterTotal1.Color += total;
                                    counterTotal2.Color += total;
                                }


                            }
                        }
                        break;

                    // The second branch here is keyed on media-size 2 or 3. In that branch large
                    // paper only adds to counterTotalA3.
                    case 3:
                        // Use type 3 feeds counterTotal_d (BlackAndWhiteDuplex). Its media-size-1
                        // branch has the same shape as use type 1, but without counterTotalA3_2.
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_d.Mono += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Mono += total;
                                    counterTotal_d.Mono += total;
                                }


                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_d.Color += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Color += total;
                                    counterTotal_d.Color += total;
                                }


                            }
                        }
                        else if (OID5_media_size.Equals(2) || OID5_media_size.Equals(3))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                // For example, a row with media size 3, sides 1, unit 20 and 7
                                // impressions adds 7 each to counterTotal_e.Color,
                                // counterTotal_d.Color and counterTotalA3.Color.
                                counterTotal_e.Mono += total;
                                counterTotal_d.Mono += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Mono += total;
                                }

                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_e.Color += total;
                                counterTotal_d.Color += total;

                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotalA3.Color += total;
                                }

                            }
                        }
                        break;

                    // Use type 5 feeds counterTotal3 (Copiadora) and never checks the size unit,
                    // so no A3 counter receives these rows.
                    case 5:
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal3.Mono += total;

                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal3.Color += total;

                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                // This branch reads the impressions OID twice, once for each
                                // counter, so each matching row costs two extra requests instead
                                // of one.
                                counterTotal_e.Mono += SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);
                                counterTotal3.Mono += SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                counterTotal_e.Color += SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);
                                counterTotal3.Color += SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);
                            }
                        }

                        break;

                    // Use type 6 feeds only counterTotal_f (Scans). Both media sizes are handled
                    // identically, and neither adds to counterTotal_e.
                    case 6:
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                // For units 2 or 20 the same total is added a second time to the
                                // same counter, so a row of 10 impressions contributes 20.
                                counterTotal_f.Mono += total;
                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotal_f.Mono += total;

                                }
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_f.Color += total;
                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotal_f.Color += total;

                                }
                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_f.Mono += total;
                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotal_f.Mono += total;

                                }
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_f.Color += total;
                                if (OID16_media_size_unit.Equals(2) || OID16_media_size_unit.Equals(20))
                                {
                                    counterTotal_f.Color += total;

                                }
                            }
                        }

                        break;

                    // Use type 11 feeds counterTotal_FAX. With media size 2 it also adds to
                    // counterTotal_e, and the size unit is never checked.
                    case 11:
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_FAX.Mono += total;
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_FAX.Color += total;
                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_e.Mono += total;
                                counterTotal_FAX.Mono += total;
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_e.Color += total;
                                counterTotal_FAX.Color += total;
                            }
                        }
                        break;

                    // Use types 12 and 21 both feed counterTotal_PRINTS. Media sizes 1 and 2 are
                    // treated identically, with no size-unit check and nothing added to
                    // counterTotal_e.
                    case 12:
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Mono += total;
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Color += total;
                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Mono += total;

                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Color += total;

                            }
                        }

                        break;

                    case 21:
                        if (OID5_media_size.Equals(1))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Mono += total;
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Color += total;
                            }
                        }
                        else if (OID5_media_size.Equals(2))
                        {
                            if (OID6_Sides.Equals(3)) //Mono
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Mono += total;
                            }
                            if (OID6_Sides.Equals(1)) //Color
                            {
                                var total = SnmpHelper.GetResponseInt32(baseOID7_TotalImpressions + i.ToString(), _printerDevice);

                                counterTotal_PRINTS.Color += total;
                            }
                        }


                        break;

                    // Unlisted use types fall through here and contribute nothing.
                    default:
                        break;
                }
            }

            // Totals are set only after all rows are summed, so each Total equals its Mono +
            // Color. For example, Mono 120 and Color 35 give Total 155.
            counterTotal0.Total = counterTotal0.Mono + counterTotal0.Color;
            counterTotal1.Total = counterTotal1.Mono + counterTotal1.Color;
            counterTotal_e.Total = counterTotal_e.Mono + counterTotal_e.Color;
            counterTotal_d.Total = counterTotal_d.Mono + counterTotal_d.Color;
            counterTotal_f.Total = counterTotal_f.Mono + counterTotal_f.Color;
            counterTotal3.Total = counterTotal3.Mono + counterTotal3.Color;

            counterTotalA3.Total = counterTotalA3.Mono + counterTotalA3.Color;
            counterTotalA3_2.Total = counterTotalA3_2.Mono + counterTotalA3_2.Color;
            counterTotal2.Total = counterTotal2.Mono + counterTotal2.Color;

            counterTotal_FAX.Total = counterTotal_FAX.Mono + counterTotal_FAX.Color;
            counterTotal_PRINTS.Total = counterTotal_PRINTS.Mono + counterTotal_PRINTS.Color;
            counterTotal_2K.Total = counterTotal_2K.Mono + counterTotal_2K.Color;

            // The counters are registered in a fixed order after the general total, which was
            // added before the loop.
            Statistic.AddCounter(_printerDevice, counterTotal0);
            Statistic.AddCounter(_printerDevice, counterTotal1);
            Statistic.AddCounter(_printerDevice, counterTotal_d);
            Statistic.AddCounter(_printerDevice, counterTotal_f);
            Statistic.AddCounter(_printerDevice, counterTotal_e);

            Statistic.AddCounter(_printerDevice, counterTotalA3);
            Statistic.AddCounter(_printerDevice, counterTotal3);
            Statistic.AddCounter(_printerDevice, counterTotalA3_2);
            Statistic.AddCounter(_printerDevice, counterTotal2);

            Statistic.AddCounter(_printerDevice, counterTotal_FAX);
            Statistic.AddCounter(_printerDevice, counterTotal_PRINTS);
            Statistic.AddCounter(_printerDevice, counterTotal_2K);
        }




    }
}
