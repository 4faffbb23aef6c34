using System.ComponentModel;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Tipos de impressão possíveis.
    /// </summary>
    public enum JobTypes
    {
        /// <summary>
        /// Impressão
        /// </summary>
        [Description("Impressão")]
        Print = 1,

        /// <summary>
        /// Cópia
        /// </summary>
        [Description("Cópia")]
        Copy = 2,

        /// <summary>
        /// Fax recebido
        /// </summary>
        [Description("Fax Recebido")]
        FaxReceived = 3,

        /// <summary>
        /// Scan
        /// </summary>
        [Description("Scan")]
        Scan = 4,

        /// <summary>
        /// Fax enviado
        /// </summary>
        [Description("Fax Enviado")]
        FaxSent = 5
    }
}
