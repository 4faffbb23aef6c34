namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    /// <summary>
    /// Modelo - Tag padrão de um fluxo do ScanFlow
    /// </summary>
    public class ScanFlowTagModel
    {
        /// <summary>
        /// Chave
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// Valor
        /// </summary>
        public string Value { get; set; }
    }
}
