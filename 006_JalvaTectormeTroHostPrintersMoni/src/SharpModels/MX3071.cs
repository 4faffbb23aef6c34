/*
 * Describes a set of copier models for a printer monitor, with one SharpStatistics subclass per
 * model. Each instance is bound to one PrinterDevice when it is built, and it overrides only the
 * members where that model departs from the inherited behaviour. The capability overrides write
 * fixed IsCopier, IsFax, IsColor, IsDuplex or IsScan flags onto the device and never query it. The
 * counter overrides either hand off to SharpDefaultEngine, or read model-specific SNMP values into
 * Counter objects and pass each one to Statistic.AddCounter in a fixed order. MX3071 also reads a
 * firmware string and appends a hand-built supplies list, and MX4110N reuses MX3100N's counters
 * before adding its own.
 */
using System;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// The Copier MX-3071
    /// </summary>
    internal class MX3071 : SharpStatistics
    {
        /// <summary>
        /// Keeps the device in the inherited _printerDevice field. Every override below reads SNMP
        /// values through it or writes flags onto it, so each method dereferences this field.
        /// </summary>
        public MX3071(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Despite the Get prefix, this returns nothing and asks the device nothing. The flag is
        /// fixed for the model, so MX3071 always marks the device as a copier.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        /// <summary>
        /// Fixed value: MX3071 always marks the device as fax-capable. This differs from MX3110N,
        /// MX3640N and MX4140N, which set the same flag to false.
        /// </summary>
        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        /// <summary>
        /// Fixed colour flag; no SNMP read is made.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        /// <summary>
        /// Fixed duplex flag. Scan capability is not overridden for this model, so GetIsScan comes
        /// from SharpStatistics.
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Both stores the firmware string on the device and returns it, so callers and the device
        /// see the same value after a successful read.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                // Any exception here lands in the catch below and yields an empty string. This
                // includes GetResponse returning null, which makes ToString throw. In that case
                // FirmwareVersion is not assigned and keeps whatever it held before.
                _printerDevice.FirmwareVersion = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.15.1.1.6.1.1", _printerDevice).ToString();
                // Returns the value just stored rather than re-reading it, so the result matches
                // the device property exactly.
                return _printerDevice.FirmwareVersion;
            }
            catch { return string.Empty; }
        }

        /// <summary>
        /// Appends seventeen entries after the base list. Each pairs a description column (.6.1.N)
        /// with a value column (.8.1.N) under the same trailing index N. None of these reads is
        /// guarded, so one failing SNMP call or null response stops the method partway through. The
        /// exception then propagates and the entries added up to that point stay in SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Runs first so the base entries come before the MX3071-specific ones that follow.
            // Nothing in this method removes entries; it only adds.
            base.LoadSuppliesList();

            // Index 5 is read only for its description. No value column is read, so StatusRemain,
            // MaxCapacity and Level all hold the fixed -2, and ColorantValue is left at whatever a
            // new Supply defaults to.
            var supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString(),
                StatusRemain = -2,
                MaxCapacity = -2,
                Level = -2,
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.WasteToner,
            };
            _printerDevice.SuppliesList.Add(supply);

            // Indices 7 to 10 are the Toner entries, in the order cyan, magenta, yellow, black.
            // Each takes StatusRemain from .8.1.N with the same N as its description, while
            // MaxCapacity stays at the fixed -2.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.7", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.7", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "cyan",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Toner,
            };
            // Level is copied after construction because an object initializer cannot read a
            // property of the object it is still building. As a result Level always equals
            // StatusRemain; for example, a read of 45 gives 45 in both.
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.8", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "magenta",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Toner,
            };
            // Same pattern for magenta at index 8: StatusRemain is read, then mirrored into Level
            // before the entry is added.
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.9", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "yellow",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Toner,
            };
            // Yellow at index 9 follows the same read-then-mirror order.
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.10", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "black",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Toner,
            };
            // Black at index 10 closes the Toner group. Indices 11 to 15 are not read by this
            // method.
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Indices 16 to 24, skipping 21, are non-colour parts, so ColorantValue is the literal
            // "NoApply". Their SupplyType is chosen per index; 16 and 17 both map to Other.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.16", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.16", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Other,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.17", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.17", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.Other,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Index 18 maps to PaperWaste, with the same read and mirror steps as the toner
            // entries.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.18", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.18", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.PaperWaste,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Index 19 maps to PanSensorCleaner. Index 23 below maps to the same type, so the list
            // holds two entries of this type that only their descriptions tell apart.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.19", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.19", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.PanSensorCleaner,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Index 20 maps to PhotoConductor.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.20", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.20", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.PhotoConductor,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Index 22 follows index 20 directly, so index 21 is never queried. Its entry is typed
            // ResidualTonerBelt.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.22", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.22", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.ResidualTonerBelt,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Second PanSensorCleaner entry, this one read from index 23.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.23", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.23", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.PanSensorCleaner,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Index 24 maps to CleanerRollerOrPad and is the last "NoApply" entry.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.24", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.24", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "NoApply",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.CleanerRollerOrPad,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            // Indices 25 to 28 repeat the cyan, magenta, yellow, black order as InkCartridge
            // entries. Each colour name therefore appears twice in the list, once with type Toner
            // and once with type InkCartridge.
            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.25", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.25", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "cyan",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.InkCartridge,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.26", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.26", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "magenta",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.InkCartridge,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.27", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.27", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "yellow",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.InkCartridge,
            };
            supply.Level = supply.StatusRemain;
            _printerDevice.SuppliesList.Add(supply);

            supply = new JalvaTec.tormeTro.Host.Business.Supplies.Supply
            {
                Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.28", _printerDevice).ToString(),
                StatusRemain = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.28", PrinterDevice),
                MaxCapacity = -2,
                ColorantValue = "black",
                Type = JalvaTec.tormeTro.Host.Business.Supplies.SupplyType.InkCartridge,
            };
            supply.Level = supply.StatusRemain;
            // After this final Add the list holds the base entries, then MX3071's entries in index
            // order 5, 7 to 10, 16 to 20, and 22 to 28.
            _printerDevice.SuppliesList.Add(supply);
        }

        /// <summary>
        /// Counters come entirely from SharpDefaultEngine, which is given the same device object.
        /// No model-specific counter is added here.
        /// </summary>
        public override void LoadCountersList()
        {
            var sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }
    }

    /// <summary>
    /// The MX-3100N
    /// </summary>
    public class MX3100N : SharpStatistics
    {
        /// <summary>
        /// Unlike its sibling models this class is public. MX4110N builds an instance of it
        /// directly to reuse its counter logic.
        /// </summary>
        public MX3100N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Adds six counters in a fixed order: CountersBw, All, CopyJobs, Images, PrintEngine and
        /// NoPagesCollated. Each is passed to Statistic.AddCounter as soon as it is filled. The
        /// variable is reassigned to a new Counter every time, so no Counter object goes to
        /// AddCounter twice.
        /// </summary>
        public override void LoadCountersList()
        {
            // Totals
            var counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.CountersBw);
            // OIDGeneral is an inherited member. Only Total is set on this counter, so Mono and
            // Color keep whatever a new Counter starts with.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // BlackWhite
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.All);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // Total is derived as the sum of the two reads, not read from the device; for example,
            // Mono 1200 and Color 300 give Total 1500.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Copy Jobs
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.CopyJobs);
            // For CopyJobs, Total is read directly rather than summed, so it need not equal Mono
            // plus Color. MX3570N and MX4100N compute it instead.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            // Color accumulates three reads (columns 63, 64 and 80) onto whatever the new Counter
            // already holds. For example, starting from 0, reads of 10, 5 and 2 leave Color at 17.
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // ** Paper Used **
            // Images
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Images);
            // Only Total is filled for Images; Mono and Color stay at their initial values.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.PrintEngine);
            // PrintEngine reads the .5.5 group, and its Total is derived from the two reads like
            // the All counter above.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.NoPagesCollated);
            // The first attempt reads columns 50, 51 and 53 of the .10.4 group into Total, Mono
            // and Color respectively.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);

            // A Total of zero or below triggers a second attempt against the .8.4 group. That
            // attempt overwrites all three fields, including a Mono or Color that the first
            // attempt returned as non-zero.
            if (counter.Total <= 0) // Tornado
            {
                // If the fallback Total is also zero or below, it is kept as read; there is no
                // third attempt.
                counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.50", _printerDevice);
                counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.51", _printerDevice);
                counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.53", _printerDevice);
            }

            // Exactly one NoPagesCollated counter is added, whichever branch supplied its values.
            Statistic.AddCounter(_printerDevice, counter);
        }
    }

    /// <summary>
    /// The MX-3110N
    /// </summary>
    internal class MX3110N : SharpStatistics
    {
        /// <summary>
        /// Binds the model to its device through the inherited field; the overrides below depend on
        /// it.
        /// </summary>
        public MX3110N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Counters are left wholly to SharpDefaultEngine, which is built on the same device
        /// object.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }

        /// <summary>
        /// Adds nothing beyond the base call, so supplies behave exactly as in SharpStatistics.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// This model's capabilities are fixed: copier, colour, duplex and scan are true, and fax
        /// is false.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            // Sets false explicitly rather than relying on the inherited getter.
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        /// <summary>
        /// Overrides GetIsScan, which MX3071 leaves to the base class.
        /// </summary>
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }

    /// <summary>
    /// The MX-3501N
    /// </summary>
    internal class MX3501N : SharpStatistics
    {
        /// <summary>
        /// Stores the device; only counters and duplex differ from SharpStatistics for this model.
        /// </summary>
        public MX3501N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Delegates counters to SharpDefaultEngine on the same device.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }

        /// <summary>
        /// Only duplex is overridden, so the copier, fax, colour and scan flags come from the
        /// inherited getters.
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
    }

    /// <summary>
    /// The MX-3570N
    /// </summary>
    internal class MX3570N : SharpStatistics
    {
        /// <summary>
        /// Stores the device for the counter reads below.
        /// </summary>
        public MX3570N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Adds nine counters in order: CountersBw, All, Images, CopyJobs, ScanImages,
        /// FaxScanNetwork, PrintEngine, ScanPages and ScanSheets. Unlike MX3100N, no fallback group
        /// is tried, and CopyJobs has its Total computed rather than read.
        /// </summary>
        public override void LoadCountersList()
        {
            // Totals
            var counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.CountersBw);
            // Only Total is set on this counter, from the inherited OIDGeneral.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // BlackWhite
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.All);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            // Derived total, for example 800 + 200 = 1000.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Images
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Images);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copy Jobs
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.CopyJobs);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            // Color starts from the new Counter's value and gains the reads from columns 63, 64
            // and 80 in turn.
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            // Total is computed only after all three Color reads; for example, Mono 40 and Color
            // 17 give 57.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Scans
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.ScanImages);
            // ScanImages reads the .12.4 group, the same group MX4100N uses for its
            // NoPagesCollated counter.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.12.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.12.4.53", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Fax/Scan Network
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.FaxScanNetwork);
            // A single value fills Total, leaving Mono and Color at their initial values.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.6.4.70", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Printage
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.PrintEngine);
            // Same PrintEngine reads and sum as MX3100N and MX4100N.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Copy | Scans (Pages)
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.ScanPages);
            // For ScanPages, Color is column 53 plus column 54 of the .8.4 group; for example, 20
            // + 6 = 26 before Mono is added into Total.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.53", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.54", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Copy | Scans (Sheets)
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.ScanSheets);
            // Reads the same three OIDs as the ScanPages counter above, so ScanSheets gets the
            // same numbers under a different CounterType. It differs only if the device's values
            // change between the two sets of calls.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.53", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.54", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Adds nothing beyond the base call, so supplies behave as in SharpStatistics.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }

    /// <summary>
    /// The MX-3610N
    /// </summary>
    internal class MX3610N : SharpStatistics
    {
        /// <summary>
        /// Stores the device; like MX3501N, only counters and duplex are overridden.
        /// </summary>
        public MX3610N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Delegates counters to SharpDefaultEngine on the same device.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }

        /// <summary>
        /// Only duplex is fixed here; the other capability flags come from the inherited getters.
        /// </summary>
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }
    }

    /// <summary>
    /// The MX-3640N
    /// </summary>
    internal class MX3640N : SharpStatistics
    {
        /// <summary>
        /// Stores the device used by the delegated counters and the fixed flags.
        /// </summary>
        public MX3640N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Counters come from SharpDefaultEngine, built on the same device object.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }

        /// <summary>
        /// Same fixed capability set as MX3110N and MX4140N: copier, colour, duplex and scan on,
        /// fax off.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            // Explicit false rather than the inherited result.
            _printerDevice.IsFax = false;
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

    /// <summary>
    /// The MX-4100N
    /// </summary>
    internal class MX4100N : SharpStatistics
    {
        /// <summary>
        /// Stores the device for the counter reads below.
        /// </summary>
        public MX4100N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Adds eight counters in order: CountersBw, All, Images, CopyJobs, PrintJobs,
        /// TotalPrinted, NoPagesCollated and PrintEngine.
        /// </summary>
        public override void LoadCountersList()
        {
            // Totals
            var counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.CountersBw);
            // Only Total is set, from the inherited OIDGeneral.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);            
            Statistic.AddCounter(_printerDevice, counter);

            // BlackWhite
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.All);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Images
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.Images);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copy Jobs
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.CopyJobs);
            // CopyJobs is built as in MX3570N: Color accumulates three reads and Total is their
            // sum with Mono.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color = counter.Color + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Logical Printing Jobs
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.PrintJobs);
            // Reads one value, column 61 of the .10.4 group, into Total only. TotalPrinted below
            // reads columns 50, 51 and 53 of the same group.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.61", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Total Printed                        
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.TotalPrinted);
            // Total is read, not summed, so it need not equal Mono plus Color. Unlike MX3100N's
            // read of these OIDs, no fallback to another group applies when it is zero.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Copy | Scans Used
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.NoPagesCollated);
            // Here NoPagesCollated comes from the .12.4 group with a summed Total, whereas MX3100N
            // fills the same CounterType from the .10.4 or .8.4 group.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.12.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.12.4.53", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Printage
            counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.PrintEngine);
            // Same PrintEngine reads and summed Total as the other models in this file.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);            
        }

        /// <summary>
        /// Adds nothing beyond the base call.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }

    /// <summary>
    /// The MX-4110N
    /// </summary>
    internal class MX4110N : SharpStatistics
    {
        /// <summary>
        /// Stores the device; the MX3100N created in LoadCountersList is given this same object.
        /// </summary>
        public MX4110N(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Counters only; supplies and capability flags come from SharpStatistics.
        /// </summary>
        public override void LoadCountersList()
        {
            // Base On the MX-3100N
            MX3100N m = new MX3100N(_printerDevice);
            m.LoadCountersList();

            //Scan sessions
            var counter = new JalvaTec.tormeTro.Host.Business.Counters.Counter(JalvaTec.tormeTro.Host.Business.Counters.CounterType.ScanSessions);
            // ScanSessions reads columns 61 and 63 of the .5.4 group and sums them into Total; for
            // example, 30 + 12 = 42.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.4.63", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }
    }

    /// <summary>
    /// The MX-4140N
    /// </summary>
    internal class MX4140N : SharpStatistics
    {
        /// <summary>
        /// Stores the device used by the delegated counters and the fixed flags.
        /// </summary>
        public MX4140N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Counters come from SharpDefaultEngine on the same device.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }

        /// <summary>
        /// Adds nothing beyond the base call.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// Same fixed capability set as MX3110N: copier, colour, duplex and scan on, fax off.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            // Explicit false rather than the inherited result.
            _printerDevice.IsFax = false;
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

    /// <summary>
    /// The MX-4170N
    /// </summary>
    internal class MX4170N : SharpStatistics
    {
        /// <summary>
        /// Stores the device; only counters and supplies are overridden, so capability flags come
        /// from SharpStatistics.
        /// </summary>
        public MX4170N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        /// <summary>
        /// Counters come from SharpDefaultEngine on the same device.
        /// </summary>
        public override void LoadCountersList()
        {
            SharpDefaultEngine sde = new SharpDefaultEngine(_printerDevice);
            sde.LoadCountersList();
        }

        /// <summary>
        /// Adds nothing beyond the base call, so supplies match SharpStatistics.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
