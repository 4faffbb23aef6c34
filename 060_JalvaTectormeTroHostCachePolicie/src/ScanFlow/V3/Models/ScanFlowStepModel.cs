using Newtonsoft.Json;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    /// <summary>
    /// Model - Entidade de passo do ScanFlow v3
    /// </summary>
    public class ScanFlowStepModel
    {
        /// <summary>
        /// Tipo de passo
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Instrução do passo
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Instruction { get; set; }

        /// <summary>
        /// Título do passo
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Title { get; set; }

        /// <summary>
        /// Identificação do passo
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string Identification { get; set; }

        /// <summary>
        /// Se o passo é digitalizável
        /// </summary>
        public bool HasDigitalization { get; set; }

        /// <summary>
        /// Se o passo é gerado automaticamente ou não
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public bool? AutomaticFileName { get; set; }

        /// <summary>
        /// Nome personalizado do arquivo
        /// </summary>
        public string CustomFileName { get; set; }

        /// <summary>
        /// Ordem do passo
        /// </summary>
        public int Order { get; set; }

        #region Converter

        /// <summary>
        /// Tratativa de serialização de HasDigitalization
        /// </summary>
        /// <returns>Booleano true se o tipo do passo for 3 ou 2</returns>
        public bool ShouldSerializeHasDigitalization() => this.Type == 3 || this.Type == 2;

        /// <summary>
        /// Tratativa de serialização de CustomFileName
        /// </summary>
        /// <returns>Booleano true se o tipo do passo for diferente de 1</returns>
        public bool ShouldSerializeCustomFileName() => this.Type != 1;

        #endregion
    }
}
