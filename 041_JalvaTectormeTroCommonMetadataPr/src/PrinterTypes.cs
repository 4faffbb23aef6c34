using System.ComponentModel;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Tipos de impressoras.
    /// </summary>
    public enum PrinterTypes
    {
        /// <summary>
        /// Impressora local.
        /// </summary>
        Local = 1,

        /// <summary>
        /// Impressora compartilhada.
        /// </summary>
        [Description("Compartilhada")]
        Shared = 2,

        /// <summary>
        /// Impressora de rede.
        /// </summary>
        [Description("Rede")]
        Network = 4
    }
}
