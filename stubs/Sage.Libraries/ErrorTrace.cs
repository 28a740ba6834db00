// Stand-in for the maker's Sage.Diagnostics library: only what Sage.Installation calls.
using System.Diagnostics;

namespace Sage.Diagnostics
{
    /// <summary>
    /// Writes error and progress lines to the trace listeners.
    /// </summary>
    public static class ErrorTrace
    {
        /// <summary>
        /// Writes the formatted line to <see cref="Trace"/>.
        /// </summary>
        /// <param name="sender">The object that reports the line, or null.</param>
        /// <param name="format">A composite format string.</param>
        /// <param name="args">The values to format.</param>
        public static void WriteLine( object sender, string format, params object[] args )
        {
            Trace.WriteLine( string.Format( format, args ) );
        }
    }
}
