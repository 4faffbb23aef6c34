using System.ComponentModel;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Tipos de bloqueios possíveis.
    /// </summary>
    public enum BlockedTypes
    {
        /// <summary>
        /// Bloqueio por usuário.
        /// </summary>
        [Description("Usuário")]
        User,

        /// <summary>
        /// Bloqueio por software.
        /// </summary>
        Software
    }
}
