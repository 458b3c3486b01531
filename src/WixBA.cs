[assembly: Microsoft.Tools.WindowsInstallerXml.Bootstrapper.BootstrapperApplication(typeof(Microsoft.Tools.WindowsInstallerXml.UX.WixBA))]

namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    using System.Windows.Threading;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// The class that the Burn engine creates and runs.
    /// </summary>
    public class WixBA : BootstrapperApplication
    {
        public static Model Model { get; private set; }

        // Set during detection for each product package that the bundle carries.
        public static bool BundlePacksCAD { get; internal set; }
        public static bool BundlePacksGAM { get; internal set; }
        public static bool BundlePacksAC { get; internal set; }
        public static bool BundlePacksAS { get; internal set; }
        public static bool BundlePacksAD { get; internal set; }

        /// <summary>
        /// The configuration index i stored in a LANG_ID_* variable is the language prompt 9000 + i.
        /// </summary>
        public static int GetConfigurationKeyFromIndex(int index)
        {
            return 9000 + index;
        }

        public static int GetConfigurationIndexFromKey(int key)
        {
            return key - 9000;
        }

        protected override void Run()
        {
            Model = new Model(this);
            RootView view = new RootView(new RootViewModel(this));
            view.Closed += (sender, e) => Dispatcher.CurrentDispatcher.InvokeShutdown();

            this.Engine.Detect();
            view.Show();
            Dispatcher.Run();

            this.Engine.Quit(0);
        }
    }
}
