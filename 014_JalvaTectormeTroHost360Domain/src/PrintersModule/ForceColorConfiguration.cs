/*
 * Printer color forcing. DoNotForce is 0, the enum's default value.
 */
namespace JalvaTec.tormeTro.Host._360.Domain.PrintersModule
{
    public enum ForceColorConfiguration
    {
        DoNotForce = 0,
        ForceMono = 1,
        ForceColor = 2
    }
}
