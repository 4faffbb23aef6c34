/*
 * Reports two values under /JalvaTec/tormeTro/Host/Status: a fixed API version string and the
 * product version from Settings.
 */
using Jalvatec.tormetro.Host.Cache.Polices.NancyService.Utils;
using Nancy;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using System;

namespace Jalvatec.tormetro.Host.Cache.Polices.NancyService
{
    public class StatusModule : NancyModule
    {
        public StatusModule() : base("/JalvaTec/tormeTro/Host/Status")
        {
            Get("Version", parameters =>
            {
                // Constant, independent of the product version returned by the route below.
                return "1.0.0";
            });
            Get("ProductVersion", parameters =>
            {
                return Settings.Version;
            });
        }
    }
}
