/*
 * Names one print quality under an integer ID; the lowercase n in PrintQualityname is part of the
 * public name, so callers must use that exact spelling.
 */
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils;

namespace JalvaTec.tormeTro.Host.Cache.Business
{
    /// <summary>
    /// This class represents PrintQualities
    /// </summary>
    public class PrintQualities
    {

        #region    Class Variables

        private int _printQualityID;
        private string _printQualityname;
        #endregion

        #region    Public Properties

        /// <summary>
        /// PrintqualityID property identification.
        /// </summary>
        public int PrintQualityID
        {
            get { return _printQualityID; }
            set { _printQualityID = value; }
        }

        /// <summary>
        /// Printqualityname property.
        /// </summary>
        public string PrintQualityname
        {
            get { return _printQualityname; }
            set { _printQualityname = value; }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Empty constructor; the ID starts at zero and the name at null.
        /// </summary>
        public PrintQualities()
            : base()
        {
        }

        #endregion

    }
}
