/*
 * Wraps the identity endpoints of the sync-host API: registration, token generation and the two
 * version lists. Each method serializes its command to JSON where it has one, sends the request
 * through the one client held by the instance, and deserializes the reply into a model. That
 * client carries the EnterpriseKey header set at construction. The SecretKey and ClientId that
 * Register returns are the same pair of fields that GenerateToken sends. Any failure in a call, in
 * transport or in parsing, goes to WebExceptionHandler, and the exception it returns is thrown.
 */
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Commands;
using JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule.Models;
using JalvaTec.tormeTro.Host.Domain.Exceptions;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using System;
using System.Text;
using JsonHelper = JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization.JsonHelper;

namespace JalvaTec.tormeTro.Host._360.Infra.Data._360Api.IdentityModule
{
    public class IdentityApi
    {
        #region - Constructors -

        private readonly string _serverDC;

        private readonly CustomWebClient _webClient;

        /// <summary>
        /// serverAddress is put directly in front of each relative path with no separator added, so
        /// it must end with a slash. The EnterpriseKey header is added once here and is sent with
        /// every request from this instance.
        /// </summary>
        public IdentityApi(string serverAddress, string enterpriseKey)
        {
            _serverDC = serverAddress;
            _webClient = new CustomWebClient();
            _webClient.Headers.Add("EnterpriseKey", enterpriseKey);
        }
        #endregion

        public virtual RegisterModel Register(RegisterCommand registerCommand)
        {
            try
            {
                var serializedRegisterCommand = JsonHelper.Serialize(registerCommand);
                // Set on the shared client before every call, so the body and the reply are read
                // as UTF-8 whichever method ran before.
                _webClient.Encoding = Encoding.UTF8;
                var response = _webClient.ExecutePOSTOperation(_serverDC + "sync-host-api/api/v1/register", serializedRegisterCommand);
                return JsonHelper.Deserialize<RegisterModel>(response);
            }
            catch (Exception e)
            {
                // Catching Exception sends serialization and deserialization errors through the
                // same handler as network errors. The handler's result is thrown, not returned.
                throw WebExceptionHandler.GetHandledApiException<IdentityException>(e, "Identity", "Register");
            }
        }

        public virtual AuthenticationModel GenerateToken(AuthenticationCommand generateTokenCommand)
        {
            try
            {
                var serializedGenerateTokenCommand = JsonHelper.Serialize(generateTokenCommand);
                _webClient.Encoding = Encoding.UTF8;
                var response = _webClient.ExecutePOSTOperation(_serverDC + "sync-host-api/api/v1/token",
                                                               serializedGenerateTokenCommand);
                return JsonHelper.Deserialize<AuthenticationModel>(response);
            }
            catch (Exception e)
            {
                throw WebExceptionHandler.GetHandledApiException<IdentityException>(e, "Identity", "GenerateToken");
            }
        }

        public virtual VersionModel GetVersions()
        {
            try
            {
                _webClient.Encoding = Encoding.UTF8;
                var response = _webClient.ExecuteGETOperation(_serverDC + "sync-host-api/api/versions");
                return JsonHelper.Deserialize<VersionModel>(response);
            }
            catch (Exception e)
            {
                throw WebExceptionHandler.GetHandledApiException<IdentityException>(e, "Identity", "GetVersion");
            }
        }

        public virtual VersionModel GetSupportedVersions()
        {
            try
            {
                _webClient.Encoding = Encoding.UTF8;
                var response = _webClient.ExecuteGETOperation(_serverDC + "sync-host-api/api/supported-versions");
                return JsonHelper.Deserialize<VersionModel>(response);
            }
            catch (Exception e)
            {
                throw WebExceptionHandler.GetHandledApiException<IdentityException>(e, "Identity", "GetSupportedVersions");
            }
        }
    }
}
