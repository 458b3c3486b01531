/*
 * Checks four things: detection reports reaching the installation view model and the static WixBA
 * flags, text for every shown prompt in every UI language, the two-way mapping between language
 * prompt IDs and configuration indexes, and the persisted settings' round trip and defaults.
 */
namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Microsoft.Tools.WindowsInstallerXml.UX.Resources;
    using Microsoft.Tools.WindowsInstallerXml.UX.Resources.StringDBDataSetTableAdapters;
    using Xunit;

    public class InstallerTests
    {
        // Every prompt that the main window and the language dialog show.
        private static readonly int[] ShownPrompts = { 2001, 2002, 2003, 2004, 2005, 2006, 9000, 9001, 9002, 9003, 9004, 9005, 9006, 9007, 9008, 9009, 9010, 9011, 9013, 9014, 9015, 9016, 9017, 9018, 9019, 9020 };

        [Fact]
        public void DetectionTellsPackedAndInstalledProducts()
        {
            WixBA bootstrapper = new WixBA();
            RootViewModel viewModel = new RootViewModel(bootstrapper);
            // Reports go through the engine-side interface, as the engine raises them, so they
            // reach the InstallationViewModel that RootViewModel holds.
            IBootstrapperApplication engineSide = bootstrapper;

            // GCD_APP Present sets both its flag and AdvanceCADInstalled. GAS_APP Absent sets
            // BundlePacksAS but leaves AdvanceSteelInstalled false. OTHER_APP matches no case.
            engineSide.OnDetectPackageComplete("GCD_APP", 0, PackageState.Present);
            engineSide.OnDetectPackageComplete("GAS_APP", 0, PackageState.Absent);
            engineSide.OnDetectPackageComplete("OTHER_APP", 0, PackageState.Present);

            Assert.True(WixBA.BundlePacksCAD);
            Assert.True(viewModel.InstallationViewModel.AdvanceCADInstalled);
            Assert.True(WixBA.BundlePacksAS);
            Assert.False(viewModel.InstallationViewModel.AdvanceSteelInstalled);
            // Products never reported keep both their flag and their installed value false.
            Assert.False(WixBA.BundlePacksGAM || WixBA.BundlePacksAC || WixBA.BundlePacksAD);
            Assert.False(viewModel.InstallationViewModel.AdvanceManagerInstalled || viewModel.InstallationViewModel.AdvanceConcreteInstalled || viewModel.InstallationViewModel.AdvanceDesignInstalled);
        }

        [Fact]
        public void EveryShownPromptHasTextInEveryUILanguage()
        {
            StringDBDataSet strings = new StringDBDataSet();
            // Only the Strings table is filled. The Languages table is read only for its columns.
            new StringsTableAdapter().Fill(strings.Strings);

            // Each language column name must also be a property of StringsRow, which the
            // reflection lookup below relies on.
            Assert.Equal(4, strings.Languages.Columns.Count);
            foreach (int id in ShownPrompts)
            {
                // Returns null when no row has this ID, which NotNull catches.
                StringDBDataSet.StringsRow row = strings.Strings.FindByIdPrompt(id);
                Assert.NotNull(row);
                foreach (System.Data.DataColumn language in strings.Languages.Columns)
                {
                    // Read as the dialog's DisplayMemberPath reads it: the row's property of the column's name.
                    string text = (string)typeof(StringDBDataSet.StringsRow).GetProperty(language.ColumnName).GetValue(row, null);
                    // The message names the prompt and language so a failure points to the blank
                    // cell.
                    Assert.False(string.IsNullOrWhiteSpace(text), id + " " + language.ColumnName);
                }
            }
        }

        [Fact]
        public void EveryLanguagePromptMapsToAnIndexAndBack()
        {
            foreach (int id in ShownPrompts)
            {
                // Only IDs from 9000 up go through the index mapping.
                if (id < 9000)
                {
                    continue;
                }
                // Key to index and back must return the key, so no two IDs share an index.
                Assert.Equal(id, WixBA.GetConfigurationKeyFromIndex(WixBA.GetConfigurationIndexFromKey(id)));
            }
            // 9000 anchors the mapping at index 0.
            Assert.Equal(0, WixBA.GetConfigurationIndexFromKey(9000));
        }

        [Fact]
        public void SavedSettingsReadBackAndMissingEntriesTakeTheirDefaults()
        {
            WixBurnEnginePersistentVariables saved = new WixBurnEnginePersistentVariables();
            saved.ProdLanguage = "7";
            saved.UILanguage = "1";
            saved.INSTALLDIR = "dir32";
            saved.INSTALLDIR64 = "dir64";
            saved.APPDATADIR = "data";
            saved.INSTALLPROD = "0";
            saved.REBOOTDURINGMANAGEDUI = "1";
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, saved);
            // Rewinds the stream so Deserialize reads from the start.
            stream.Position = 0;
            WixBurnEnginePersistentVariables read = (WixBurnEnginePersistentVariables)formatter.Deserialize(stream);

            Assert.Equal(new[] { "7", "1", "dir32", "dir64", "data", "0", "1" }, new[] { read.ProdLanguage, read.UILanguage, read.INSTALLDIR, read.INSTALLDIR64, read.APPDATADIR, read.INSTALLPROD, read.REBOOTDURINGMANAGEDUI });
            // DOWNLOADUPDATES was never set and stays null after the round trip.
            Assert.Null(read.DOWNLOADUPDATES);

            // Calling the deserialization constructor with only INSTALLDIR shows how each missing
            // entry is filled.
            SerializationInfo lacking = new SerializationInfo(typeof(WixBurnEnginePersistentVariables), new FormatterConverter());
            lacking.AddValue("INSTALLDIR", "kept");
            read = new WixBurnEnginePersistentVariables(lacking, new StreamingContext());

            // INSTALLDIR keeps its value, and every absent entry takes a fixed default:
            // ProdLanguage "5", UILanguage "3", INSTALLPROD "1", REBOOTDURINGMANAGEDUI "0",
            // DOWNLOADUPDATES "1".
            Assert.Equal(new[] { "5", "3", "kept", "1", "0", "1" }, new[] { read.ProdLanguage, read.UILanguage, read.INSTALLDIR, read.INSTALLPROD, read.REBOOTDURINGMANAGEDUI, read.DOWNLOADUPDATES });
            // The test fixes only the ending of the default directories.
            Assert.EndsWith("Welvidex", read.INSTALLDIR64);
            Assert.EndsWith("Welvidex", read.APPDATADIR);
        }
    }
}
