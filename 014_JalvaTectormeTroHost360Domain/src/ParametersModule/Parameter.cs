namespace JalvaTec.tormeTro.Host._360.Domain.ParametersModule
{
    /// <summary>
    /// Host 360 parameter: the stored setting name and its value, kept as text.
    /// </summary>
    public class Parameter
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
    }
}
