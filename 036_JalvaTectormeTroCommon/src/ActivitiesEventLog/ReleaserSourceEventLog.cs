using System.Diagnostics;

namespace JalvaTec.tormeTro.Common.ActivitiesEventLog
{
    class ReleaserSourceEventLog
    {
        #region Properties

        private static EventLog _log;
        private static object _objectLock = new object();

        /// <summary>Retorna o log de eventos da aplicacao</summary>
        public static EventLog ReleaserInstance()
        {
            lock (_objectLock)
            {
                // The source check and creation run once per process; later calls reuse the cached
                // EventLog.
                if (_log == null)
                {
                    // Verifica se o source existe
                    if (!EventLog.SourceExists("tormeTro Releaser"))
                    {
                        // Registers the source under the "JalvaTec" log, not Application.
                        EventSourceCreationData eventSourceCreationData = new EventSourceCreationData("tormeTro Releaser", "JalvaTec");
                        EventLog.CreateEventSource(eventSourceCreationData);
                    }

                    _log = new EventLog();
                    _log.Source = "tormeTro Releaser";
                }
                return _log;
            }
        }

        #endregion Properties
    }
}
