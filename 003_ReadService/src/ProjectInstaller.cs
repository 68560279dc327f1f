/*
 * Installer class that installation tools pick up through RunInstaller(true); it registers the
 * service under the name BioRead, running as LocalSystem, so no username or password is needed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ReadService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private System.ComponentModel.IContainer components;
        private System.ServiceProcess.ServiceProcessInstaller bioReadserviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller bioReadserviceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }      
        /// <summary>
        /// The designer container is disposed only when called from Dispose(), not from a
        /// finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.bioReadserviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.bioReadserviceInstaller = new System.ServiceProcess.ServiceInstaller();

            this.bioReadserviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.bioReadserviceProcessInstaller.Password = null;
            this.bioReadserviceProcessInstaller.Username = null;

            this.bioReadserviceInstaller.Description = "School-StudentReadService";
            this.bioReadserviceInstaller.ServiceName = "BioRead";

            this.Installers.AddRange(new System.Configuration.Install.Installer[] { this.bioReadserviceProcessInstaller, this.bioReadserviceInstaller });
        }

    }
   
}
