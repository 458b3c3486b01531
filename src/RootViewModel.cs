namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// The data context of the main window.
    /// </summary>
    public class RootViewModel
    {
        public RootViewModel(BootstrapperApplication bootstrapper)
        {
            this.InstallationViewModel = new InstallationViewModel(bootstrapper);
        }

        public InstallationViewModel InstallationViewModel { get; private set; }
    }
}
