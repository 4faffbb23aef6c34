namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PolicyMember
    /// </summary>
    public class PolicyMember
    {
        #region Properties

        /// <summary>
        /// A member holds both a numeric ObjectID and a PrinterDevice reference; nothing keeps the
        /// two consistent.
        /// </summary>
        private int _policyMemberID;
        /// <summary>
        /// The Policy and PrinterDevice references start null until assigned.
        /// </summary>
        private Policy _policy;
        private int _objectID;
        private PrinterDevice _printerDevice;
        /// <summary>
        /// PolicyMemberType is a bare int with no check.
        /// </summary>
        private int _policyMemberType;

        #endregion

        #region Public Properties

        /// <summary>
        /// PolicyMemberID property identification.
        /// </summary>
        public int PolicyMemberID
        {
            get { return _policyMemberID; }
            set { _policyMemberID = value; }
        }

        /// <summary>
        /// Policy object property.
        /// </summary>
        public Policy Policy
        {
            get { return _policy; }
            set { _policy = value; }
        }

        /// <summary>
        /// ObjectID property.
        /// </summary>
        public int ObjectID
        {
            get { return _objectID; }
            set { _objectID = value; }
        }

        /// <summary>
        /// PrinterDevice object property.
        /// </summary>
        public PrinterDevice PrinterDevice
        {
            get { return _printerDevice; }
            set { _printerDevice = value; }
        }

        /// <summary>
        /// Member type property.
        /// </summary>
        public int PolicyMemberType
        {
            get { return _policyMemberType; }
            set { _policyMemberType = value; }
        }


        #endregion

    }
}
