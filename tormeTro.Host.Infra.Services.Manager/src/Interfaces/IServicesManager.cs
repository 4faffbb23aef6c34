namespace tormeTro.Host.Infra.Services.Manager.Interfaces
{
    /// <summary>
    /// Controls the product's Windows services by service name (e.g. "tormeTro.Host").
    /// </summary>
    public interface IServicesManager
    {
        /// <summary>
        /// False only for a service whose start type is Disabled.
        /// </summary>
        bool IsEnabled(string serviceName);

        /// <summary>
        /// Sets the start type to Automatic.
        /// </summary>
        void Enable(string serviceName);

        /// <summary>
        /// Sets the start type to Disabled; a running service keeps running.
        /// </summary>
        void Disable(string serviceName);

        void Start(string serviceName, int timeoutMilliseconds);

        void Stop(string serviceName, int timeoutMilliseconds);
    }
}
