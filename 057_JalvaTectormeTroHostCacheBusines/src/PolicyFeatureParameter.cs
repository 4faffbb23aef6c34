/*
 * One feature condition of a policy: a feature ID, a compare type, an operator type, a text value
 * and an order position, linked to its Policy by reference. Unlike PolicyBehaviorParameter, which
 * stores only the policy's integer ID, this class holds the Policy object itself, null until set.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PolicyFeatureParameter
    /// </summary>
    public class PolicyFeatureParameter
    {
        #region Properties

        private int _policyFeatureParameterID;
        private Policy _policy;
        private int _policyFeatureID;
        private int _policyCompareTypeID;
        /// <summary>
        /// The compared value is stored as text whatever the feature's type, so the reader has to
        /// convert it; it starts null.
        /// </summary>
        private string _value;
        private int _operatorType;
        /// <summary>
        /// Integer position of this parameter among others; nothing here sorts or checks for
        /// duplicates, so two parameters can share an order value.
        /// </summary>
        private int _order;
        #endregion

        #region Public Properties

        /// <summary>
        /// PolicyFeatureParameterID property identification.
        /// </summary>
        public int PolicyFeatureParameterID
        {
            get { return _policyFeatureParameterID; }
            set { _policyFeatureParameterID = value; }
        }

        /// <summary>
        /// Policy property.
        /// </summary>
        public Policy Policy
        {
            get { return _policy; }
            set { _policy = value; }
        }

        /// <summary>
        ///PolicyFeatureID .
        /// </summary>

        public int PolicyFeatureID
        {
            get { return _policyFeatureID; }
            set { _policyFeatureID = value; }
        }

        /// <summary>
        /// PolicyCompareTypeID .
        /// </summary>
        public int PolicyCompareTypeID
        {
            get { return _policyCompareTypeID; }
            set { _policyCompareTypeID = value; }
        }

        /// <summary>
        /// Value .
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }

        /// <summary>
        /// OperatorType .
        /// </summary>
        public int OperatorType
        {
            get { return _operatorType; }
            set { _operatorType = value; }
        }

        /// <summary>
        /// Order .
        /// </summary>
        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }

        #endregion

    }
}
