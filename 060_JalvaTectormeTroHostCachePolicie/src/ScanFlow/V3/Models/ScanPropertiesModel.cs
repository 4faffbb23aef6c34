using JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Enums;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business.ScanFlow.V3.Models
{
    /// <summary>
    /// Model - Entidade de propriedades do Scan do ScanFlow v3
    /// </summary>
    public class ScanPropertiesModel
    {
        /// <summary>
        /// Qualidade de Digitalização
        /// </summary>
        public int DigitalizationQuality { get; set; }

        /// <summary>
        /// Se a Qualidade de Digitalização é personalizável ou não
        /// </summary>
        public bool ChangeableDigitalizationQuality { get; set; }

        /// <summary>
        /// Identificador do PageSize
        /// </summary>
        public int PaperSize { get; set; }

        /// <summary>
        /// Se o PageSize é personalizável ou não
        /// </summary>
        public bool ChangeablePaperSize { get; set; }

        /// <summary>
        /// Orientação da digitalização
        /// </summary>
        public Orientation Orientation { get; set; }

        /// <summary>
        /// Se o Orientation é personalizável ou não
        /// </summary>
        public bool ChangeableOrientation { get; set; }

        /// <summary>
        /// Scan color mode. Unlike the other settings here, it has no null-ignore attribute, so it
        /// is always serialized; its companion flag below says whether the user may change it.
        /// </summary>
        public ColorMode ColorMode { get; set; }

        /// <summary>
        /// Se a Modo de Cor é personalizável ou não
        /// </summary>
        public bool ChangeableColorMode { get; set; }

        /// <summary>
        /// Se a opção Manter Páginas em Branco está ativada
        /// </summary>
        public bool KeepBlankPages { get; set; }

        /// <summary>
        /// Se a opção Manter Páginas em Branco é personalizável ou não
        /// </summary>
        public bool ChangeableKeepBlankPages { get; set; }

        /// <summary>
        /// Se o modo de digitalização é automático ou manual
        /// </summary>
        public ScanMode ScanMode { get; set; }

        /// <summary>
        /// Se o ScanMode é personalizável ou não
        /// </summary>
        public bool ChangeableScanMode { get; set; }
    }
}
