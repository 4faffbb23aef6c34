/*
 * Describes one policy: its ID, name, job type, integer policy type and enabled flag, together
 * with a list of behavior parameters and one message object. The list and the message are held by
 * reference and start null, so a Policy built with new has no parameters or message until the
 * caller assigns them.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents Policy
    /// </summary>
    public class Policy
    {
        #region Properties

        private int _policyID;
        private string _policyName;
        private int _jobTypeID;
        private int _policyType;
        /// <summary>
        /// Backing field for the PolicyBehaviorParameter property; it holds the whole list, and the
        /// getter returns that same list, so adding items through the getter changes this policy.
        /// </summary>
        private List<PolicyBehaviorParameter> _policyBehaviorParameterID;
        private PolicyMessage _policyMessageID;
        /// <summary>
        /// Enabled starts false, so a newly created policy reads as disabled until set.
        /// </summary>
        private bool _enabled;

        #endregion

        #region Public Properties

        /// <summary>
        /// PolicyID property identification.
        /// </summary>
        public int PolicyID
        {
            get { return _policyID; }
            set { _policyID = value; }
        }

        /// <summary>
        /// PolicyName property.
        /// </summary>
        public string PolicyName
        {
            get { return _policyName; }
            set { _policyName = value; }
        }

        /// <summary>
        /// JobTypeID property.
        /// </summary>
        public int JobTypeID
        {
            get { return _jobTypeID; }
            set { _jobTypeID = value; }
        }

        public int PolicyType
        {
            get { return _policyType; }
            set { _policyType = value; }
        }
        /// <summary>
        /// PolicyBehaviorParameter object property.
        /// </summary>
        public List<PolicyBehaviorParameter> PolicyBehaviorParameter
        {
            get { return _policyBehaviorParameterID; }
            set { _policyBehaviorParameterID = value; }
        }

        /// <summary>
        /// PolicyMessage object property.
        /// </summary>
        public PolicyMessage PolicyMessage
        {
            get { return _policyMessageID; }
            set { _policyMessageID = value; }
        }

        /// <summary>
        /// Enabled property.
        /// </summary>
        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        #endregion
        
    }
}
