/*
 * Public provider class with only an empty constructor.
 */
namespace JalvaTec.tormeTro.Host.Business.MibProvider
{
    public class MibProvider
    {
        public MibProvider()
        {
            
        }
    }
}
