/*
 * Registers the Windows service "BioStaffRead" to run under LocalSystem; installer tools find this
 * class through RunInstaller and run both child installers added in InitializeComponent.
 */
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace StaffReadService
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        private IContainer components;
        private ServiceProcessInstaller BioStaffReadServiceProcessInstaller;
        private ServiceInstaller BioStaffReadServiceInstaller;

        public ProjectInstaller()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so the null check keeps disposal from
            // failing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BioStaffReadServiceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.BioStaffReadServiceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // BioStaffReadServiceProcessInstaller
            // 
            this.BioStaffReadServiceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.BioStaffReadServiceProcessInstaller.Password = null;
            this.BioStaffReadServiceProcessInstaller.Username = null;
            // 
            // BioStaffReadServiceInstaller
            // 
            this.BioStaffReadServiceInstaller.Description = "School-StaffReadService";
            this.BioStaffReadServiceInstaller.ServiceName = "BioStaffRead";
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.BioStaffReadServiceProcessInstaller,
            this.BioStaffReadServiceInstaller});
        }
    }
}
