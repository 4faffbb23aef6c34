/*
 * Pairs a control name with an integer value under its own row ID, as a mutable object whose
 * fields start at zero and null.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents ControlUpdate
    /// </summary>
    public class ControlUpdate
    {

        #region Class Variables

        private int _controlUpdateId;
        private string _controlIdName;
        /// <summary>
        /// Integer value tied to ControlIdName; it starts at zero, so an unset instance cannot be
        /// told apart from a stored zero.
        /// </summary>
        private int _value;

        #endregion

        #region Public Properties

        /// <summary>
        /// ControlUpdateId property identification.
        /// </summary>
        public int ControlUpdateId
        {
            get { return _controlUpdateId; }
            set { _controlUpdateId = value; }
        }

        /// <summary>
        /// ControlIdName property.
        /// </summary>
        public string ControlIdName
        {
            get { return _controlIdName; }
            set { _controlIdName = value; }
        }

        /// <summary>
        /// Value property.
        /// </summary>
        public int Value
        {
            get { return _value; }
            set { _value = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Empty constructor; all three fields keep their defaults, the two integers at zero and
        /// the name at null.
        /// </summary>
        public ControlUpdate()
            : base()
        {
        }

        #endregion

    }
}
