namespace JalvaTec.tormeTro.Host.Domain.Exceptions
{
    /// <summary>
    /// Error categories returned by the server API; 0 is the fallback for anything unmapped.
    /// </summary>
    public enum Portal360ServerApiExceptionType
    {
        /// <summary>
        /// Exceção desconhecida.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Banco de dados em manutenção.
        /// </summary>
        DatabaseUnderMaintenance = 1,

        /// <summary>
        /// Identificador de sincronismo de arquivos inválido.
        /// </summary>
        InvalidSyncFileBatchID = 2,

        /// <summary>
        /// Values 3 and 4 have no description; keep the numbers as they are, since the other values
        /// are numbered explicitly.
        /// </summary>
        QuotaObjectTypeHasChanged = 3,

        QuotasDisabled = 4,

        /// <summary>
        /// Identificador de DateTime sincronismo inválido.
        /// </summary>
        InvalidSyncDateTime = 5
    }
}
