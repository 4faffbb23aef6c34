using System;
using System.Collections.Generic;
using System.Threading;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.Business.Integrations
{
    /// <summary>
    /// Runs the integration plug-ins (the <see cref="IWorker"/>s: Cypress and generic jobs) every
    /// NPL consolidation interval, so the print logs they write to WorkFolder\Logs\FilesToSend go
    /// out with the next NPL upload. The host service starts it with its timers and stops it on
    /// stop. Each run builds the workers again, so settings changed in the administration take
    /// effect without a restart; a failing worker is traced and the others still run.
    /// </summary>
    public class IntegrationsRunner : IDisposable
    {
        private readonly TraceHelper _trace = new TraceHelper("Integrations");
        private readonly object _sync = new object();
        private Timer _timer;

        public void Start()
        {
            TimeSpan interval = TimeSpan.FromMinutes(SendFileSettings.NplConsolitationInterval);
            _timer = new Timer(state => Process(), null, interval, interval);
        }

        public void Stop()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// One run of every plug-in; a run still going when the next is due makes that one skip.
        /// </summary>
        public void Process()
        {
            if (!Monitor.TryEnter(_sync))
                return;
            try
            {
                foreach (Func<IWorker> createWorker in Workers())
                {
                    try
                    {
                        createWorker().Process();
                    }
                    catch (Exception e)
                    {
                        _trace.Write("Falha ao processar integração: " + e);
                    }
                }
            }
            finally
            {
                Monitor.Exit(_sync);
            }
        }

        private static IEnumerable<Func<IWorker>> Workers()
        {
            yield return () => new ErpCypress();
            yield return () => new GenericJobs();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
