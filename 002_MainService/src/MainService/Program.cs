/*
 * Runs Service1 as a console test when started interactively, and through ServiceBase.Run under
 * the service control manager otherwise.
 */
using System;
using System.ServiceProcess;

namespace MainService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static string[] args;
        static void Main()
        {
            if (Environment.UserInteractive)
            {
                Service1 ser = new Service1();
                // Runs OnStart, waits for two lines of input, then runs OnStop.
                ser.TestStartupAndStop(args);
            }
            else
            {
                ServiceBase[] ServicesToRun;
                ServicesToRun = new ServiceBase[]
                {
                new Service1()
                };
                ServiceBase.Run(ServicesToRun);
            }
        }

    }
}
