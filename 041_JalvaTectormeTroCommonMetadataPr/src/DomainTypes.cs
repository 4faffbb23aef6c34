namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    using System.ComponentModel;

    /// <summary>
    /// Tipos de domain possíveis.
    /// </summary>
    public enum DomainTypes
    {
        /// <summary>
        /// Domain Local
        /// </summary>
        Local = 1,

        /// <summary>
        /// Domain de Rede
        /// </summary>
        [Description("Rede")]
        Network = 2,
    }
}
