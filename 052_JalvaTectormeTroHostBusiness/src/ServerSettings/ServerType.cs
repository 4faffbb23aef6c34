/*
 * Where the server runs: local, cloud or hybrid, numbered 1 to 3.
 */
namespace JalvaTec.tormeTro.Host.Business.ServerSettings
{
    public enum ServerType
    {
        Local  = 1,
        Cloud  = 2,
        Hybrid = 3
    }
}
