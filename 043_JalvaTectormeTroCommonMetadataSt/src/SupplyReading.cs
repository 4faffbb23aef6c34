using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    /// <summary>
    /// One reading of a printer's supplies, with the page totals taken at the same time. Id is the
    /// reading's key on the host and is not written to the file.
    /// </summary>
    public class SupplyReading
    {
        private int _id;
        private DateTime _dateTimeRead;
        private int _counterTotal;
        private int _counterColor;
        private List<SupplyHistoric> _suppliesHistorics;

        public SupplyReading()
        {
            _dateTimeRead = DateTime.MinValue;
            _suppliesHistorics = new List<SupplyHistoric>();
        }

        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public DateTime DateTimeRead
        {
            get { return _dateTimeRead; }
            set { _dateTimeRead = value; }
        }

        public int CounterTotal
        {
            get { return _counterTotal; }
            set { _counterTotal = value; }
        }

        public int CounterColor
        {
            get { return _counterColor; }
            set { _counterColor = value; }
        }

        public List<SupplyHistoric> SuppliesHistorics
        {
            get { return _suppliesHistorics; }
            set { _suppliesHistorics = value; }
        }
    }
}
