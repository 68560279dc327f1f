namespace MainService
{
    partial class ProjectInstaller
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bioserviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.bioserviceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // bioserviceProcessInstaller
            // 
            this.bioserviceProcessInstaller.Account = System.ServiceProcess.ServiceAccount.LocalSystem;
            this.bioserviceProcessInstaller.Password = null;
            this.bioserviceProcessInstaller.Username = null;
            // 
            // bioserviceInstaller
            // 
            this.bioserviceInstaller.DelayedAutoStart = true;
            this.bioserviceInstaller.Description = "SchoolMainService";
            this.bioserviceInstaller.ServiceName = "BioMain";
            this.bioserviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.bioserviceProcessInstaller,
            this.bioserviceInstaller});
        }

        #endregion

        private System.ServiceProcess.ServiceProcessInstaller bioserviceProcessInstaller;
        private System.ServiceProcess.ServiceInstaller bioserviceInstaller;
    }
}
