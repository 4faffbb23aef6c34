using System;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Tipos de validações possíveis para origem de impressão.
    /// </summary>
    [Flags]
    public enum TrustOriginTypes
    {
        /// <summary>
        /// Sem validação.
        /// </summary>
        SystemDefault = 1,

        /// <summary>
        /// The values are single bits, so they can be combined. Hardware is 24, which is HardwareMF
        /// (8) plus HardwareCollector (16); testing for it with HasFlag requires both bits to be
        /// set.
        /// </summary>
        Both = 2,

        /// <summary>
        /// Somente programas registrado em origem confiáveis do sistema (programas do Windows e
        /// outros processos com características durante o boot do sistema).
        /// </summary>
        Software = 4,

        /// <summary>
        /// Somente impressoras multifuncionais registradas.
        /// </summary>
        HardwareMF = 8,

        /// <summary>
        /// Somente impressoras registradas.
        /// </summary>
        HardwareCollector = 16,

        /// <summary>
        /// Impressoras multifuncionais e impressoras registradas.
        /// </summary>
        Hardware = 24
    }
}
