/*
 * One POST route that passes the uploaded file or body, as text, to ICertificateService and
 * returns its result as the response. The service is resolved from the IoC singleton on each call.
 */
using Nancy;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.DS.SyncApi.Utils;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;

namespace JalvaTec.tormeTro.Host.DS.SyncApi.Modules
{
    public class CertificateModule : NancyModule
    {
        public CertificateModule() : base("/JalvaTec/tormeTro/Host/Certificates")
        {
            Post("Install/", parameters =>
            {
                // The value is a string despite the variable name, because GetRawPostContent
                // converts bytes to text.
                var certificateBytes = NancyUtils.GetRawPostContent(Request);

                return IoC.GetInstance()
                    .Get<ICertificateService>()
                    .InstallCertificate(certificateBytes);
            });
        }
    }
}
