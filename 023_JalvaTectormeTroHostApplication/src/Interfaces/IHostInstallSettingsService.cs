using JalvaTec.tormeTro.Host.Domain.HostInstallSettingsModule;

namespace JalvaTec.tormeTro.Host.Application.Interfaces
{
    /// <summary>
    /// Supplies data for installing the HOST and a summary of the server mode.
    /// </summary>
    public interface IHostInstallSettingsService
    {
        /// <summary>
        /// Retorna dados necessários para a instalação do HOST
        /// </summary>
        /// <returns>Dados necessários para instalação do HOST</returns>
        HostInstallSettings GetHostInstallSettings();

        /// <summary>
        /// Retorna informações sobre o servidor
        /// </summary>
        /// <returns>Dados do servidor</returns>
        HostServerSettings GetHostServerSettings();
    }
}
