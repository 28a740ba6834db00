// Stand-in for the maker's Sage.Parser library: only what Sage.Installation calls.
using System;
using System.Collections.Generic;

namespace Sage.Parser.Parsers.Ini
{
    /// <summary>
    /// A command-line parser that can print what it parsed.
    /// </summary>
    public class IniParser : CoreParser
    {
        /// <summary>
        /// Parses the given command-line arguments.
        /// </summary>
        public IniParser( string[] args )
            : base( args )
        {
        }

        /// <summary>
        /// Prints each parsed switch as "name=value" on the console.
        /// </summary>
        public void DumpCommandLineToConsole()
        {
            foreach ( KeyValuePair<string, string> entry in Switches )
            {
                Console.WriteLine( "{0}={1}", entry.Key, entry.Value );
            }
        }
    }
}
