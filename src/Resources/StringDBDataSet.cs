namespace Microsoft.Tools.WindowsInstallerXml.UX.Resources
{
    using System;
    using System.Data;

    /// <summary>
    /// The translated strings: a row per prompt id, a column per UI language.
    /// </summary>
    public class StringDBDataSet : DataSet
    {
        // The UI languages in order: UILanguage i is the language at index i.
        private static readonly string[] LanguageNames = { "English", "French", "German", "Spanish" };

        public StringDBDataSet()
        {
            this.DataSetName = "StringDB";
            this.Strings = new StringsDataTable();
            this.Languages = new DataTable("Languages");
            foreach (string name in LanguageNames)
            {
                this.Strings.Columns.Add(name, typeof(string)).ColumnMapping = MappingType.Attribute;
                this.Languages.Columns.Add(name, typeof(string));
            }
            this.Tables.Add(this.Strings);
            this.Tables.Add(this.Languages);
        }

        public StringsDataTable Strings { get; private set; }

        /// <summary>
        /// Holds no rows: its columns are the UI languages, named like the language columns of Strings.
        /// </summary>
        public DataTable Languages { get; private set; }

        public class StringsDataTable : DataTable
        {
            public StringsDataTable() : base("Strings")
            {
                DataColumn idPrompt = this.Columns.Add("IdPrompt", typeof(int));
                idPrompt.ColumnMapping = MappingType.Attribute;
                this.PrimaryKey = new DataColumn[] { idPrompt };
            }

            public StringsRow FindByIdPrompt(int IdPrompt)
            {
                return (StringsRow)this.Rows.Find(IdPrompt);
            }

            protected override Type GetRowType()
            {
                return typeof(StringsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new StringsRow(builder);
            }
        }

        /// <summary>
        /// A prompt. Lists bind to its text in one language by the name of that language's property.
        /// </summary>
        public class StringsRow : DataRow
        {
            internal StringsRow(DataRowBuilder builder) : base(builder)
            {
            }

            public string English
            {
                get { return (string)this["English"]; }
            }

            public string French
            {
                get { return (string)this["French"]; }
            }

            public string German
            {
                get { return (string)this["German"]; }
            }

            public string Spanish
            {
                get { return (string)this["Spanish"]; }
            }
        }
    }
}

namespace Microsoft.Tools.WindowsInstallerXml.UX.Resources.StringDBDataSetTableAdapters
{
    using System.IO;
    using System.Data;

    public class StringsTableAdapter
    {
        /// <summary>
        /// Fills the table from the string data embedded in this assembly.
        /// </summary>
        public int Fill(StringDBDataSet.StringsDataTable dataTable)
        {
            using (Stream stream = typeof(StringsTableAdapter).Assembly.GetManifestResourceStream("StringDB.xml"))
            {
                dataTable.DataSet.ReadXml(stream, XmlReadMode.IgnoreSchema);
            }
            return dataTable.Rows.Count;
        }
    }
}
