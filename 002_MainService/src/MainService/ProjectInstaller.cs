/*
 * Lets installer tools register the service as BioMain under LocalSystem, with delayed automatic
 * start.
 */
using System.ComponentModel;
using System.Configuration.Install;

namespace MainService
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }
    }
}
