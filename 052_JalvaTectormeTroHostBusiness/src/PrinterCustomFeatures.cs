/*
 * Holds two per-printer boolean options, each a plain get and set over a private field, so both
 * are false in a new instance.
 */
namespace JalvaTec.tormeTro.Host.Business
{
    public class PrinterCustomFeatures
    {
        private bool _isRicohAlternativeOid;
        private bool _enableTrace;

        public bool IsRicohAlternativeOid
        {
            get
            {
                return _isRicohAlternativeOid;
            }
            set
            {
                _isRicohAlternativeOid = value;
            }
        }
        public bool EnableTrace
        {
            get
            {
                return _enableTrace;
            }
            set
            {
                _enableTrace = value;
            }
        }
    }
}
