using System;
using System.Text;
using System.Collections;
using System.Collections.Specialized;

namespace Sage.Installation.Msi
{
    /// <summary>
    /// Optional parameters used to build the command line arguments for MSI packages.
    /// </summary>
    public class MsiOptionalParameters
    {
        #region instance data and types

        public enum DisplayOption
        {
            Normal,
            QuietMode,
            PassiveMode
        }
        public enum UserInterfaceLevel
        {
            NoUserInterface,
            BasicUserInterface,
            ReducedUserInterface,
            FullUserInterface
        }
        public enum LoggingOption
        {
            LogStatus,
            LogNonFatalWarnings,
            LogAllErrors,
            LogStartupActions,
            LogActionSpecificRecords,
            LogUserRequests,
            LogInitialUserInterfaceParameters,
            LogOutOfMemory,
            LogTerminalProperties,
            LogVerbose,
            AppendToExistingFile,
            FlushesEachLineToTheLog,
            LogAllInformation
        }
        public enum RestartOption
        {
            NoRestart,
            PromptRestart,
            ForceRestart
        }

        /// <summary>
        /// Each string array below is indexed by the matching enum's integer value, so entries must
        /// stay in enum declaration order.
        /// </summary>
        private static string[] m_displayChars = new string[] {
             "",                        // Normal.
             "quiet",                   // QuietMode.
             "passive"                  // PassiveMode.
         };
        private static string m_loggingChars = "/l";
        private static string[] m_userInterfaceChars = new string[] {
            "n",          // NoUserInterface.
            "b",          // BasicUserInterface.
            "r",          // ReducedUserInterface.
            "f"           // FullUserInterface.
         };
        /// <summary>
        /// The index of each entry equals the LoggingOption value that selects it, and letters are
        /// emitted in this array order.
        /// </summary>
        private static string[] m_logChars = new string[] {      
             "i",          // LogStatus.
             "w",          // LogNonFatalWarnings.
             "e",          // LogAllErrors.
             "a",          // LogStartupActions.
             "r",          // LogActionSpecificRecords.
             "u",          // LogUserRequests.
             "c",          // LogInitialUserInterfaceParameters.
             "m",          // LogOutOfMemory.
             "p",          // LogTerminalProperties.
             "*v",         // LogVerbose.
             "+",          // AppendToExistingFile.
             "!",          // FlushesEachLineToTheLog.
             "*"           // LogAllInformation.
         };
        private static string[] m_restartChars = new string[] {
            "norestart",                  // NoRestart.
            "promptrestart",              // Prompt.
            "forcerestart"                // ForceReboot.
        };
        /// <summary>
        /// These initial values are overwritten by resetOptions in the constructor.
        /// </summary>
        private MsiOptionalParameters.RestartOption m_restartOption = MsiOptionalParameters.RestartOption.PromptRestart;
        private MsiOptionalParameters.DisplayOption m_displayOptions;
        private MsiOptionalParameters.UserInterfaceLevel m_userInterfaceLevel = MsiOptionalParameters.UserInterfaceLevel.FullUserInterface;
        private bool m_suppressReboot;
        private string m_fullPathToLogfile = "";
        /// <summary>
        /// One bit per LoggingOption, sized from m_logChars so the bit array and the letter table
        /// always have the same length.
        /// </summary>
        private System.Collections.BitArray m_loggingOptions = new BitArray(m_logChars.Length, false);

        #endregion


        #region construction

        /// <summary>
        /// Constructs a "blank" parameter set.
        /// </summary>
        public MsiOptionalParameters()
        {
            resetOptions();
        }

