/*
 * The training level needed to handle a condition, numbered 1 to 7, where 7 means no intervention
 * is needed.
 */
namespace JalvaTec.tormeTro.Host.Business.Events.Enums
{
    public enum TrainingLevel
    {
        Other                   = 1,
        Unknown                 = 2,
        Untrained               = 3,
        Trained                 = 4,
        FieldService            = 5,
        Management              = 6,
        NoInterventionRequired  = 7
    }
}
