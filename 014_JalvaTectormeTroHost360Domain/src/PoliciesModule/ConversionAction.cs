/*
 * Conversion behaviors, numbered from 1, so the enum's default value 0 is none of them.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public enum ConversionAction
    {
        DoNotConvert = 1,
        Force = 2,
        Suggest = 3
    }
}
