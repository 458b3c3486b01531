/*
 * A settings window for choosing, for each of five bundled applications, the language to install.
 * The constructor puts translated text on the title and labels and binds one shared list of twenty
 * language rows from the string table to five combo boxes. It preselects each box from its
 * LANG_ID_*_APP engine string variable and enables a box only when its product is to be installed
 * and is packed in the bundle. Each box's selection handler maps the chosen row back to a
 * configuration index and writes it to that same variable, so the engine variables are the state
 * read on opening and written on every change.
 */
using System.Collections;
using System.IO.Pipes;
using System.Runtime.Serialization.Json;
using System.Security.Policy;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using System.Windows.Controls;
using Microsoft.Tools.WindowsInstallerXml.UX.Resources.StringDBDataSetTableAdapters;
using Microsoft.Tools.WindowsInstallerXml.UX.Resources;
using Microsoft.Win32;


namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    /// <summary>
    /// Interaction logic for LanguageAndSettings.xaml
    /// </summary>
    public partial class LanguageAndSettings : Window
    {
        /// <summary>
        /// Only builds the controls declared in XAML; labels, lists, selections and enabled states
        /// are set by the RootView overload.
        /// </summary>
        public LanguageAndSettings()
        {
            InitializeComponent();
        }

        public LanguageAndSettings(RootView root)
        {
            this.InitializeComponent();

            // The title and five labels take their text from root by numeric string id.
            Title = root.getTranslatedString(2001);
            textBlock0.Text = root.getTranslatedString(2002);
            textBlock1.Text = root.getTranslatedString(2003);
            textBlock2.Text = root.getTranslatedString(2004);
            textBlock3.Text = root.getTranslatedString(2005);
            textBlock4.Text = root.getTranslatedString(2006);
            
            // Rows are looked up by id in the string table, and the order added here is the order
            // shown in every combo box.
            ArrayList Row_Items = new ArrayList();
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9000));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9015));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9016));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9003));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9017));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9002));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9004));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9005));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9006));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9007));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9018));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9014));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9008));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9001));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9009));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9010));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9011));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9013));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9019));
            Row_Items.Add(root.DataStrings.Strings.FindByIdPrompt(9020));

            // All five boxes share this one ArrayList instance as their items source, while each
            // keeps its own selection. The display column is named after the languages-table
            // column at root.SelectedIndex, so the text shown comes from the matching column of
            // each strings row.
            comboBox0.ItemsSource = Row_Items;
            comboBox0.DisplayMemberPath = root.DataLanguage.Languages.Columns[root.SelectedIndex].ColumnName;
            comboBox1.ItemsSource = Row_Items;
            comboBox1.DisplayMemberPath = root.DataLanguage.Languages.Columns[root.SelectedIndex].ColumnName;
            comboBox2.ItemsSource = Row_Items;
            comboBox2.DisplayMemberPath = root.DataLanguage.Languages.Columns[root.SelectedIndex].ColumnName;
            comboBox3.ItemsSource = Row_Items;
            comboBox3.DisplayMemberPath = root.DataLanguage.Languages.Columns[root.SelectedIndex].ColumnName;
            comboBox4.ItemsSource = Row_Items;
            comboBox4.DisplayMemberPath = root.DataLanguage.Languages.Columns[root.SelectedIndex].ColumnName;

            // Each variable holds a configuration index as text. It is parsed, mapped to a
            // string-table key and resolved to the row to select, so int.Parse throws here if a
            // variable is not an integer string. This is the inverse of the mapping in the
            // selection handlers.
            comboBox0.SelectedItem = root.DataStrings.Strings.FindByIdPrompt(WixBA.GetConfigurationKeyFromIndex(int.Parse(WixBA.Model.Engine.StringVariables["LANG_ID_GCD_APP"])));
            comboBox1.SelectedItem = root.DataStrings.Strings.FindByIdPrompt(WixBA.GetConfigurationKeyFromIndex(int.Parse(WixBA.Model.Engine.StringVariables["LANG_ID_GAM_APP"])));
            comboBox2.SelectedItem = root.DataStrings.Strings.FindByIdPrompt(WixBA.GetConfigurationKeyFromIndex(int.Parse(WixBA.Model.Engine.StringVariables["LANG_ID_GAC_APP"])));
            comboBox3.SelectedItem = root.DataStrings.Strings.FindByIdPrompt(WixBA.GetConfigurationKeyFromIndex(int.Parse(WixBA.Model.Engine.StringVariables["LANG_ID_GAS_APP"])));
            comboBox4.SelectedItem = root.DataStrings.Strings.FindByIdPrompt(WixBA.GetConfigurationKeyFromIndex(int.Parse(WixBA.Model.Engine.StringVariables["LANG_ID_GAD_APP"])));

            // If the data context is not a RootViewModel, this block is skipped and the boxes keep
            // the enabled state they already have.
            RootViewModel rootViewModel = root.DataContext as RootViewModel;

            if (rootViewModel != null)
            {
                // A product counts as being installed unless its INSTALL variable is exactly "0",
                // or products are being managed and it is already installed. Any other value,
                // including an empty one, leaves the flag true.
                bool installCAD = true;
                if (WixBA.Model.Engine.StringVariables["INSTALLCAD"] == "0")
                    installCAD = false;
                //Check if manage is being used and already installed
                if (root.ManageProducts && rootViewModel.InstallationViewModel.AdvanceCADInstalled == true) installCAD = false;

                bool installGAM = true;
                if (WixBA.Model.Engine.StringVariables["INSTALLGAM"] == "0")
                    installGAM = false;
                //Check if manage is being used and already installed
                if (root.ManageProducts && rootViewModel.InstallationViewModel.AdvanceManagerInstalled == true) installGAM = false;

                bool installAS = true;
                if (WixBA.Model.Engine.StringVariables["INSTALLAS"] == "0")
                    installAS = false;
                //Check if manage is being used and already installed
                if (root.ManageProducts && rootViewModel.InstallationViewModel.AdvanceSteelInstalled == true) installAS = false;

                bool installAC = true;
                if (WixBA.Model.Engine.StringVariables["INSTALLAC"] == "0")
                    installAC = false;
                //Check if manage is being used and already installed
                if (root.ManageProducts && rootViewModel.InstallationViewModel.AdvanceConcreteInstalled == true) installAC = false;

                bool installAD = true;
                if (WixBA.Model.Engine.StringVariables["INSTALLAD"] == "0")
                    installAD = false;
                //Check if manage is being used and already installed
                if (root.ManageProducts && rootViewModel.InstallationViewModel.AdvanceDesignInstalled == true) installAD = false;

                // A box is enabled only when both its product flag and the matching bundle flag
                // are true. The pairing follows the variables: box 2 goes with installAC and
                // LANG_ID_GAC_APP, and box 3 with installAS and LANG_ID_GAS_APP.
                comboBox0.IsEnabled = installCAD && WixBA.BundlePacksCAD;
                comboBox1.IsEnabled = installGAM && WixBA.BundlePacksGAM;
                comboBox2.IsEnabled = installAC && WixBA.BundlePacksAC;
                comboBox3.IsEnabled = installAS && WixBA.BundlePacksAS;
                comboBox4.IsEnabled = installAD && WixBA.BundlePacksAD;
            }
        }

        /// <summary>
        /// Escape closes the window with no other step, since each selection is written to its
        /// engine variable at the moment it changes.
        /// </summary>
        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void comboBox0_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Column 0 of the selected strings row holds its integer key, which is mapped to a
            // configuration index and stored as text. Opening the window again then preselects
            // this same row.
            StringDBDataSet.StringsRow row = this.comboBox0.SelectedItem as StringDBDataSet.StringsRow;
            int key = (int)row[0];
            int index = WixBA.GetConfigurationIndexFromKey(key);
            WixBA.Model.Engine.StringVariables["LANG_ID_GCD_APP"] = index.ToString();
        }

        private void comboBox1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same conversion as for comboBox0, written to the variable that comboBox1 was
            // preselected from.
            StringDBDataSet.StringsRow row = this.comboBox1.SelectedItem as StringDBDataSet.StringsRow;
            int key = (int)row[0];
            int index = WixBA.GetConfigurationIndexFromKey(key);
            WixBA.Model.Engine.StringVariables["LANG_ID_GAM_APP"] = index.ToString();
        }

        private void comboBox2_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same conversion, written to LANG_ID_GAC_APP, the variable read for comboBox2 and
            // paired with the installAC flag.
            StringDBDataSet.StringsRow row = this.comboBox2.SelectedItem as StringDBDataSet.StringsRow;
            int key = (int)row[0];
            int index = WixBA.GetConfigurationIndexFromKey(key);
            WixBA.Model.Engine.StringVariables["LANG_ID_GAC_APP"] = index.ToString();
        }

        private void comboBox3_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same conversion, written to LANG_ID_GAS_APP, the variable read for comboBox3 and
            // paired with the installAS flag.
            StringDBDataSet.StringsRow row = this.comboBox3.SelectedItem as StringDBDataSet.StringsRow;
            int key = (int)row[0];
            int index = WixBA.GetConfigurationIndexFromKey(key);
            WixBA.Model.Engine.StringVariables["LANG_ID_GAS_APP"] = index.ToString();
        }

        private void comboBox4_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Same conversion, written to LANG_ID_GAD_APP, the variable read for comboBox4.
            StringDBDataSet.StringsRow row = this.comboBox4.SelectedItem as StringDBDataSet.StringsRow;
            int key = (int)row[0];
            int index = WixBA.GetConfigurationIndexFromKey(key);
            WixBA.Model.Engine.StringVariables["LANG_ID_GAD_APP"] = index.ToString();
        }
    }
}
