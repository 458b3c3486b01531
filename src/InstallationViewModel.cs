/*
 * Records, for each of five known product packages the engine reports during detection, that the
 * bundle carries it and whether it is already on the machine. The constructor subscribes to
 * DetectPackageComplete, so the properties fill in only as detection runs.
 */
namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Which products are already installed, as the engine detects them.
    /// </summary>
    public class InstallationViewModel
    {
        public InstallationViewModel(BootstrapperApplication bootstrapper)
        {
            // The view model must exist before detection starts, or reports raised earlier are
            // missed.
            bootstrapper.DetectPackageComplete += this.DetectedPackage;
        }

        /// <summary>
        /// Each stays false until its package is reported.
        /// </summary>
        public bool AdvanceCADInstalled { get; private set; }
        public bool AdvanceManagerInstalled { get; private set; }
        public bool AdvanceConcreteInstalled { get; private set; }
        public bool AdvanceSteelInstalled { get; private set; }
        public bool AdvanceDesignInstalled { get; private set; }

        /// <summary>
        /// A reported product package is packed by the bundle, and installed when it is present.
        /// </summary>
        private void DetectedPackage(object sender, DetectPackageCompleteEventArgs e)
        {
            // Any state other than Present, such as Absent, counts as not installed.
            bool present = e.State == PackageState.Present;
            // Unlisted package IDs match no case and change nothing. A repeated report overwrites
            // the installed value with the latest state.
            switch (e.PackageId)
            {
                case "GCD_APP":
                    WixBA.BundlePacksCAD = true;
                    this.AdvanceCADInstalled = present;
                    break;
                case "GAM_APP":
                    WixBA.BundlePacksGAM = true;
                    this.AdvanceManagerInstalled = present;
                    break;
                case "GAC_APP":
                    WixBA.BundlePacksAC = true;
                    this.AdvanceConcreteInstalled = present;
                    break;
                case "GAS_APP":
                    WixBA.BundlePacksAS = true;
                    this.AdvanceSteelInstalled = present;
                    break;
                case "GAD_APP":
                    WixBA.BundlePacksAD = true;
                    this.AdvanceDesignInstalled = present;
                    break;
            }
        }
    }
}
