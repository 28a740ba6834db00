// Stand-in for the maker's Sage.Parser library: only what Sage.Installation calls.
using System;
using System.Collections.Generic;

namespace Sage.Parser
{
    /// <summary>
    /// Parses the program's command-line switches: "/name" or "-name" alone, or with a value
    /// as "/name=value". Names compare case-insensitively; other arguments are left out.
    /// </summary>
    public class CoreParser
    {
        private Dictionary<string, string> m_switches = new Dictionary<string, string>( StringComparer.OrdinalIgnoreCase );

        /// <summary>
        /// Parses the given command-line arguments.
        /// </summary>
        public CoreParser( string[] args )
        {
            foreach ( string arg in args )
            {
                if ( arg.Length < 2 || ( arg[ 0 ] != '/' && arg[ 0 ] != '-' ) )
                {
                    continue;
                }

                int separator = arg.IndexOf( '=' );
                if ( separator < 0 )
                {
                    m_switches[ arg.Substring( 1 ) ] = "true";
                }
                else
                {
                    m_switches[ arg.Substring( 1, separator - 1 ) ] = arg.Substring( separator + 1 );
                }
            }
        }

        /// <summary>
        /// Gets a switch's value, a string: "true" for a switch given without a value, null for
        /// one not given.
        /// </summary>
        public object this[ string name ]
        {
            get
            {
                string value;
                return m_switches.TryGetValue( name, out value ) ? value : null;
            }
        }

        /// <summary>
        /// Gets the parsed switches by name.
        /// </summary>
        protected IDictionary<string, string> Switches
        {
            get { return m_switches; }
        }
    }
}
