// Stand-in for the maker's Sage.StringUtility library: only what Sage.Installation calls.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sage.StringUtility.Reports
{
    /// <summary>
    /// A report of rows under column headers, with a name and a description.
    /// </summary>
    public class SimpleTableReporter
    {
        private string[] m_columns = new string[ 0 ];
        private List<string[]> m_rows = new List<string[]>();

        /// <summary>
        /// Gets or sets the name of the report.
        /// </summary>
        public string ReportName { get; set; }

        /// <summary>
        /// Gets or sets the description of the report.
        /// </summary>
        public string ReportDescription { get; set; }

        /// <summary>
        /// Gets the column headers.
        /// </summary>
        public string[] Columns
        {
            get { return m_columns; }
        }

        /// <summary>
        /// Gets the rows, each a cell per column.
        /// </summary>
        public ReadOnlyCollection<string[]> Rows
        {
            get { return m_rows.AsReadOnly(); }
        }

        /// <summary>
        /// Sets the column headers, such as those of <see cref="WarningErrorColumnStyle"/>.
        /// </summary>
        public void SetColumnStyle( string[] columns )
        {
            m_columns = columns;
        }

        /// <summary>
        /// Adds a row, a cell per column.
        /// </summary>
        public void AddRow( params string[] cells )
        {
            m_rows.Add( cells );
        }
    }

    /// <summary>
    /// Column headers for reports of warnings and errors.
    /// </summary>
    public static class WarningErrorColumnStyle
    {
        /// <summary>
        /// Columns: number, category, description.
        /// </summary>
        public static readonly string[] CategoryDescription = new string[] { "No.", "Category", "Description" };
    }
}
