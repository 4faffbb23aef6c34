using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Common.Metadata.EventLogs2
{
    /// <summary>
    /// One printer event. Which of the two dates is written depends on EventStatus: Closed keeps
    /// the resolved date, Open the start date and Historic both. DataEx stays null until a field
    /// is added, and XMLManager then writes no DataEx element.
    /// </summary>
    public class EventItem
    {
        private int _rfcCode;                   //Numérico. Tamanho máximo: 10 caracteres
        private DateTime _startedDateTime;
        private DateTime _resolvedDateTime;
        private EventsStatus _eventStatus;
        private int _trainingLevel;
        private int _severityLevel;
        private int _unit;
        private string _additionalInfo;
        private string _errorResourceString;
        private List<DataExField> _dataEx;

        public EventItem()
        {
            _rfcCode = 0;
            _startedDateTime = DateTime.MinValue;
            _resolvedDateTime = DateTime.MinValue;
            _eventStatus = EventsStatus.Open;
            _trainingLevel = 0;
            _severityLevel = 0;
            _unit = 0;
            _additionalInfo = string.Empty;
            _errorResourceString = string.Empty;
            _dataEx = null;
        }

        public int RFCCode
        {
            get { return _rfcCode; }
            set { _rfcCode = value; }
        }

        /// <summary>
        /// Data em que o evento se tornou aberto (ou Não Resolvido).
        /// </summary>
        public DateTime StartedDateTime
        {
            get { return _startedDateTime; }
            set { _startedDateTime = value; }
        }

        /// <summary>
        /// Data em que o evento se tornou fechado (ou Resolvido).
        /// </summary>
        public DateTime ResolvedDateTime
        {
            get { return _resolvedDateTime; }
            set { _resolvedDateTime = value; }
        }

        public EventsStatus EventStatus
        {
            get { return _eventStatus; }
            set { _eventStatus = value; }
        }

        public int TrainingLevel
        {
            get { return _trainingLevel; }
            set { _trainingLevel = value; }
        }

        public int SeverityLevel
        {
            get { return _severityLevel; }
            set { _severityLevel = value; }
        }

        public int Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }

        /// <summary>
        /// Written as it is, with no escaping, so it must already be XML-safe text.
        /// </summary>
        public string AdditionalInfo
        {
            get { return _additionalInfo; }
            set { _additionalInfo = value; }
        }

        public string ErrorResourceString
        {
            get { return _errorResourceString; }
            set { _errorResourceString = value; }
        }

        public List<DataExField> DataEx
        {
            get { return _dataEx; }
            set { _dataEx = value; }
        }
    }
}
