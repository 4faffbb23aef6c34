/*
 * A named setting stored as a name and value pair of strings under an integer ID.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents Parameters
    /// </summary>
    public class Parameters
    {
        #region Properties

        private int _parametersId;
        private string _name;
        /// <summary>
        /// The value is kept as text whatever the setting's type, so readers convert it themselves
        /// and must handle null, which is the starting value.
        /// </summary>
        private string _value;

        #endregion

        #region Public Properties

        /// <summary>
        /// ParametersID property identification.
        /// </summary>
        public int ParametersID
        {
            get { return _parametersId; }
            set { _parametersId = value; }
        }

        /// <summary>
        /// Name property.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// Value property.
        /// </summary>
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Empty constructor; the ID starts at zero and both strings at null.
        /// </summary>
        public Parameters()
            : base()
        {
        }


        #endregion

    }
}
