using System.Diagnostics;

namespace JalvaTec.tormeTro.Common.ActivitiesEventLog
{
    class HostAccessEventLog
    {
        #region Properties

        private static object _objectLock = new object();
        private static EventLog _log;

        /// <summary>Retorna o log de eventos da aplicacao</summary>
        public static EventLog AuthenticationInstance()
        {
            lock (_objectLock)
            {
                // The source check and creation run once per process; later calls reuse the cached
                // EventLog.
                if (_log == null)
                {
                    // Verifica se o source existe
                    if (!EventLog.SourceExists("tormeTro Host Access"))
                    {
                        // Registers the source under the "JalvaTec" log, not Application.
                        EventSourceCreationData eventSourceCreationData = new EventSourceCreationData("tormeTro Host Access", "JalvaTec");
                        EventLog.CreateEventSource(eventSourceCreationData);
                    }

                    _log = new EventLog();
                    _log.Source = "tormeTro Host Access";
                }
                return _log;
            }
        }

        #endregion Properties
    }
}
