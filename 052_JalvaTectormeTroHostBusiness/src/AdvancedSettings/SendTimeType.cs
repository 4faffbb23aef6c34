namespace JalvaTec.tormeTro.Host.Business.AdvancedSettings
{
    /// <summary>
    /// Tipo de horário de envio de informação da monitoração
    /// </summary>
    public enum SendTimeType
    {
        /// <summary>
        /// envio a cada X minutos
        /// </summary>
        Interval = 0,

        /// <summary>
        /// envio em 2 horarios específicos
        /// </summary>
        SpecificHour = 1
    }
}