        /// <summary>
        /// Sets all the parameters back to their default value.
        /// Defaults for MSI installation packages:
        ///     1) DisplayOptions = Normal
        ///     2) UserInterfaceLevel = FullUserInterface
        ///     3) RestartOption = PromptRestart
        ///     4) SuppressReboot = FALSE
        ///     5) Logging turned off/not enabled [i.e., DisableLoggingOptions() called]
        ///     6) No logging output path specified (fullPathToLogfile = NULL)
        /// </summary>
        public void resetOptions()
        {
            // Set the display options so that the installation
            // runs in "normal" mode (i.e., where new windows are created).
            this.SetDisplayOptions(DisplayOption.Normal);

            // Sets the UI to 'F' so that the user gets the complete
            // installation user experince.
            this.SetUserInterfaceLevel(MsiOptionalParameters.UserInterfaceLevel.FullUserInterface);

            // Set the restart options so that the installation prompts
            // the user for a reboot at the successful conclusion of
            // the installation.
            this.SetRestartOption(RestartOption.PromptRestart);

            // Tell the installation to not automatically reboot after
            // installation.
            this.SetSuppressReboot(false);

            // Disable all of the logging options so that the caller
            // has to specifically request that logging be enabled.
            this.DisableLoggingOptions();

            // Null, not empty: with no log path handleLoggingOptions emits no /l switch even if
            // logging bits are set.
            m_fullPathToLogfile = null;
        }
        #endregion


        #region public properties

        /// <summary>
        /// Returns a new parameter set holding the default values.
        /// </summary>
        public static MsiOptionalParameters Empty
        {
            get
            {
                return new MsiOptionalParameters();
            }
        }

        public MsiOptionalParameters.DisplayOption Display
        {
            get
            {
                return m_displayOptions;
            }
        }

        public MsiOptionalParameters.UserInterfaceLevel UserInterface
        {
            get
            {
                return m_userInterfaceLevel;
            }
        }

        public bool SuppressReboot
        {
            get
            {
                return m_suppressReboot;
            }
        }

        public MsiOptionalParameters.RestartOption Restart
        {
            get
            {
                return m_restartOption;
            }
        }


        #endregion


        #region public methods    

        /// <summary>
        /// [see enumeration declaration for help]
        /// </summary>
        public void SetDisplayOptions(DisplayOption displayOption)
        {
            m_displayOptions = displayOption;
        }

        public void SetFullPathToLogile(string fullPathToLogfile)
        {
            // Null or empty is stored as given and turns log output off.
            m_fullPathToLogfile = fullPathToLogfile;

            if (String.IsNullOrEmpty(fullPathToLogfile))
                return;

            // Strip the double quotes from the logfile so that there
            // are no left-over quotes after registry Data entries '\"'
            // are consumed.
            m_fullPathToLogfile = m_fullPathToLogfile.Replace("\"", "");
        }

        public string GetFullPathToLogfile()
        {
            return m_fullPathToLogfile;
        }

        /// <summary>
        /// [see enumeration declaration for help]
        /// </summary>
        public void SetUserInterfaceLevel(UserInterfaceLevel userInterfaceLevel)
        {
            m_userInterfaceLevel = userInterfaceLevel;
        }

        /// <summary>
        /// [see enumeration declaration for help]
        /// </summary>
        public void SetRestartOption(RestartOption restartOption)
        {
            m_restartOption = restartOption;
        }

        /// <summary>
        /// [see enumeration declaration for help]
        /// </summary>
        public void SetSuppressReboot(bool shouldSuppressReboot)
        {
            m_suppressReboot = shouldSuppressReboot;
        }

        public void SetLoggingOption(LoggingOption loggingOption, bool isEnabled)
        {
            // A value outside the enum range makes BitArray.Set throw ArgumentOutOfRangeException.
            int index = Convert.ToInt32(loggingOption);

            // Only allow all logging to be set if asking for all logging options.
            // Note: Remember, this is only a bitarray and using the SetAll(false) every time 
            // LogAllInformation is enabled ensures that individual times can be enabled and 
            // disabled without any leftover values remaining that hurts the log parsing.
            if (loggingOption == LoggingOption.LogAllInformation)
            {
                // Enabling LogAllInformation clears every other bit first; disabling it leaves the
                // other bits alone.
                if (isEnabled)
                    m_loggingOptions.SetAll(false);
            }

            m_loggingOptions.Set(index, isEnabled);
        }

        public void DisableLoggingOptions()
        {
            m_loggingOptions.SetAll(false);
        }

