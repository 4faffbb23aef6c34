/*
 * Maps a consolidated printer device to its main device by storing the two integer device IDs.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrinterDeviceConsolidation
    /// </summary>
    public class PrinterDeviceConsolidation
    {

        #region    Class Variables

        private int _printerDeviceConsolidatedID;
        /// <summary>
        /// Main device ID; both IDs start at zero, and nothing here stops them from being equal or
        /// refers to the PrinterDevice objects themselves.
        /// </summary>
        private int _printerDeviceMainID;
        #endregion

        #region    Public Properties

        /// <summary>
        /// PrinterdeviceconsolidatedID property identification.
        /// </summary>
        public int PrinterDeviceConsolidatedID
        {
            get { return _printerDeviceConsolidatedID; }
            set { _printerDeviceConsolidatedID = value; }
        }

        /// <summary>
        /// Printerdevicemainid property.
        /// </summary>
        public int PrinterDeviceMainID
        {
            get { return _printerDeviceMainID; }
            set { _printerDeviceMainID = value; }
        }
        #endregion
    }
}
