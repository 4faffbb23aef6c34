/*
 * Lists how a physical identifier is converted: left as is, to hexadecimal, or to decimal.
 */
namespace JalvaTec.tormeTro.Host.Domain.AccessControlConfigurationModule
{
    public enum PhysicalIdentifierConverterType
    {
        NotConvert = 0,
        ConvertToHexadecimal = 1,
        ConvertToDecimal = 2
    }
}
