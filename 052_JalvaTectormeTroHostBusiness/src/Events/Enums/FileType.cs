/*
 * Two file kinds, 10 and 11; the unset default 0 matches neither.
 */
namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    public enum FileType
    {
        Events = 10,

        Historic = 11,
    }
}
