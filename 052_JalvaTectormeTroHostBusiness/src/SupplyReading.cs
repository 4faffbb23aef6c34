using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business.DataAccess;

namespace JalvaTec.tormeTro.Host.Business
{
    /// <summary>
    /// The supplies reading stored for a printer (a row of SuppliesReadings) with its supplies and
    /// the production counters at the time. An Id of 0 means nothing is stored yet.
    /// </summary>
    public class SupplyReading
    {
        public SupplyReading()
        {
            DateTimeRead = DateTime.MinValue;
            SuppliesHistorics = new List<SupplyHistoric>();
        }

        public int Id { get; set; }

        public int PrinterDeviceID { get; set; }

        public int CounterTotal { get; set; }

        public int CounterColor { get; set; }

        public DateTime DateTimeRead { get; set; }

        public List<SupplyHistoric> SuppliesHistorics { get; set; }

        /// <summary>
        /// The printer's stored reading with its supplies, or null when it has none.
        /// </summary>
        public static SupplyReading GetSuppliesReading(PrinterDevice printerDevice)
        {
            return new SuppliesReadingsDB().RetrieveLastRead(printerDevice.Id);
        }

        /// <summary>
        /// True when the new reading's supplies differ from the stored ones: another count, or a
        /// supply at the same position with another type, description, numbers, capacity, colour or
        /// remaining status.
        /// </summary>
        public bool AreThereDifs(SupplyReading newReading)
        {
            if (SuppliesHistorics.Count != newReading.SuppliesHistorics.Count)
                return true;

            for (int i = 0; i < SuppliesHistorics.Count; i++)
            {
                SupplyHistoric stored = SuppliesHistorics[i];
                SupplyHistoric read = newReading.SuppliesHistorics[i];

                if (stored.SupplyTypeID != read.SupplyTypeID
                    || stored.StatusRemain != read.StatusRemain
                    || stored.Capacity != read.Capacity
                    || stored.Description != read.Description
                    || stored.PartNumber != read.PartNumber
                    || stored.SerialNumber != read.SerialNumber
                    || stored.ColorValue != read.ColorValue
                    || stored.ClientControlID != read.ClientControlID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Replaces this stored reading by the new one: its counters, time and supplies. A reading
        /// not stored yet is inserted with its supplies.
        /// </summary>
        public void Update(SupplyReading newReading)
        {
            SuppliesReadingsDB suppliesReadingsDB = new SuppliesReadingsDB();

            PrinterDeviceID = newReading.PrinterDeviceID;
            CounterTotal = newReading.CounterTotal;
            CounterColor = newReading.CounterColor;
            DateTimeRead = newReading.DateTimeRead;
            SuppliesHistorics = newReading.SuppliesHistorics;

            if (Id == 0)
            {
                Id = suppliesReadingsDB.InsertReadingAndHistorics(this);
            }
            else
            {
                suppliesReadingsDB.Update(this);
                suppliesReadingsDB.DeleteAllSuppliesHistoric(this);

                SuppliesHistoricsDB suppliesHistoricsDB = new SuppliesHistoricsDB();
                foreach (SupplyHistoric supplyHistoric in SuppliesHistorics)
                {
                    supplyHistoric.ReadingID = Id;
                    supplyHistoric.Id = suppliesHistoricsDB.Insert(supplyHistoric);
                }
            }

            foreach (SupplyHistoric supplyHistoric in SuppliesHistorics)
                supplyHistoric.ReadingID = Id;
        }
    }
}
