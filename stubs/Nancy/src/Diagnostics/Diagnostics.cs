// Stand-in for Nancy 2.x (Nancy.Diagnostics): the per-request trace log that modules write to
// (Context.Trace.TraceLog.WriteLog) and the diagnostics settings of the environment.
using System;
using System.Text;
using Nancy.Configuration;

namespace Nancy.Diagnostics
{
    public interface ITraceLog
    {
        void WriteLog(Action<StringBuilder> logDelegate);
    }

    /// <summary>
    /// Collects the lines written during one request.
    /// </summary>
    public class DefaultTraceLog : ITraceLog
    {
        private readonly StringBuilder _log = new StringBuilder();

        public void WriteLog(Action<StringBuilder> logDelegate)
        {
            lock (_log)
            {
                logDelegate(_log);
            }
        }

        public override string ToString()
        {
            lock (_log)
            {
                return _log.ToString();
            }
        }
    }

    public interface IRequestTrace
    {
        string Method { get; set; }

        Url RequestUrl { get; set; }

        string ResponseContentType { get; set; }

        HttpStatusCode StatusCode { get; set; }

        ITraceLog TraceLog { get; }
    }

    public class DefaultRequestTrace : IRequestTrace
    {
        public DefaultRequestTrace()
        {
            TraceLog = new DefaultTraceLog();
        }

        public string Method { get; set; }

        public Url RequestUrl { get; set; }

        public string ResponseContentType { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public ITraceLog TraceLog { get; private set; }
    }

    /// <summary>
    /// Settings of Nancy's diagnostics dashboard. The stand-in keeps them in the environment; it
    /// serves no dashboard.
    /// </summary>
    public class DiagnosticsConfiguration
    {
        public DiagnosticsConfiguration(bool enabled, string password, string path, string cookieName, int slidingTimeout)
        {
            Enabled = enabled;
            Password = password;
            Path = path ?? "/_Nancy";
            CookieName = cookieName ?? "__ncd";
            SlidingTimeout = slidingTimeout;
        }

        public bool Enabled { get; private set; }

        public string Password { get; private set; }

        public string Path { get; private set; }

        public string CookieName { get; private set; }

        public int SlidingTimeout { get; private set; }
    }

    public static class DiagnosticsConfigurationExtensions
    {
        public static void Diagnostics(this INancyEnvironment environment, string password, string path = null, string cookieName = null,
            int slidingTimeout = 15)
        {
            environment.Diagnostics(!string.IsNullOrWhiteSpace(password), password, path, cookieName, slidingTimeout);
        }

        public static void Diagnostics(this INancyEnvironment environment, bool enabled, string password, string path = null,
            string cookieName = null, int slidingTimeout = 15)
        {
            environment.AddValue(new DiagnosticsConfiguration(enabled, password, path, cookieName, slidingTimeout));
        }
    }
}
