using System.Collections.Generic;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    /// <summary>
    /// What every counter of a status log carries: its type name and optional extra fields. DataEx
    /// stays null until a field is added, and no DataEx element is written then.
    /// </summary>
    public abstract class BaseCounter
    {
        private string _counterType;
        private List<DataExField> _dataEx;

        protected BaseCounter()
        {
            _counterType = string.Empty;
            _dataEx = null;
        }

        /// <summary>
        /// The counter type name, e.g. "Total" or "Copy". It is written and read as text.
        /// </summary>
        public string CounterType
        {
            get { return _counterType; }
            set { _counterType = value; }
        }

        public List<DataExField> DataEx
        {
            get { return _dataEx; }
            set { _dataEx = value; }
        }
    }

    /// <summary>
    /// A page counter read from a printer, with its total, colour and black parts.
    /// </summary>
    public class Counter : BaseCounter
    {
        private int _counterNumber;
        private int _counterNumberColor;
        private int _counterNumberBlack;

        public int CounterNumber
        {
            get { return _counterNumber; }
            set { _counterNumber = value; }
        }

        public int CounterNumberColor
        {
            get { return _counterNumberColor; }
            set { _counterNumberColor = value; }
        }

        public int CounterNumberBlack
        {
            get { return _counterNumberBlack; }
            set { _counterNumberBlack = value; }
        }
    }

    /// <summary>
    /// A counter kept in another unit than pages (square metres or millilitres).
    /// </summary>
    public class OtherCounter : BaseCounter
    {
        private UnitTypes.Types _counterUnitType;
        private int _counterNumber;

        public OtherCounter()
        {
            _counterUnitType = UnitTypes.Types.pgs;
        }

        /// <summary>
        /// Written under the tag CounterUnit.
        /// </summary>
        public UnitTypes.Types CounterUnitType
        {
            get { return _counterUnitType; }
            set { _counterUnitType = value; }
        }

        public int CounterNumber
        {
            get { return _counterNumber; }
            set { _counterNumber = value; }
        }
    }
}
