/*
 * A named policy setting kept as a name and value pair of strings under an integer ID, with no
 * link to a specific Policy object.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PolicyParameter
    /// </summary>
    public class PolicyParameter
    {

        #region    Class Variables

        private int _policyParameterId;
        /// <summary>
        /// Name string that identifies the setting; the class does not enforce uniqueness, so two
        /// instances can carry the same name.
        /// </summary>
        private string _policyParameterName;
        /// <summary>
        /// Value is text regardless of the setting's type, so callers parse it and must allow for
        /// null, the starting value.
        /// </summary>
        private string _policyParameterValue;

        #endregion

        #region    Public Properties

        /// <summary>
        /// Policyparameterid property identification.
        /// </summary>
        public int PolicyParameterID
        {
            get { return _policyParameterId; }
            set { _policyParameterId = value; }
        }

        /// <summary>
        /// Policyparametername property.
        /// </summary>
        public string PolicyParameterName
        {
            get { return _policyParameterName; }
            set { _policyParameterName = value; }
        }

        /// <summary>
        /// Policyparametervalue property.
        /// </summary>
        public string PolicyParameterValue
        {
            get { return _policyParameterValue; }
            set { _policyParameterValue = value; }
        }


        #endregion

    }
}
