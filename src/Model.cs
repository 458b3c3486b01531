/*
 * Keeps the bootstrapper application given at construction and exposes its engine. Engine reads
 * through Bootstrapper on every access rather than storing its own copy.
 */
namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// The running bootstrapper application and its engine.
    /// </summary>
    public class Model
    {
        public Model(BootstrapperApplication bootstrapper)
        {
            this.Bootstrapper = bootstrapper;
        }

        public BootstrapperApplication Bootstrapper { get; private set; }

        public Engine Engine
        {
            get { return this.Bootstrapper.Engine; }
        }
    }
}
