/*
 * Handles host registration and authentication against the 360 identity API, and reads the API
 * versions it supports. Register sends the host's unique key and machine name and returns a
 * HostSecret holding the secret key and client ID. GenerateToken sends that same pair to get an
 * access token, so a host registers before it authenticates. GetVersions asks the
 * supported-versions endpoint and falls back to the plain versions endpoint only when the first
 * one answers HTTP 404.
 */
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Commands;
using System;
using System.Collections.Generic;
using tormeTro.Host.Domain.ResultModule;
using System.Net;

namespace JalvaTec.tormeTro.Host._360.Infra.Framework._360ApiHelper
{
    public class IdentityApiService : IIdentityApiService
    {
        private readonly IdentityApi _identityApi;

        public IdentityApiService(IdentityApi identityApi)
        {
            _identityApi = identityApi;
        }

        public HostSecret Register(string uniqueKey, string machineName)
        {
            var registerCommand = new RegisterCommand
            {
                UniqueKey = uniqueKey,
                MachineName = machineName
            };

            var registerModel = _identityApi.Register(registerCommand);

            return new HostSecret
            {
                SecretKey = registerModel.SecretKey,
                ClientId = registerModel.ClientId
            };
        }

        public Identity GenerateToken(HostSecret hostSecret)
        {
            var authenticationCommand = new AuthenticationCommand
            {
                SecretKey = hostSecret.SecretKey,
                ClientId = hostSecret.ClientId
            };

            var authenticationModel = _identityApi.GenerateToken(authenticationCommand);

            // ExpirationDate comes from the local clock at the moment the response is handled. For
            // example, an ExpiresIn of 3600 gives one hour after that moment, in local time.
            return new Identity
            {
                AccessToken = authenticationModel.AccessToken,
                ExpirationDate = DateTime.Now.AddSeconds(authenticationModel.ExpiresIn),
                TokenType = authenticationModel.TokenType
            };
        }

        public List<string> GetVersions()
        {
            // Result.Run captures a thrown exception as a failure instead of letting it escape, so
            // the failure can be inspected before choosing the fallback.
            var result = Result.Run(() => _identityApi.GetSupportedVersions());
            if (result.IsFailure)
            {
                // The check walks from the failure's inner exception to a WebException and then to
                // an HttpWebResponse. If any link in that chain is missing, the null-conditional
                // chain yields null, which is not NotFound, so the original failure is rethrown.
                if (((result.Failure?.InnerException as WebException)?.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotFound)
                {
                    var resultGetVersion = Result.Run(() => _identityApi.GetVersions());
                    if (resultGetVersion.IsSuccess)
                    {
                        return new List<string>(resultGetVersion.Success.Versions);
                    }
                    // If the fallback also fails, its own failure is thrown, not the first one.
                    throw resultGetVersion.Failure;
                }
                else
                {
                    throw result.Failure;
                }
            }

            return new List<string>(result.Success.Versions);
        }
    }
}
