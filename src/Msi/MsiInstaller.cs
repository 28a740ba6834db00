using System;
using System.Diagnostics;
using System.IO;

namespace Sage.Installation.Msi
{
    /// <summary>
    /// Wrapper class used to invoke MSI packages.
    /// Note: This class only invokes simple MSI packages (no support for splash screens).
    /// </summary>
    public class MsiInstaller
    {
        #region instance data and types
        // Constants representing the various "interaction mode" command line options for msiexec.exe .
        private const string m_fullInteractionModeSwitch = "/qf";
        private const string m_minInteractionModeSwitch = "/qr";
        private const string m_noInteractionModeSwitch = "/qn";
        private const string m_msiFileExtension = ".msi";
        private const string m_msiExecFilename = "msiexec.exe";

        private int m_exitCode;
        private Process m_msiProcess;
        private bool m_installationStatus;
        #endregion


        #region construction
        public MsiInstaller()
        {
            resetParams();
        }

        private void resetParams()
        {
            // Status starts false, so GetInstallationStatus reports failure until a launch
            // succeeds.
            m_exitCode = 0;
            m_installationStatus = false;
        }
        #endregion


        #region public properties

        #endregion


        #region public methods

        /// <param name="fullPathSetup">
        ///   A fully qualified path, including the associated filename, to the 
        ///   MSI package.
        ///   Note: This class only invokes installation packages which require only
        ///   simple user interface interaction.  Installation packages that require
        ///   a splash screen are not supported.
        /// </param>
        public void Setup(string fullPathSetup)
        {
            this.Setup(fullPathSetup, (string)null);
        }

        public void Setup(string fullPathToSetup, string commandLineArgs)
        {
            this.execSetup(fullPathToSetup, commandLineArgs, null);
        }

        public void Setup(string fullPathToSetup, MsiOptionalParameters optionalParameters)
        {
            this.execSetup(fullPathToSetup, null, optionalParameters);
        }

        public void Setup(string fullPathToSetup, string commandLineArgs, MsiOptionalParameters optionalParameters)
        {            
            this.execSetup(fullPathToSetup, commandLineArgs, optionalParameters);
        }

        private void execSetup(string fullPathToSetup, string commandLineArgs, MsiOptionalParameters optionalParameters)
        {
            // Quotes are stripped first so File.Exists and GetExtension see a plain path.
            fullPathToSetup = formatFullPath(fullPathToSetup, false);
            if (!File.Exists(fullPathToSetup))
            {
                m_installationStatus = false;
                m_exitCode = -1;
                return;
            }

            // An earlier Setup's process no longer runs; its handle is released before it is replaced.
            if (m_msiProcess != null)
                m_msiProcess.Dispose();
            m_msiProcess = new Process();

            // Make sure optional parameters trump a user specificed command line arguments.
            string cmdLineArgs = commandLineArgs;
            // When parameters are given, the generated switches are appended after the caller's
            // arguments.
            if( optionalParameters != null )
                cmdLineArgs = optionalParameters.CreateCommandLineArgs(commandLineArgs);

            string extension = Path.GetExtension(fullPathToSetup);
            // Case-insensitive match, so ".MSI" also runs through msiexec; any other file is
            // started directly with the arguments.
            if (!String.IsNullOrEmpty(extension) && extension.ToLower() == m_msiFileExtension)
            {
                fullPathToSetup = formatFullPath(fullPathToSetup, true);

                // Example: C:\Pkg\a b.msi with "/qn" becomes msiexec.exe /i "C:\Pkg\a b.msi" /qn.
                string extraCommandLineArgs = String.Format("/i {0}", fullPathToSetup);
                if ( !String.IsNullOrEmpty(cmdLineArgs) )
                    extraCommandLineArgs += String.Format(" {0}",cmdLineArgs);

                cmdLineArgs = extraCommandLineArgs;
                // Bare file name; with UseShellExecute false it is found through the normal
                // executable search path.
                fullPathToSetup = m_msiExecFilename;
            }

            try
            {
                m_msiProcess.StartInfo.FileName = fullPathToSetup;
                m_msiProcess.StartInfo.Arguments = cmdLineArgs;
                m_msiProcess.StartInfo.UseShellExecute = false;                
                
                // The return value of Start becomes the launch status that GetInstallationStatus
                // checks first.
                m_installationStatus = m_msiProcess.Start();

                // Wait for the process to exit before we hand control
                // back to the state machine.  (If we don't do this then the state
                // machine will request the exit code before the msi process is
                // complete).
                m_msiProcess.WaitForExit();
                
                // Store the exit code value.
                if (m_msiProcess != null && m_msiProcess.HasExited)
                {
                    // After WaitForExit, HasExited is true here, so the child's real exit code is
                    // kept.
                    m_exitCode = m_msiProcess.ExitCode;
                }
                else
                {
                    m_exitCode = 0;
                }
                
            }
            // Catch some general serious system exceptions that may occur.
            catch (Exception e)
            {
                // Any exception, including a missing executable, is reported as exit code -1 with
                // status false.
                m_installationStatus = false;
                m_exitCode = -1;
                Sage.Diagnostics.ErrorTrace.WriteLine(this, String.Format("Major MSI error: {0}", e.ToString()));
            }
        }

