/*
 * Empty provider class with only a parameterless constructor.
 */
namespace JalvaTec.tormeTro.Host.Business.MibProvider
{
    class DatabaseMibProvider
    {
        public DatabaseMibProvider() { }
    }
}