        private string createCommandLineArgs()
        {
            // Setup the string collection that will hold all the arguments.
            StringCollection options = new StringCollection();

            // Switch order in the result follows these calls: display, UI level, logging, restart,
            // reboot property.
            handleDisplayOptions(options);
            handleUserInterfaceLevels(options);
            handleLoggingOptions(options);
            handleRestartOption(options);
            handleSuppressReboot(options);

            // Build up a string for the final command line arguments.
            StringBuilder tmpCommandLine = new StringBuilder();

            // Empty entries are skipped; a separator left before a skipped entry is removed by the
            // TrimEnd below.
            for (int i = 0; i < options.Count; i++)
            {
                if (!String.IsNullOrEmpty(options[i]))
                {
                    tmpCommandLine.Append(options[i]);
                    if ((i + 1) < options.Count)
                        tmpCommandLine.Append(" ");
                }
            }

            // With default settings only the restart switch is produced, giving "/promptrestart".
            return tmpCommandLine.ToString().TrimEnd(' ');
        }

        public string CreateCommandLineArgs()
        {
            return this.CreateCommandLineArgs(null);
        }

        /// <summary>
        /// Caller arguments always come first; e.g. "ADDLOCAL=ALL" with default settings gives
        /// "ADDLOCAL=ALL /promptrestart".
        /// </summary>
        public string CreateCommandLineArgs(string existingCommandLineArgs)
        {
            #region create and validate the command line arguments
            string commandLineArgs = "";

            // If the user did not specify any command line arguments then just create 
            // command line arguments to use.
            if (String.IsNullOrEmpty(existingCommandLineArgs))
            {
                commandLineArgs = createCommandLineArgs();
            }
            else
            {
                // This allows users to pass in more complex command line arguments and incorporate
                // them into the command line arguments that they already specified.
                commandLineArgs = String.Format("{0} {1}", existingCommandLineArgs, createCommandLineArgs());
            }
            // Removes spaces left when either part is empty or padded.
            commandLineArgs = commandLineArgs.TrimStart(' ').TrimEnd(' ');
            #endregion

            return commandLineArgs;
        }
        #endregion


        #region overridden methods

        #endregion


        #region helper methods

        private void handleDisplayOptions(StringCollection options)
        {
            int index = (int)m_displayOptions;
            // Index 0 (Normal) maps to an empty string, so Normal adds no switch; QuietMode gives
            // "/quiet".
            if (index < m_displayChars.Length && index > 0)
            {
                options.Add(String.Format("/{0}", m_displayChars[index]));
            }
        }

        private void handleRestartOption(StringCollection options)
        {
            // Always emitted; the value must be a declared RestartOption, since other values throw
            // IndexOutOfRangeException.
            options.Add(String.Format("/{0}", m_restartChars[(int)m_restartOption]));
        }

        private void handleSuppressReboot(StringCollection options)
        {
            // Passed as a bare Windows Installer PROPERTY=VALUE argument.
            if (m_suppressReboot)
                options.Add("REBOOT=ReallySuppress");
        }

        private void handleUserInterfaceLevels(StringCollection options)
        {
            // Full UI is the msiexec default, so no /q switch is added for it; the other levels
            // give /qn, /qb or /qr.
            if (m_userInterfaceLevel != MsiOptionalParameters.UserInterfaceLevel.FullUserInterface)
            {
                int index = (int)m_userInterfaceLevel;
                if (index < m_userInterfaceChars.Length)
                {
                    options.Add(String.Format("/q{0}", m_userInterfaceChars[index]));
                }
            }
        }

        private void handleLoggingOptions(StringCollection options)
        {
            // Logging needs both a path and at least one enabled option.
            if (String.IsNullOrEmpty(m_fullPathToLogfile))
                return;

            StringBuilder logOptions = new StringBuilder();
            logOptions.Append(m_loggingChars);

            bool logging = false;
            for (int i = 0; i < m_loggingOptions.Count; i++)
            {
                if (m_loggingOptions.Get(i))
                {
                    // Example: LogAllErrors and LogVerbose with path setup.log produce /le*v
                    // "setup.log".
                    logOptions.Append(m_logChars[i]);
                    logging = true;
                }
            }

            // Quoted so paths with spaces survive; SetFullPathToLogile has already removed
            // embedded quotes.
            logOptions.Append(String.Format(" \"{0}\"", m_fullPathToLogfile));
            if (logging)
                options.Add(logOptions.ToString());
        }

        #endregion
    }
}