        private string formatFullPath(string fullPath, bool includeQuotes)
        {
            // This function ensures that a filepath has quotes around it (if the flag is signaled)
            // so that the filepath is parsed correctly.  By default the filepath is cleared of quotation 
            // to ensure a clean build of the filepath for the msi installers.
            if (includeQuotes)
            {
                // The path must be non-empty here; the first and last characters are checked
                // separately, so a path already wrapped in quotes is left as is.
                if (fullPath[0] != '\"')
                    fullPath = "\"" + fullPath;
                if (fullPath[fullPath.Length - 1] != '\"')
                    fullPath = fullPath + "\"";
            }
            else
            {
                // Take all the quotes away so that a clean filepath is sent to the system.
                fullPath = fullPath.Replace("\"", "");
            }

            return fullPath;
        }

        private void outputArgs(Sage.Parser.Parsers.Ini.IniParser iniParser)
        {
            if (iniParser == null)
                return;

            iniParser.DumpCommandLineToConsole();
        }

        public void KillMsiSetup()
        {
            // Ends the setup that Setup started while it still runs; Setup then returns with the
            // ended process's exit code.  Without a running setup there is nothing to end.
            try
            {
                if (m_msiProcess != null && !m_msiProcess.HasExited)
                    m_msiProcess.Kill();
            }
            // The process was never started (Start failed), or it ended in the meantime.
            catch (InvalidOperationException)
            {
            }
        }


        /// <summary>
        /// True only for a launched process that exited with 0 or 3010 (success, restart required);
        /// -1 and every other code report false.
        /// </summary>
        public bool GetInstallationStatus()
        {
            // If the process was not launched, then let the caller know it wasn't
            // launched via a false result.
            if (!m_installationStatus)
                return false;

            // NOTE: The whole idea behind this, is we must call this in order for the
            // installation installation process to remain synchronized w/ out sync state
            // machine states.  For instance, the "MS Installing".

            // Check the exit codes and determine if we are okay.
            if (m_exitCode == 0)
                return true;

            // Since success with license "some package" may be different than success with
            // license "other package" we still cannot do much m_exitCode analysis.  We just
            // have to "Allow for something", and we do this by accepting a 3010 as success:

            //    ERROR_SUCCESS_REBOOT_REQUIRED 3010
            //          A restart is required to complete the install.
            //          This message is indicated by the return value of the MsiInstallProduct
            //          and MsiConfigureProduct functions.
            if (m_exitCode == (int)MsiError.SucessRebootRequired)
                return true;

            // The install failed -- report it via the exit code mechanism.
            return false;
        }

        public int ExitCode
        {
            get
            {
                return m_exitCode;
            }
        }
        #endregion


        #region overridden methods

        #endregion

    }
}
