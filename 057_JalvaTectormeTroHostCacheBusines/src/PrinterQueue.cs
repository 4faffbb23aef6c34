/*
 * Describes one printer queue on a machine: its name, driver, port, share name, an integer type
 * and a key value, linked to a PrinterDevice object and to a machine by integer ID. A removed flag
 * lets a queue be flagged as removed while the object is still held.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrinterQueue
    /// </summary>
    public class PrinterQueue
    {
        #region Properties

        private int _printerQueueID;
        /// <summary>
        /// Device behind the queue, held by reference and null until set.
        /// </summary>
        private PrinterDevice _printerDevice;
        /// <summary>
        /// The machine is referenced by ID only, unlike the device, so resolving it to a Machine
        /// object is up to the caller.
        /// </summary>
        private int _machineID;
        private int _typeID;
        private string _name;
        private string _driver;
        private string _port;
        private string _shareName;
        /// <summary>
        /// Backing field for KeyIdentification; the field and property names differ in spelling, so
        /// a search for one will not find the other.
        /// </summary>
        private int _keyIndentification;
        /// <summary>
        /// Starts false, so a new queue reads as not removed.
        /// </summary>
        private bool _removed;

        #endregion

        #region Public Properties

        /// <summary>
        /// PrinterQueueID property identification.
        /// </summary>
        public int PrinterQueueID
        {
            get { return _printerQueueID; }
            set { _printerQueueID = value; }
        }

        public PrinterDevice PrinterDevice
        {
            get { return _printerDevice; }
            set { _printerDevice = value; }
        }

        public int MachineID
        {
            get { return _machineID; }
            set { _machineID = value; }
        }

        public int TypeID
        {
            get { return _typeID; }
            set { _typeID = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Driver
        {
            get { return _driver; }
            set { _driver = value; }
        }

        public string Port
        {
            get { return _port; }
            set { _port = value; }
        }

        public string ShareName
        {
            get { return _shareName; }
            set { _shareName = value; }
        }

        public int KeyIdentification
        {
            get { return _keyIndentification; }
            set { _keyIndentification = value; }
        }

        public bool Removed
        {
            get { return _removed; }
            set { _removed = value; }
        }

        #endregion
    }
}
