// Stand-in for the maker's Sage.IO library: only what Sage.Installation calls.
namespace Sage.IO
{
    /// <summary>
    /// Something that takes lines of text, such as a console or a log. The caller implements it.
    /// </summary>
    public interface IStringWriter
    {
        /// <summary>
        /// Writes a line of text.
        /// </summary>
        void WriteLine( string text );

        /// <summary>
        /// Writes an empty line.
        /// </summary>
        void WriteLine();
    }
}
