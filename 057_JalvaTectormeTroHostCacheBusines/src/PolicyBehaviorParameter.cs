/*
 * One behavior setting of a policy, linking a behavior ID and a parameter ID to an integer value
 * and carrying the owning policy's ID. Policy keeps a list of these, while the PolicyID here is a
 * plain integer rather than a reference back to that Policy object.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PolicyBehaviorParameter
    /// </summary>
    public class PolicyBehaviorParameter
    {
        #region Properties

        private int _policyBehaviorID;
        private int _policyBehaviorParameterID;
        /// <summary>
        /// The behavior value is an int, so any setting stored here has to fit an integer; it
        /// starts at zero.
        /// </summary>
        private int _policyBehaviorValue;
        private int _policyID;

        #endregion


        #region Public Properties

        /// <summary>
        /// PolicyBehaviorID property identification.
        /// </summary>
        public int PolicyBehaviorID
        {
            get { return _policyBehaviorID; }
            set { _policyBehaviorID = value; }
        }

        /// <summary>
        /// PolicyID property.
        /// </summary>
        public int PolicyID
        {
            get { return _policyID; }
            set { _policyID = value; }
        }

        /// <summary>
        /// PolicyBehaviorParameterID property.
        /// </summary>
        public int PolicyBehaviorParameterID
        {
            get { return _policyBehaviorParameterID; }
            set { _policyBehaviorParameterID = value; }
        }

        /// <summary>
        /// PolicyBehaviorValue property.
        /// </summary>
        public int PolicyBehaviorValue
        {
            get { return _policyBehaviorValue; }
            set { _policyBehaviorValue = value; }
        }
        #endregion
    }
}
