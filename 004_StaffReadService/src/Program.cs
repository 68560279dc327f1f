/*
 * Calls Process on a Service1 directly when started interactively, such as from a console or
 * debugger; otherwise it hands a Service1 to the service control manager through ServiceBase.Run.
 */
using System;
using System.ServiceProcess;
using System.Data.SqlClient;
using System.Windows.Forms;
using StaffReadService.Class;
using StaffReadService;

namespace StaffReadService {
    static class Program {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main() {
            if (Environment.UserInteractive) {
                Service1 service = new Service1();
                service.Process();
            }
            else {
                // Blocks until the service stops.
                ServiceBase.Run(new ServiceBase[] { new Service1() });
            }
        }
    }
    }
