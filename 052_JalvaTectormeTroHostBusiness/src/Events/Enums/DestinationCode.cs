/*
 * Three destination tiers numbered 1 to 3; the unset default 0 names none of them.
 */
namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    public enum DestinationCode
    {
        DataCenter = 1,

        Professional = 2,

        Enterprise = 3,
    }
}
