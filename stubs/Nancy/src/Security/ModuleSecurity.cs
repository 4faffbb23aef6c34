// Stand-in for Nancy 2.x (Nancy.Security): the module security hooks.
using Nancy.Bootstrapper;

namespace Nancy.Security
{
    public static class ModuleSecurity
    {
        /// <summary>
        /// Refuses (403) every request to the module that does not come over HTTPS.
        /// </summary>
        public static void RequiresHttps(this INancyModule module)
        {
            module.Before.AddItemToEndOfPipeline(ctx =>
                ctx.Request.Url.IsSecure ? null : new Response { StatusCode = HttpStatusCode.Forbidden });
        }
    }
}
