/*
 * The values are powers of two (1, 2, 4 and 8), though the enum has no Flags attribute. SentFax is
 * 8 here but 5 in JobType, so a cast between the two enums does not carry SentFax over.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PoliciesModule
{
    public enum PolicyJobType
    {
        Print = 1,
        Copy = 2,
        Scan = 4,
        SentFax = 8
    }
}
