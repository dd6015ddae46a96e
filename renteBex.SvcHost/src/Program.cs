/*
 * Sets up logging, flags the application as a service, then runs the single service under the
 * Windows service control manager.
 */
using System.ServiceProcess;

namespace renteBex.SvcHost
{
    static class Program
    {
        static void Main()
        {
            Log.Init<renteBex.Actions.renteBexLogEntry>("renteBex.NET");
            ServiceBase[] ServicesToRun = new ServiceBase[] { new renteBexServer() };

            renteBex.Core.Application.IsService = true;

            ServiceBase.Run(ServicesToRun);
        }
    }
}
