/*
 * Holds quota settings: an ID, an integer state and type, a shared flag, warning and block
 * messages, warning thresholds for overall and color values, default personal and corporative
 * quotas, prepaid-card options and an object type. Each member is plain storage with no checks,
 * and nothing here compares any balance against the thresholds.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents QuotaInfo
    /// </summary>
    public class QuotaInfo
    {

        #region    Class Variables

        private int _quotaInfoId;
        /// <summary>
        /// Integer state and type both start at zero; the class gives neither a range nor an enum,
        /// so their meaning is not fixed here.
        /// </summary>
        private int _quotaState;
        private int _quotasType;
        private bool _sharedQuotas;
        /// <summary>
        /// WarningMessage and WarnMessage are two separate strings backed by two separate fields;
        /// setting one does not change the other.
        /// </summary>
        private string _warningMessage;
        /// <summary>
        /// Decimal thresholds start at zero; ColorWarningValue is held apart from WarningValue so
        /// the two can differ.
        /// </summary>
        private decimal _warningValue;
        private string _blockMessage;
        private string _warnMessage;
        /// <summary>
        /// Default quotas are stored as strings rather than numbers, so callers parse them and must
        /// allow for null, the starting value.
        /// </summary>
        private string _defaultCorporativeQuota;
        private string _defaultPersonalQuota;
        /// <summary>
        /// Both prepaid-card flags start false, so a new instance allows no prepaid card until set.
        /// </summary>
        private bool _allowAddPrepaidCard;
        private bool _isCorporativePrepaidCard;
        private decimal _colorWarningValue;
        /// <summary>
        /// WarningEnabled is a separate flag from WarningValue; setting a non-zero threshold does
        /// not switch it on.
        /// </summary>
        private bool _warningEnabled;
        #endregion

        #region    Public Properties

        /// <summary>
        /// QuotainfoID property identification.
        /// </summary>
        public int QuotaInfoID
        {
            get { return _quotaInfoId; }
            set { _quotaInfoId = value; }
        }


        /// <summary>
        /// Quotasstate property.
        /// </summary>
        public int QuotasState
        {
            get { return _quotaState; }
            set { _quotaState = value; }
        }

        /// <summary>
        /// Quotastype property.
        /// </summary>
        public int QuotasType
        {
            get { return _quotasType; }
            set { _quotasType = value; }
        }

        /// <summary>
        /// Sharedquotas property.
        /// </summary>
        public bool SharedQuotas
        {
            get { return _sharedQuotas; }
            set { _sharedQuotas = value; }
        }

        /// <summary>
        /// Warningmessage property.
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
            set { _warningMessage = value; }
        }

        /// <summary>
        /// Warningvalue property.
        /// </summary>
        public decimal WarningValue
        {
            get { return _warningValue; }
            set { _warningValue = value; }
        }

        /// <summary>
        /// Colorwarningvalue property.
        /// </summary>
        public decimal ColorWarningValue
        {
            get { return _colorWarningValue; }
            set { _colorWarningValue = value; }
        }

        /// <summary>
        /// Blockmessage property.
        /// </summary>
        public string BlockMessage
        {
            get { return _blockMessage; }
            set { _blockMessage = value; }
        }

        /// <summary>
        /// Warnmessage property.
        /// </summary>
        public string WarnMessage
        {
            get { return _warnMessage; }
            set { _warnMessage = value; }
        }

        /// <summary>
        /// Defaultcorporativequota property.
        /// </summary>
        public string DefaultCorporativeQuota
        {
            get { return _defaultCorporativeQuota; }
            set { _defaultCorporativeQuota = value; }
        }
    

        /// <summary>
        /// Defaultpersonalquota property.
        /// </summary>
        public string DefaultPersonalQuota
        {
            get { return _defaultPersonalQuota; }
            set { _defaultPersonalQuota = value; }
        }

        /// <summary>
        /// WarningEnabled property.
        /// </summary>
        public bool WarningEnabled
        {
            get { return _warningEnabled; }
            set { _warningEnabled = value; }
        }

        /// <summary>
        /// AllowAddPrepaidCard property.
        /// </summary>
        public bool AllowAddPrepaidCard
        {
            get { return _allowAddPrepaidCard; }
            set { _allowAddPrepaidCard = value; }
        }

        /// <summary>
        /// IsCorporativePrepaidCard property.
        /// </summary>
        public bool IsCorporativePrepaidCard
        {
            get { return _isCorporativePrepaidCard; }
            set { _isCorporativePrepaidCard = value; }
        }

        /// <summary>
        /// Auto-property with no backing field among those above; it starts at the default value of
        /// the QuotaObjectTypes type.
        /// </summary>
        public QuotaObjectTypes QuotaObjectType { get; set; }
        #endregion

    }
}
