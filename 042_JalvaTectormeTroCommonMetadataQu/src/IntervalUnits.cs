/*
 * Byte-backed interval units numbered from zero: Daily 0, Weekly 1, Monthly 2, None 3.
 */
namespace JalvaTec.tormeTro.Common.Metadata.QuotasData2
{
    public enum IntervalUnits : byte { Daily, Weekly, Monthly, None }
}
