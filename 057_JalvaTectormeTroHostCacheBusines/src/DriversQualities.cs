/*
 * Links a printer driver, by ID and name, to an integer draft-quality value; the fields start at
 * zero and null.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents DriversQualities
    /// </summary>
    public class DriversQualities
    {

        #region    Class Variables

        private int _driverID;
        private string _driverName;
        /// <summary>
        /// Integer draft-quality setting for the driver; the class gives it no range, so its valid
        /// values are set by whoever reads it.
        /// </summary>
        private int _draftQuality;
        #endregion

        #region    Public Properties

        /// <summary>
        /// DriverID property identification.
        /// </summary>
        public int DriverID
        {
            get { return _driverID; }
            set { _driverID = value; }
        }

        /// <summary>
        /// DriverName property.
        /// </summary>
        public string DriverName
        {
            get { return _driverName; }
            set { _driverName = value; }
        }

        /// <summary>
        /// DraftQuality property.
        /// </summary>
        public int DraftQuality
        {
            get { return _draftQuality; }
            set { _draftQuality = value; }
        }


        #endregion

    }
}
