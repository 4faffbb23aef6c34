/*
 * Serves settings as JSON under /JalvaTec/tormeTro/Host/Settings: host install and server settings
 * come from a service resolved in the constructor, and quota settings come from the static
 * QuotasManager.
 */
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Nancy;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Cache.Policies.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class SettingsModule : NancyModule
    {
        private readonly IHostInstallSettingsService _hostInstallSettingsService;

        public SettingsModule() : base("/JalvaTec/tormeTro/Host/Settings")
        {
            _hostInstallSettingsService = IoC.GetInstance().Get<IHostInstallSettingsService>();
            // The route is relative, so the full path is
            // /JalvaTec/tormeTro/Host/Settings/HostInstallSettings; each request calls the service
            // again.
            Get("HostInstallSettings", parameters =>
            {
                return Response.AsJson(_hostInstallSettingsService.GetHostInstallSettings(), HttpStatusCode.OK);
            });
            Get("HostServerSettings", parameters =>
            {
                return Response.AsJson(_hostInstallSettingsService.GetHostServerSettings(), HttpStatusCode.OK);
            });

            Get("QuotasSettings", parameters =>
            {
                return Response.AsJson(QuotasManager.GetQuotaSettings(), HttpStatusCode.OK);
            });
        }
    }
}
