namespace JalvaTec.tormeTro.Common.Metadata.PrintLogs9
{
    /// <summary>
    /// Representa o status de uma impressão.
    /// </summary>
    public enum PrintJobStatus
    {
        /// <summary>
        /// Não verificada pela politica
        /// </summary>
        pjNotVerified = 0,

        /// <summary>
        /// Cancelada por erro durante a captura de dados
        /// </summary>
        pjError,

        /// <summary>
        /// Impressão autorizada pelo política; ou seja é válida
        /// </summary>
        pjOK,

        /// <summary>
        /// Bloqueado por licenciamento inválido; licença vencida ou plataforma não compatível.
        /// </summary>
        pjNoLic,

        /// <summary>
        /// Bloqueada por ser originada em um aplicativo, computador ou de um usuário bloqueado pelas políticas.
        /// </summary> 
        pjUntrusted,

        /// <summary>
        /// Impressão não contabilizada pois a opção de log estava desabilitada.
        /// </summary>
        pjDisabled
    }
}
