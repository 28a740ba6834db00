using System;
using System.Windows.Forms;

using Sage.Installation.Resources;

namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// This abstract class is the base for concrete Installation state definitions.
    /// </summary>
    /// <remarks>
    /// The <see cref="BaseInstallation"/> class by itself includes just two status items, <c>Installed</c> or <c>NotInstalled</c>.
    /// For any other status value are necessary, the class must be derived and included the virtual method
    /// <see cref="GetInstallationStatus"/>.
    /// </remarks>
    public abstract class BaseInstallation
    { 
        private int m_exitCode;
        private string m_exitCodeMessage;
        private BaseStateConfigObj m_stateConfigObj;
        private BaseInstallationController m_installationController;
        
        /// <summary>
        /// A unique identifier for the Installation.
        /// </summary>
        public abstract int Id { get; }

        /// <summary>
        /// A name (short description) of the Installation.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// A description of the installation.
        /// </summary>
        public abstract string Description { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInstallation" /> class.
        /// </summary>
        protected BaseInstallation( BaseStateConfigObj stateConfigObj, BaseInstallationController controller )
        {
            // Both arguments are required, since Events and SharedConfigObj hand them to callers
            // without further checks.
            if ( stateConfigObj == null )
            {
                throw new ArgumentNullException( "stateConfigObj" );
            }

            if ( controller == null )
            {
                throw new ArgumentNullException( "controller" );
            }

            this.m_stateConfigObj = stateConfigObj;
            this.m_installationController = controller;
        }

        /// <summary>
        /// Gets an Events handler to subscribe to installation notifications.
        /// </summary>
        public IStateChangeEvents Events
        {
            get
            {
                return this.m_installationController;
            }
        }

        /// <summary>
        /// Gets the shared configuration object (same config object used by the installation controller).
        /// </summary>
        public BaseStateConfigObj SharedConfigObj
        {
            get
            {
                return this.m_stateConfigObj;
            }
        }
        
        /// <summary>
        /// Performs the installation (Start).
        /// </summary>
        /// <remarks>
        /// Normally this is called directly after a constructor; but it may be used to perform other custom handling.
        /// </remarks>
        public void Install()
        {
            // OnPreInstall runs before the controller starts; an exception here stops the
            // installation before any state runs.
            OnPreInstall();

            //
            // Start the installation controller.
            //
            this.m_installationController.Start();

            //
            // It's ok to read the ExitCodeMessage.  Note that we normally know the ExitCode and ExitCodeMessage now
            // because the InstallationController.Start method above was synchronous (blocking).
            //
            this.m_exitCodeMessage = this.m_installationController.ExitCodeMessage;
            // These values are copied once after Start returns, so later controller runs do not
            // change them until Install is called again.
            this.m_exitCode = this.m_installationController.ExitCode;

            // Results are shown before OnPostInstall runs, so the user sees the message or dialog
            // first.
            OutputInstallationMsg();

            //
            // Whatever the status is, we're done.
            //
            OnPostInstall( ( this.ExitCode == 0 ) );
        }

        /// <summary>
        /// Gets the Status of the installation.
        /// </summary>
        /// <remarks>
        /// The <c>ExitCode</c> is a property reserved specifically for this class (and its <see cref="BaseInstallationController"/>).
        /// If you wish to indicate an exit code for use with external parties, use these ExitCode instead of the typical methods of setting exit codes.
        /// You may still use the typical ones to set your own independent exit code; and then reserve these for a specific purpose.
        /// <para />Use this code when checking the <c>ExitCodeMessage</c> property for notes about what happened in a state.
        /// </remarks>
        public int ExitCode
        {
            get
            {
                return m_exitCode;
            }
        }

        /// <summary>
        /// Gets a message relating to any status errors that were generated during installation.
        /// </summary>
        public string ExitCodeMessage
        {
            get
            {
                return m_exitCodeMessage;
            }
        }

        /// <summary>
        /// Gets a status value for the installation.
        /// </summary>
        /// <returns>Whether or not the asset is installed.</returns>
        /// <remarks>
        /// This is usually implemented as a fast process that simply checks for the presence of an asset which
        /// indicates this asset is installed on this machine.
        /// </remarks>
        public virtual InstallationStatus GetInstallationStatus()
        {
            // The default always reports Installed; derived classes override this to do a real
            // check.
            return InstallationStatus.Installed;
        }

        /// <summary>
        /// Performs an operation before the installation is run.
        /// </summary>
        public virtual void OnPreInstall()
        {
        }

        /// <summary>
        /// Performs an operation after the installation has finished.
        /// </summary>
        /// <param name="installResult">The result of the status bassed as a simple True/False value.</param>
        public virtual void OnPostInstall( bool installResult )
        {
        }

        /// <summary>
        /// Overrides custom failure messages.
        /// </summary>
        /// <returns>The failure message on a custom basis.</returns>
        public virtual string GetCustomFailureMessage()
        {
            return null;
        }

        /// <summary>
        /// Outputs the results of the install to the user interface via standard dialog boxes.
        /// </summary>
        private void OutputInstallationMsg()
        {
            //
            // Notify user of anything notable.
            //
            if ( string.IsNullOrEmpty( this.m_exitCodeMessage ) == false )
            {
                // Any exit message is written even on success, before any warning or failure
                // dialog.
                this.SharedConfigObj.Notify.WriteLine( this.m_exitCodeMessage );
            }

            if ( ExitCode == 0 )
            {
                this.OutputPossibleWarningsMsg();
            }
            else
            {
                this.OutputFailureMsg();
            }
        }

        /// <summary>
        /// Outputs a warning message.
        /// </summary>
        private void OutputPossibleWarningsMsg()
        {
            // Warnings are shown only when the exit code is zero; on failure they are skipped in
            // favour of the failure dialog.
            if ( SharedConfigObj.GetInstallWarnings().Count > 0 )
            {
                // Show a dialog that shows possible issues. 
                SharedConfigObj.ShowPostInstallWarnings();
            }
        }

        /// <summary>
        /// Creates the failure message for the installation.
        /// </summary>
        private void OutputFailureMsg()
        {
            //
            // Clients have an opportunity to override and give their own failure messages on a custom state.
            //
            string failureMessage = this.GetCustomFailureMessage();
            
            // Message priority is the custom message, then the controller's exit message, then the
            // generic resource text, so the dialog never shows empty text.
            if ( string.IsNullOrEmpty( failureMessage ) )
            {
                failureMessage = m_exitCodeMessage;
            }

            //
            // Indicate that something went wrong.
            //
            if ( string.IsNullOrEmpty( failureMessage ) )
            {
                failureMessage = Resources.StateMachine.GenericFailureMessage;
            }

            // The caption is the installation name followed by the standard failed word, separated
            // by one space.
            string title = string.Format( "{0} {1}", this.Name, Sage.StringUtility.StandardStrings.Failed );
            this.SharedConfigObj.Notify.PostSafeMessageBox( failureMessage, title, MessageBoxButtons.OK, MessageBoxIcon.Error );
        }
    }
}
