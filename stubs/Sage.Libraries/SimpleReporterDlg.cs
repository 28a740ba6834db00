// Stand-in for the maker's Sage.StringUtility library: only what Sage.Installation calls.
using System.Drawing;
using System.Windows.Forms;
using Sage.StringUtility.Reports;

namespace Sage.StringUtility.ComCallableWrappers
{
    /// <summary>
    /// A dialog that shows a <see cref="SimpleTableReporter"/>: its name as the caption, its
    /// description, and its rows in a table under the column headers.
    /// </summary>
    public class SimpleReporterDlg : Form
    {
        /// <summary>
        /// Builds the dialog for the given report.
        /// </summary>
        public SimpleReporterDlg( SimpleTableReporter reporter )
        {
            this.Text = reporter.ReportName;
            this.ClientSize = new Size( 480, 300 );

            ListView table = new ListView();
            table.View = View.Details;
            table.Dock = DockStyle.Fill;
            foreach ( string column in reporter.Columns )
            {
                table.Columns.Add( column );
            }
            foreach ( string[] row in reporter.Rows )
            {
                table.Items.Add( new ListViewItem( row ) );
            }
            table.AutoResizeColumns( ColumnHeaderAutoResizeStyle.HeaderSize );

            Label description = new Label();
            description.Text = reporter.ReportDescription;
            description.Dock = DockStyle.Top;

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Dock = DockStyle.Bottom;
            this.AcceptButton = ok;

            // The table is added first so that it fills what the label and the button leave.
            this.Controls.Add( table );
            this.Controls.Add( description );
            this.Controls.Add( ok );
        }
    }
}
