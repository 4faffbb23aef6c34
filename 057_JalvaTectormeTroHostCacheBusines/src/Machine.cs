/*
 * Identifies one machine by numeric ID, a strong-name string, a machine name and up to two IP
 * address strings, as plain properties with no validation or parsing.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents Machine
    /// </summary>
    public class Machine
    {
        #region Properties

        private int _machineID;
        private string _strongName;
        private string _machineName;
        /// <summary>
        /// Addresses are kept as raw strings rather than parsed address types, so any format, an
        /// empty string or null is accepted and passed through unchanged.
        /// </summary>
        private string _ipAddress01;
        private string _ipAddress02;

        #endregion

        #region Public Properties

        /// <summary>
        /// MachineID property identification.
        /// </summary>
        public int MachineID
        {
            get { return _machineID; }
            set { _machineID = value; }
        }

        /// <summary>
        /// StrongName property.
        /// </summary>
        public string StrongName
        {
            get { return _strongName; }
            set { _strongName = value; }
        }

        /// <summary>
        /// Machine Name Property
        /// </summary>
        public string MachineName
        {
            get { return _machineName; }
            set { _machineName = value; }
        }

        public string IPAddress01
        {
            get { return _ipAddress01; }
            set { _ipAddress01 = value; }
        }

        public string IPAddress02
        {
            get { return _ipAddress02; }
            set { _ipAddress02 = value; }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Empty constructor; the ID starts at zero and all four strings at null, so code that
        /// reads the addresses must allow for a missing second one.
        /// </summary>
        public Machine()
            : base()
        {
        }


        #endregion

    }
}
