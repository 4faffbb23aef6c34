namespace JalvaTec.tormeTro.Host.Domain.ParametersModule
{
    /// <summary>
    /// Host parameter: the stored setting name and its value, kept as text.
    /// </summary>
    public class Parameter
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
    }
}
