/*
 * Entry point that hands the one LiveUpdate Service to the Windows service controller.
 */
using System.ServiceProcess;

namespace JalvaTec.tormeTro.LiveUpdate.Client.Service
{
    static class Program
    {
        private static void Main()
        {
            ServiceBase.Run(new ServiceBase[] { new Service() });
        }
    }
}
