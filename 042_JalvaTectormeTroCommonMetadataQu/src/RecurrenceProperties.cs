/*
 * Holds the recurrence settings for a quota file: interval quantity and unit, when recurrence
 * happens, an attempt count and an override flag. QuoteManager fills it from the
 * RecurrenceProperties element when RecurrenceEnabled is true and writes every field back in Save.
 */
using System;

namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2
{
    public class RecurrenceProperties
    {
        #region private variables
        private Int32 _refreshIntervalQuantity;
        private IntervalUnits _refreshIntervalUnity;
        /// <summary>
        /// Free text, copied to and from the file without any parsing.
        /// </summary>
        private String _whenRecurrenceHappens;
        private Int32 _attempsRecurrenceHappens;
        private Boolean _isOverrideValue;
        #endregion
        #region peoperties
        public Int32 RefreshIntervalQuantity {
            get { return _refreshIntervalQuantity; }
            set { _refreshIntervalQuantity = value; }
        }

        public IntervalUnits RefreshIntervalUnity {
            get { return _refreshIntervalUnity; }
            set { _refreshIntervalUnity = value; }
        }

        public String WhenRecurrenceHappens {
            get { return _whenRecurrenceHappens; }
            set { _whenRecurrenceHappens = value; }
        }

        public Int32 AttempsRecurrenceHappens {
            get { return _attempsRecurrenceHappens; }
            set { _attempsRecurrenceHappens = value; }
        }

        public Boolean IsOverrideValue
        {
            get { return _isOverrideValue; }
            set { _isOverrideValue = value; }
        }
        #endregion
        #region constructors
        /// <summary>
        /// Construtor default
        /// </summary>
        public RecurrenceProperties()
        {
            // Starts with zero counts, the None unit and empty text. IsOverrideValue keeps the
            // default false because it is not set here.
            _attempsRecurrenceHappens = 0;
            _refreshIntervalQuantity = 0;
            _refreshIntervalUnity = IntervalUnits.None;
            _whenRecurrenceHappens = String.Empty;
        }
        #endregion
    }
}
