/*
 * Starts the attendance reader: in an interactive session it runs Service1's pass in the console
 * through TestStartupAndStop; otherwise it hands Service1 to the Windows service control manager.
 */
using System.ServiceProcess;

namespace ReadService
{
    static class Program
    {
        static string[] args;
        static void Main()
        {
            if (System.Environment.UserInteractive)
            {
                // running as console app

                Service1 ser = new Service1();
                ser.TestStartupAndStop(args);
            }
            else
            {
                ServiceBase[] ServicesToRun = new ServiceBase[] { new Service1() };
                ServiceBase.Run(ServicesToRun);
            }
        }
    }
}
