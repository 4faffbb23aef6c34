/*
 * Fills counters and supplies for one device and reports it as a color copier with fax and scan
 * but no duplex, using fixed flags with no SNMP read. LoadCountersList first lets
 * ToshibaDefaultEngine2 build the counter list for the same device and adds a Total counter. It
 * then overwrites Color, Mono and Total on counters of five specific types already in
 * _printerDevice.CountersList, using values from a separate OID subtree. LoadSuppliesList reads
 * five fixed rows, four toner cartridges with preset colorant names and one Other supply, instead
 * of walking a table.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.ToshibaModels
{
    class ToshibaeStudio3555c : ToshibaStatistics
    {
        public ToshibaeStudio3555c(tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            //classe para carregar lista de contadores dela
            ToshibaDefaultEngine2 o_engine = new ToshibaDefaultEngine2(_printerDevice);
            // This call must come before the loop below. The loop only updates counters already in
            // _printerDevice.CountersList, so a type the engine did not add is never created here.
            o_engine.LoadCountersList();
            //Total
            JalvaTec.tormeTro.Host.Business.Counters.Counter c = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Total);
            // The Total counter is not one of the types matched in the loop, so its value from
            // this read is kept.
            c.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.2.10.2.1.4.0.1.1", _printerDevice); 
            Statistic.AddCounter(_printerDevice, c);

            // Counters of any other type keep whatever values the engine gave them. Each counter
            // is checked against every type, but at most one branch matches.
            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_Total)
                {
                    counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.1", _printerDevice);
                    // In C# the compound assignment reads Color before the inner assignment runs,
                    // so Color ends as the sum of both reads. For example, 10 from row 1 and 5
                    // from row 2 give 15.
                    counter.Color += counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.3", _printerDevice);
                    // Mono comes from row 3, and Total is read directly from row 4, so Total is
                    // not computed from Color plus Mono.
                    counter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.3.1.4", _printerDevice);
                }
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_Total)
                {
                    counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.1", _printerDevice);
                    counter.Color += counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.3", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.4.1.4", _printerDevice);
                }

                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_MediaPath031)
                {
                    // Each media-path type uses the same four-row layout under its own column:
                    // 209, 211, 210 or 212.
                    counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.1", _printerDevice);
                    counter.Color += counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.3", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.209.1.4", _printerDevice);
                }
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_MediaPath001)
                {
                    counter.Color = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.1", _printerDevice);
                    counter.Color += counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.3", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.211.1.4", _printerDevice);
                }
                
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Printer_MediaPath032)
                {
                    counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.1", _printerDevice);
                    counter.Color += counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.3", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.210.1.4", _printerDevice);
                }
                if (counter.Type == JalvaTec.tormeTro.Host.Business.Counters.CounterType.Copier_MediaPath008)
                {
                    counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.1", _printerDevice);
                    counter.Color += counter.Color = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.2", _printerDevice);
                    counter.Mono = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.3", _printerDevice);
                    counter.Total = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.212.1.4", _printerDevice);
                }
            }
        }

        public override void LoadSuppliesList()
        {
            JalvaTec.tormeTro.Host.Business.Supplies.Supply s = new JalvaTec.tormeTro.Host.Business.Supplies.Supply(JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TonerCartridge);
            // The description and level come from row 1 of two parallel columns, and the rows that
            // follow use rows 2 to 5 of the same columns.
            s.Description = SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.6.0.1.1", _printerDevice).ToString();
            s.StatusRemain = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.9.0.1.1", _printerDevice);
            // Level mirrors the value read into StatusRemain. MaxCapacity is always fixed at -2
            // instead of being read.
            s.Level = s.StatusRemain;
            s.MaxCapacity = -2;
            // Colorant names are assigned by row position, not read from the device.
            s.ColorantValue = "Black";
            Statistic.AddSupply(_printerDevice, s);

            JalvaTec.tormeTro.Host.Business.Supplies.Supply s2 = new JalvaTec.tormeTro.Host.Business.Supplies.Supply(JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TonerCartridge);
            s2.Description = SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.6.0.1.2", _printerDevice).ToString();
            s2.StatusRemain = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.9.0.1.2", _printerDevice);
            s2.Level = s2.StatusRemain;
            s2.MaxCapacity = -2;
            s2.ColorantValue = "Cyan";
            Statistic.AddSupply(_printerDevice, s2);

            JalvaTec.tormeTro.Host.Business.Supplies.Supply s3 = new JalvaTec.tormeTro.Host.Business.Supplies.Supply(JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TonerCartridge);
            s3.Description = SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.6.0.1.3", _printerDevice).ToString();
            s3.StatusRemain = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.9.0.1.3", _printerDevice);
            s3.Level = s3.StatusRemain;
            s3.MaxCapacity = -2;
            s3.ColorantValue = "Magenta";
            Statistic.AddSupply(_printerDevice, s3);

            JalvaTec.tormeTro.Host.Business.Supplies.Supply s4 = new JalvaTec.tormeTro.Host.Business.Supplies.Supply(JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.TonerCartridge);
            s4.Description = SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.6.0.1.4", _printerDevice).ToString();
            s4.StatusRemain = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.9.0.1.4", _printerDevice);
            s4.Level = s4.StatusRemain;
            s4.MaxCapacity = -2;
            s4.ColorantValue = "Yellow";
            Statistic.AddSupply(_printerDevice, s4);

            // The fifth row is typed Other with colorant NoApply, while the four above are toner
            // cartridges.
            JalvaTec.tormeTro.Host.Business.Supplies.Supply s5 = new JalvaTec.tormeTro.Host.Business.Supplies.Supply(JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Other);
            s5.Description = SnmpHelper.GetResponse(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.6.0.1.5", _printerDevice).ToString();
            s5.StatusRemain = SnmpHelper.GetResponseInt32(@".1.3.6.1.4.1.11.2.3.9.4.2.2.11.1.1.9.0.1.5", _printerDevice);
            s5.Level = s5.StatusRemain;
            s5.MaxCapacity = -2;
            s5.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, s5);
        }

        /// <summary>
        /// These overrides set the capability flags to constants. The device is never queried, so
        /// every unit of this model reports the same capabilities.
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
            // Duplex is the only flag fixed to false.
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
