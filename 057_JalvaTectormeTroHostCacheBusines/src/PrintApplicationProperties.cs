/*
 * One matching rule for a print application: a search string, the two boolean flags BeginNameFind
 * and EndNameFind, and an integer rule type, tied to its application by PrintApplicationID.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrintApplicationsProperties
    /// </summary>
    public class PrintApplicationProperties
    {

        #region    Class Variables

        private int _printApplicationPropertiesID;
        private int _printApplicationID;
        /// <summary>
        /// Search text that starts null; the class applies no matching itself, so how it is
        /// compared depends entirely on the code that reads it together with the flags below.
        /// </summary>
        private string _findString;
        /// <summary>
        /// The two flags are independent booleans, so all four combinations, including both true
        /// and both false, can be stored.
        /// </summary>
        private bool _beginNameFind;
        private bool _endNameFind;
        /// <summary>
        /// Integer rule type with no range check here; zero is its starting value.
        /// </summary>
        private int _ruleType;

        #endregion

        #region    Public Properties

        /// <summary>
        /// PrintapplicationspropertiesID property identification.
        /// </summary>
        public int PrintApplicationPropertiesID
        {
            get { return _printApplicationPropertiesID; }
            set { _printApplicationPropertiesID = value; }
        }

        public int RuleType
        {
            get { return _ruleType; }
            set { _ruleType = value; }
        }

        /// <summary>
        /// Printapplicationid property.
        /// </summary>
        public int PrintApplicationID
        {
            get { return _printApplicationID; }
            set { _printApplicationID = value; }
        }

        /// <summary>
        /// Findstring property.
        /// </summary>
        public string FindString
        {
            get { return _findString; }
            set { _findString = value; }
        }

        /// <summary>
        /// Beginnamefind property.
        /// </summary>
        public bool BeginNameFind
        {
            get { return _beginNameFind; }
            set { _beginNameFind = value; }
        }

        /// <summary>
        /// Endnamefind property.
        /// </summary>
        public bool EndNameFind
        {
            get { return _endNameFind; }
            set { _endNameFind = value; }
        }
        #endregion
    }
}
