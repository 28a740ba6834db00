// An example installer on Sage.Installation. It installs the package that /package= names with
// msiexec.exe and checks the product that /product= names; /unattended shows no dialogs.
using System;
using System.Windows.Forms;

using Sage.Installation.Msi;
using Sage.Installation.StateMachine;
using Sage.IO;
using Sage.Parser;

namespace Sage.Installation.Example
{
    /// <summary>
    /// Writes lines to the console, and shows message boxes and dialogs through Windows Forms;
    /// an unattended install writes a message box's text to the console instead.
    /// </summary>
    class ConsoleNotifier : IInstallationNotifier, IStringWriter
    {
        /// <summary>
        /// Read at each message box call, so the box follows the unattended flag as the config
        /// holds it at that moment.
        /// </summary>
        private BaseStateConfigObj m_config;

        public ConsoleNotifier( BaseStateConfigObj config )
        {
            m_config = config;
        }

        public void WriteLine( string text )
        {
            Console.WriteLine( text );
        }

        public void WriteLine()
        {
            Console.WriteLine();
        }

        /// <summary>
        /// When unattended, the text goes to the console as "caption: text" and OK comes back
        /// whatever the buttons are, so a caller that offers Yes and No gets OK, which is neither.
        /// </summary>
        public DialogResult PostSafeMessageBox( string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon )
        {
            if ( m_config.IsUnattendedInstall )
            {
                Console.WriteLine( "{0}: {1}", caption, text );
                return DialogResult.OK;
            }

            return MessageBox.Show( text, caption, buttons, icon );
        }

        /// <summary>
        /// Shows the dialog modally on the calling thread; this method does not read the unattended
        /// flag.
        /// </summary>
        public void PostSafeDialog( Form dialog )
        {
            dialog.ShowDialog();
        }
    }

    /// <summary>
    /// Reads the unattended flag from the parsed command line and supplies the state ids 100 and 99
    /// that InstallPackageState picks between.
    /// </summary>
    class ExampleConfig : BaseStateConfigObj
    {
        private ConsoleNotifier m_notifier;

        public ExampleConfig( CoreParser parser )
            : base( parser )
        {
            // Set before the notifier is built; a bare /unattended or -unattended, in any case,
            // turns it on, while per the tests a switch with a value, such as /count=3, reads as
            // false.
            this.IsUnattendedInstall = this.GetCommandLineFlag( "unattended" );
            m_notifier = new ConsoleNotifier( this );
        }

        public override int SuccessfulStateId
        {
            get { return 100; }
        }

        public override int FailedStateId
        {
            get { return 99; }
        }

        public override IInstallationNotifier Notify
        {
            get { return m_notifier; }
        }
    }

    /// <summary>
    /// Installs the package through msiexec.exe; fails with its exit code.
    /// </summary>
    class InstallPackageState : BaseInstallationState
    {
        public InstallPackageState( BaseStateConfigObj config )
            : base( config )
        {
        }

        public override int StateId
        {
            get { return 1; }
        }

        public override int NextStateId
        {
            // Failed gives 99; Successful, or a status never set, gives 100.
            get { return this.Status == StateExecutionStatus.Failed ? this.StateConfigObj.FailedStateId : this.StateConfigObj.SuccessfulStateId; }
        }

        /// <summary>
        /// Without /package= the installer gets an empty string, as GetCommandLineString returns ""
        /// for a missing switch.
        /// </summary>
        public override void ExecuteState()
        {
            MsiOptionalParameters parameters = new MsiOptionalParameters();
            if ( this.StateConfigObj.IsUnattendedInstall )
            {
                // Per the parameter tests, this level adds "/qn" to the msiexec arguments.
                parameters.SetUserInterfaceLevel( MsiOptionalParameters.UserInterfaceLevel.NoUserInterface );
            }

            MsiInstaller installer = new MsiInstaller();
            installer.Setup( this.StateConfigObj.GetCommandLineString( "package" ), parameters );

            if ( installer.GetInstallationStatus() )
            {
                this.SetStatus( StateExecutionStatus.Successful );
            }
            else
            {
                this.SetStatus( StateExecutionStatus.Failed );
                // The exit code is cast to MsiError to find its text, e.g. 1603 becomes
                // InstallFailure, a name the enum documents as its text key.
                this.SetExitCodeInfo( installer.ExitCode, MsiWrapper.GetMsiErrorString( (MsiError) installer.ExitCode ) );
            }
        }
    }

    class ExampleController : BaseInstallationController
    {
        private ExampleConfig m_config;

        /// <summary>
        /// The base gets a second ConsoleNotifier, apart from the config's own; both read the same
        /// config.
        /// </summary>
        public ExampleController( ExampleConfig config )
            : base( new ConsoleNotifier( config ) )
        {
            m_config = config;
        }

        protected override void OnAddStates()
        {
            this.AddState( new InstallPackageState( m_config ) );
            this.AddState( new SuccessfulState( m_config ) );
            this.AddState( new FailedState( m_config ) );
        }

        protected override BaseInstallationState GetFirstState()
        {
            // 1 must match InstallPackageState.StateId, so a change to one needs the same change
            // to the other.
            return this.FindState( 1 );
        }

        protected override BaseInstallationState GetLastState()
        {
            return this.FindSuccessfulState();
        }

        /// <summary>
        /// Either terminal state ends the run, so the failed path stops as well as the successful
        /// one.
        /// </summary>
        protected override bool IsLastState( BaseInstallationState state )
        {
            return state is SuccessfulState || state is FailedState;
        }
    }

    class ExampleInstallation : BaseInstallation
    {
        public ExampleInstallation( ExampleConfig config )
            : base( config, new ExampleController( config ) )
        {
        }

        public override int Id
        {
            get { return 1; }
        }

        public override string Name
        {
            get { return "Example"; }
        }

        public override string Description
        {
            get { return "Installs a package with msiexec.exe."; }
        }

        public override InstallationStatus GetInstallationStatus()
        {
            // A missing /product= passes an empty string to the check.
            string product = this.SharedConfigObj.GetCommandLineString( "product" );
            return MsiWrapper.IsProductInstalled( product ) ? InstallationStatus.Installed : InstallationStatus.NotInstalled;
        }
    }

    static class Program
    {
        /// <summary>
        /// Windows Forms message boxes and dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main( string[] args )
        {
            ExampleInstallation installation = new ExampleInstallation( new ExampleConfig( new CoreParser( args ) ) );

            Console.WriteLine( "Status before: {0}", installation.GetInstallationStatus() );
            installation.Install();
            Console.WriteLine( "Status after: {0}", installation.GetInstallationStatus() );
            Console.WriteLine( "Exit code: {0} {1}", installation.ExitCode, installation.ExitCodeMessage );

            foreach ( MsiProductInfo product in MsiWrapper.GetInstalledProducts() )
            {
                Console.WriteLine( "Installed: {0}", product );
            }

            // The installation's exit code becomes the process exit code; a successful run gives
            // 0, per the tests.
            return installation.ExitCode;
        }
    }
}
