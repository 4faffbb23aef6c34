/*
 * Describes one print application by ID and name, with a list of PrintApplicationProperties
 * entries attached.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrintApplications
    /// </summary>
    public class PrintApplication
    {

        #region    Class Variables

        private int _printApplicationID;
        private string _printApplicationName;
        /// <summary>
        /// Rule entries for this application; the list starts null, and each entry carries its own
        /// PrintApplicationID, which this class does not check against its own ID.
        /// </summary>
        private List<PrintApplicationProperties> _properties;
        #endregion

        #region    Public Properties

        /// <summary>
        /// Printapplicationid property identification.
        /// </summary>
        public int PrintApplicationID
        {
            get { return _printApplicationID; }
            set { _printApplicationID = value; }
        }

        /// <summary>
        /// Printapplicationname property.
        /// </summary>
        public string PrintApplicationName
        {
            get { return _printApplicationName; }
            set { _printApplicationName = value; }
        }

        public List<PrintApplicationProperties> Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
        #endregion
    }
}
