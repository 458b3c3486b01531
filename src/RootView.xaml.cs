namespace Microsoft.Tools.WindowsInstallerXml.UX
{
    using System.Windows;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
    using Microsoft.Tools.WindowsInstallerXml.UX.Resources;
    using Microsoft.Tools.WindowsInstallerXml.UX.Resources.StringDBDataSetTableAdapters;

    /// <summary>
    /// The main window. It holds the string table and the installer state that the dialogs read.
    /// </summary>
    public partial class RootView : Window
    {
        public RootView(RootViewModel viewModel)
        {
            this.InitializeComponent();
            this.DataContext = viewModel;

            this.DataStrings = new StringDBDataSet();
            new StringsTableAdapter().Fill(this.DataStrings.Strings);
            this.SelectedIndex = int.Parse(WixBA.Model.Engine.StringVariables["UILanguage"]);
            this.ManageProducts = WixBA.Model.Bootstrapper.Command.Action == LaunchAction.Modify;

            this.languageAndSettingsButton.Content = this.getTranslatedString(2001);
        }

        public StringDBDataSet DataStrings { get; private set; }

        /// <summary>
        /// The same data set: its Languages table names the UI languages in order.
        /// </summary>
        public StringDBDataSet DataLanguage
        {
            get { return this.DataStrings; }
        }

        /// <summary>
        /// The UI language, as an index into the columns of DataLanguage.Languages.
        /// </summary>
        public int SelectedIndex { get; private set; }

        /// <summary>
        /// True when the bundle was started to modify an installed bundle.
        /// </summary>
        public bool ManageProducts { get; private set; }

        public string getTranslatedString(int id)
        {
            return (string)this.DataStrings.Strings.FindByIdPrompt(id)[this.DataLanguage.Languages.Columns[this.SelectedIndex].ColumnName];
        }

        private void languageAndSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            new LanguageAndSettings(this) { Owner = this }.ShowDialog();
        }
    }
}
