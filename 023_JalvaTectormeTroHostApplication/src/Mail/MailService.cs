/*
 * Reads mail-related parameters from the host database. Each public member opens its own unit of
 * work from the injected factory and disposes it before returning, so no unit of work outlives a
 * call. GetMailServerSettings fills a MailServerSettings object from seven parameters inside one
 * unit of work. It then writes most of those values to the MPS debug log.
 */
using JalvaTec.tormeTro.Host.Domain.Interfaces.Repositories;
using JalvaTec.tormeTro.Host.Domain.MailModule;
using JalvaTec.tormeTro.Host.Domain.ParametersModule;
using JalvaTec.tormeTro.Host.Infra.Framework.Logger;
using System;

namespace JalvaTec.tormeTro.Host.Application.Mail
{
    public class MailService : IMailService
    {
        #region Atributos

        private readonly IHostUnitOfWorkFactory _hostUnitOfWorkFactory;
        private readonly Logger _logger;

        #endregion Atributos

        #region Construtores

        public MailService(IHostUnitOfWorkFactory hostUnitOfWorkFactory)
        {
            _hostUnitOfWorkFactory = hostUnitOfWorkFactory;
            // The logger is fetched once per instance for the MPS log type and shared by every
            // later call.
            _logger = Logger.GetLogger(LogType.MPS);
        }

        #endregion Construtores

        /// <summary>
        /// Every read creates its own unit of work and disposes it. A stored value other than
        /// true/false text throws.
        /// </summary>
        public bool ScanFlowMailNotificationEnabled
        {
            get
            {
                using (IHostUnitOfWork unitOfWork = _hostUnitOfWorkFactory.Create())
                {
                    return Convert.ToBoolean(
                        unitOfWork.Parameters.Retrieve(ParameterType.ScanFlowMailNotificationEnabled)
                            .ParameterValue);
                }
            }
        }

        public MailServerSettings GetMailServerSettings()
        {
            _logger.Debug("Buscando configurações do servidor de e-mail.");
            var mailSettings = new MailServerSettings();
            // All seven parameters are read through this one unit of work; the debug logging below
            // runs only after it has been disposed.
            using (IHostUnitOfWork unitOfWork = _hostUnitOfWorkFactory.Create())
            {
                mailSettings.ServerAddress = unitOfWork.Parameters.Retrieve(ParameterType.EmailServerAddress).ParameterValue;
                // The port is kept as the raw parameter text; no number parsing happens here.
                mailSettings.ServerPort = unitOfWork.Parameters.Retrieve(ParameterType.EmailServerPort).ParameterValue;
                mailSettings.AuthenticationUser = unitOfWork.Parameters.Retrieve(ParameterType.EmailAuthenticationUser).ParameterValue;
                mailSettings.AuthenticationPass = unitOfWork.Parameters.Retrieve(ParameterType.EmailAuthenticationPass).ParameterValue;
                var ssl = unitOfWork.Parameters.Retrieve(ParameterType.EmailAuthenticationWithSSL).ParameterValue;
                // The whitespace check maps an empty or blank parameter to false, since
                // Convert.ToBoolean throws FormatException on such text. For example, "True"
                // yields true, while "yes" still throws.
                mailSettings.UseSSL = !string.IsNullOrWhiteSpace(ssl) && Convert.ToBoolean(ssl);
                mailSettings.OriginMail = unitOfWork.Parameters.Retrieve(ParameterType.EmailOrigin).ParameterValue;
                mailSettings.CopyToMails = unitOfWork.Parameters.Retrieve(ParameterType.EmailCopyTo).ParameterValue;
            }

            // These debug lines record the address, port, user, SSL flag and mail addresses; the
            // password field is not among them.
            _logger.Debug($"Endereço do servidor: {mailSettings.ServerAddress}:{mailSettings.ServerPort}");
            _logger.Debug($"Usuário: {mailSettings.AuthenticationUser}");
            _logger.Debug($"SSL: {mailSettings.UseSSL}");
            _logger.Debug($"E-mail de origem: {mailSettings.OriginMail}");
            _logger.Debug($"E-mails de cópia: {mailSettings.CopyToMails}");
            return mailSettings;
        }
    }
}
