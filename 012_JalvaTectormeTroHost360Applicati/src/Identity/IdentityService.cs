/*
 * Manages the host's identity with the Identity API through three parameters in the host database:
 * a unique key, a secret and a token. RegisterHost creates the unique key if it is missing. It
 * then registers that key with the machine name and stores the serialized reply as the secret,
 * both in the database and in the host registry. RecoverSecret copies the registry value back when
 * the database copy is blank. GenerateToken, reached from CreateToken and UpdateToken, needs a
 * stored secret and stores the serialized token reply, which GetToken reads back as an Identity to
 * return its access token. ClearIdentityData blanks all three parameters and the registry copy, so
 * registration has to run again before another token can be generated.
 */
using JalvaTec.Core.Globalization;
using JalvaTec.tormeTro.Host._360.Domain.IdentityModule;
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Security;
using JalvaTec.tormeTro.Host.Infra.Framework.DataUtils.Serialization;
using JalvaTec.tormeTro.Host.Infra.Framework.EnvironmentSettings;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host._360.Application.Identity
{
    public class IdentityService : IIdentityService
    {
        private readonly IIdentityApiService _identityApiService;
        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private readonly Logger _logger;

        public IdentityService(IIdentityApiService identityApiService, IHostUnitOfWorkFactory hostUnitOfWorkFactory)
        {
            _identityApiService = identityApiService;
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            _logger = Logger.GetLogger(LogType.Portal360);
        }

        #region IIdentityService Members

        /// <summary>
        /// Atualiza o secret e verifica se o secret está salvo no banco de dados
        /// </summary>
        public void RegisterHost()
        {
            _logger.Info("Iniciando registro do tormeTro Host no Identity do Portal360.");
            
            _logger.Debug("Verificando existência do secret");
            var secretParam = _hostUnitOfWorkFactory.Create()
                                            .Parameters.Retrieve(ParameterType.HostSecret);

            // Registration runs only when no secret is stored; a host that already has one does
            // nothing here and never calls the Identity API.
            if (string.IsNullOrWhiteSpace(secretParam.ParameterValue))
            {
                _logger.Debug("Buscando UniqueKey no banco de dados.");
                var uniqueKey = string.Empty;
                // The unique key is created once and then kept: a blank key is generated and
                // committed before use, so later registrations reuse the same key until
                // ClearIdentityData blanks it.
                using (var uow = _hostUnitOfWorkFactory.Create())
                {
                    var uniqueKeyParam = uow.Parameters.Retrieve(ParameterType.HostUniqueKey);
                    if (string.IsNullOrWhiteSpace(uniqueKeyParam.ParameterValue))
                    {
                        uniqueKeyParam.ParameterValue = GenerateUniqueKey();
                        uow.Parameters.Save(uniqueKeyParam);
                        uow.Commit();
                    }

                    uniqueKey = uniqueKeyParam.ParameterValue;
                }

                _logger.Debug("Buscando nome da máquina.");
                var hostMachineName = EnvironmentUtils.GetMachineName();
                _logger.DebugFormat("nome da máquina encontrada: {0}", hostMachineName);

                _logger.Debug("Gerando secret.");
                // The Register reply is stored as JSON text, and GenerateToken later deserializes
                // this same text into a HostSecret.
                var secret = JsonHelper.Serialize(_identityApiService.Register(uniqueKey, hostMachineName));

                using (var uow = _hostUnitOfWorkFactory.Create())
                {
                    _logger.Debug("Gravando secret no banco de dados.");
                    // The parameter is read again inside this new unit of work rather than reusing
                    // the instance loaded earlier; this fresh instance is the one saved and then
                    // written to the registry.
                    secretParam = uow.Parameters.Retrieve(ParameterType.HostSecret);
                    secretParam.ParameterValue = secret;
                    uow.Parameters.Save(secretParam);
                    uow.Commit();
                }

                _logger.Debug("Gravando secret no registro.");
                // The registry copy is what RecoverSecret reads back when the database value is
                // blank.
                EnvironmentUtils.WriteHostRegistry(secretParam.ParameterName, secretParam.ParameterValue);

                _logger.Info("Registro do secret concluído.");
            }
        }

        /// <summary>
        /// Cria um token caso ele não esteja salvo no banco de dados
        /// </summary>
        public void CreateToken()
        {
            _logger.Info("Iniciando processo de criação do token");

            _logger.Debug("Buscando Token no banco de dados");
            var tokenParam = _hostUnitOfWorkFactory.Create()
                                            .Parameters.Retrieve(ParameterType.HostIdentityToken);

            // A token is generated only when none is stored, and an existing token is kept as it
            // is; UpdateToken is the call that always replaces it.
            if (string.IsNullOrWhiteSpace(tokenParam.ParameterValue))
            {
                GenerateToken();
            }
        }

        /// <summary>
        /// Gera novo token e atualiza no banco de dados
        /// </summary>
        public void UpdateToken()
        {
            _logger.Info("Iniciando processo de atualização do token");
            // Unlike CreateToken, this replaces the stored token every time, and it throws
            // IdentityUnauthorizedException when no secret is stored.
            GenerateToken();
        }

        public void RecoverSecret()
        {
            using (var uow = _hostUnitOfWorkFactory.Create())
            {
                var secretParam = uow.Parameters.Retrieve(ParameterType.HostSecret);
                // The database value wins when it is not blank, so the registry is read only to
                // fill a blank secret; after ClearIdentityData the registry holds an empty value,
                // so the secret stays blank.
                if (string.IsNullOrWhiteSpace(secretParam.ParameterValue))
                {
                    var secretRegistry = EnvironmentUtils.ReadHostRegistry(secretParam.ParameterName);
                    secretParam.ParameterValue = secretRegistry;
                    uow.Parameters.Save(secretParam);
                    uow.Commit();
                }
            }
        }

        public string GetToken()
        {
            _logger.Info("Buscando token no banco de dados");
            var token = _hostUnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.HostIdentityToken).ParameterValue;
            // A blank stored token gives an empty string instead of a deserialization attempt;
            // otherwise the JSON stored by GenerateToken is read as an Identity and only its
            // AccessToken is returned.
            if (!string.IsNullOrWhiteSpace(token))
            {
                var identity = JsonHelper.Deserialize<JalvaTec.tormeTro.Host._360.Domain.IdentityModule.Identity>(token);
                return identity.AccessToken;
            }

            return string.Empty;
        }

        /// <summary>
        /// Limpa as informações de secret e token salvas no banco de dados
        /// </summary>
        public void ClearIdentityData()
        {
            _logger.Debug("Limpando secret e Token.");
            Parameter secretParameter;

            // All three blanked values are saved in one commit. The secret parameter is declared
            // outside the block so that its name and now-empty value can be written to the
            // registry after the commit.
            using (var uow = _hostUnitOfWorkFactory.Create())
            {
                var tokenParameter = uow.Parameters.Retrieve(ParameterType.HostIdentityToken);
                tokenParameter.ParameterValue = string.Empty;

                secretParameter = uow.Parameters.Retrieve(ParameterType.HostSecret);
                secretParameter.ParameterValue = string.Empty;

                var uniqueKey = uow.Parameters.Retrieve(ParameterType.HostUniqueKey);
                uniqueKey.ParameterValue = string.Empty;

                uow.Parameters.Save(tokenParameter);
                uow.Parameters.Save(secretParameter);
                uow.Parameters.Save(uniqueKey);

                uow.Commit();
            }

            EnvironmentUtils.WriteHostRegistry(secretParameter.ParameterName, secretParameter.ParameterValue);
        }

        /// <summary>
        /// Checa se o Identity responde
        /// </summary>
        public bool IsWorking()
        {
            // The Identity service counts as responding when it reports at least one version; an
            // empty list gives false, and an exception from the call is not caught here.
            return _identityApiService.GetVersions().Any();
        }

        /// <summary>
        /// Busca a versão do Identity
        /// </summary>
        public JalvaTec.tormeTro.Host._360.Domain.VersionsModule.ApiVersion GetApiVersion()
        {
            var versions = _identityApiService.GetVersions();
            // Starts at 0 and ORs in each version string that parses as an ApiVersion, so the
            // result combines every recognised version. Strings that do not parse are skipped, and
            // if none parse the result stays 0.
            JalvaTec.tormeTro.Host._360.Domain.VersionsModule.ApiVersion outVersion = 0;
            foreach (var version in versions)
            {
                if (Enum.TryParse(version, out JalvaTec.tormeTro.Host._360.Domain.VersionsModule.ApiVersion enumOut))
                {
                    outVersion = outVersion | enumOut;
                }
            }

            return outVersion;
        }

        #endregion

        /// <summary>
        /// Gera novo Token e envia para o Identity assim como atualiza banco de dados
        /// </summary>
        private void GenerateToken()
        {
            _logger.Debug("Buscando secret no banco de dados.");
            var secret = _hostUnitOfWorkFactory.Create().Parameters.Retrieve(ParameterType.HostSecret).ParameterValue;

            // A blank secret means the host is not registered or was cleared, so no token request
            // is made; CreateToken and UpdateToken both pass this exception on to their callers.
            if (string.IsNullOrWhiteSpace(secret))
            {
                throw new IdentityUnauthorizedException("tormeTro Host is not registered on authorization server.");
            }

            // This text is the JSON that RegisterHost stored from the Register reply.
            var secretModel = JsonHelper.Deserialize<HostSecret>(secret);

            _logger.Debug("Gerando token.");
            // The reply is stored as serialized JSON, and GetToken later deserializes it as an
            // Identity to read its AccessToken.
            var token = JsonHelper.Serialize(_identityApiService.GenerateToken(secretModel));

            _logger.Debug("Gravando token no banco de dados.");
            using (var uow = _hostUnitOfWorkFactory.Create())
            {
                var tokenParam = uow.Parameters.Retrieve(ParameterType.HostIdentityToken);
                tokenParam.ParameterValue = token;
                uow.Parameters.Save(tokenParam);
                uow.Commit();
            }

            _logger.Info("Geração do token concluída.");
        }

        private string GenerateUniqueKey()
        {
            // Builds the key from Settings.HostUniqueKey and the current UTC time to the
            // millisecond, joined by a "¬" separator, and AES-encrypts the result, so keys
            // generated at different times differ.
            var machineName = Settings.HostUniqueKey;
            var actualDate = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ");

            return AesCryptography.Encrypt(machineName + "¬" + actualDate); 
        }
    }
}
