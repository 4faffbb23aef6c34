using System.ComponentModel;

namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Origens possíveis de uma impressão
    /// </summary>
    public enum JobOriginsTypes : int
    {
        /// <summary>
        /// Impressão direta.
        /// </summary>
        [Description("Impressão Direta")]
        DirectPrinting = 1,

        /// <summary>
        /// Impressão da caixa de entratada do DPS.
        /// </summary>
        DPS = 2,

        /// <summary>
        /// Impressão de forms.
        /// </summary>
        Forms = 3,

        /// <summary>
        /// Impressão da impressora de bureau.
        /// </summary>
        Bureau = 7
    }
}
