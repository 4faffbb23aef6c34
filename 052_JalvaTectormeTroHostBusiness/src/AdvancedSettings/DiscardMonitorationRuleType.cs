namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Descarta as impressoras da Monitoração ou se nenhum ou apenas de determinado fabricante.
    /// </summary>
    public enum DiscardMonitorationRuleType
    {
        /// <summary>
        /// Desativa a feature de descarte da monitoração
        /// </summary>
        Disabled = 0,

        /// <summary>
        /// Descarta todos os dispositivos.
        /// </summary>
        AllDevices = 1,

        /// <summary>
        /// Descarta o fabricante especificado
        /// </summary>
        ByManufacturer = 2
    }
}
