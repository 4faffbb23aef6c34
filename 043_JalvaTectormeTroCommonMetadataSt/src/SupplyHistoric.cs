/*
 * Plain data holder for one supply entry inside a SupplyReading's SuppliesHistorics list, with
 * setters that store values unchecked. StatusPercent and MaxCapacity are left at 0 by the
 * constructor, and no range is enforced on either. DataEx starts null rather than as an empty
 * list, unlike the lists in PrinterDevice and SupplyReading, so code reading it must test for null
 * before iterating.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Common.Metadata.EventLogs2;

namespace JalvaTec.tormeTro.Common.Metadata.StatusLogs6
{
    /// <summary>
    /// The state of one supply in a reading. Text fields start empty, the colour as None and the
    /// unit as pages.
    /// </summary>
    public class SupplyHistoric
    {
        private string _supplyType;
        private ColorTypes.Types _supplyColorType;
        private string _serialNumber;
        /// <summary>
        /// Any int is accepted here; nothing limits it to 0–100.
        /// </summary>
        private int _statusPercent;
        private string _modelName;
        /// <summary>
        /// Stays 0 until set; with pages as the starting unit this is read as a page count unless
        /// SupplyUnitType is changed.
        /// </summary>
        private int _maxCapacity;
        private string _partNumber;
        private string _clientControlID;
        private UnitTypes.Types _supplyUnitType;
        private List<DataExField> _dataEx;

        public SupplyHistoric()
        {
            _supplyType = string.Empty;
            _supplyColorType = ColorTypes.Types.None;
            _serialNumber = string.Empty;
            _modelName = string.Empty;
            _partNumber = string.Empty;
            _clientControlID = string.Empty;
            _supplyUnitType = UnitTypes.Types.pgs;
            // Null is assigned on purpose and matches the field's default, so a new instance has
            // no extra-data list at all until one is set.
            _dataEx = null;
        }

        /// <summary>
        /// The SupplyTypes.Types member name, e.g. "Toner".
        /// </summary>
        public string SupplyType
        {
            get { return _supplyType; }
            set { _supplyType = value; }
        }

        /// <summary>
        /// Written under the tag SupplyColor.
        /// </summary>
        public ColorTypes.Types SupplyColorType
        {
            get { return _supplyColorType; }
            set { _supplyColorType = value; }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { _serialNumber = value; }
        }

        public int StatusPercent
        {
            get { return _statusPercent; }
            set { _statusPercent = value; }
        }

        public string ModelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }

        public int MaxCapacity
        {
            get { return _maxCapacity; }
            set { _maxCapacity = value; }
        }

        public string PartNumber
        {
            get { return _partNumber; }
            set { _partNumber = value; }
        }

        public string ClientControlID
        {
            get { return _clientControlID; }
            set { _clientControlID = value; }
        }

        /// <summary>
        /// Written under the tag SupplyUnit.
        /// </summary>
        public UnitTypes.Types SupplyUnitType
        {
            get { return _supplyUnitType; }
            set { _supplyUnitType = value; }
        }

        /// <summary>
        /// May return null, both on a new instance and after a caller assigns null.
        /// </summary>
        public List<DataExField> DataEx
        {
            get { return _dataEx; }
            set { _dataEx = value; }
        }
    }
}
