/*
 * Tests drive a TestInstallation whose states each run a given action, against a TestConfig whose
 * notifier records the lines, message boxes and dialogs it receives. Each test runs Install or a
 * config method and then checks the event log, the exit code and message, and what the notifier
 * recorded. Expected texts come from the library's resources through Text, so a test keeps passing
 * when a resource string is reworded.
 */
using System;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Sage.Installation.StateMachine;
using Xunit;

namespace Sage.Installation.Tests
{
    public class InstallationTests
    {
        /// <summary>
        /// Reads the key from the StateMachine resource in the assembly that holds
        /// BaseInstallation, the same resource the installation shows its texts from.
        /// </summary>
        private static string Text( string key )
        {
            return new ResourceManager( "Sage.Installation.Resources.StateMachine", typeof( BaseInstallation ).Assembly ).GetString( key );
        }

        [Fact]
        public void Install_RunsTheStatesToTheSuccessfulState()
        {
            TestConfig config = new TestConfig();
            // The action does nothing, so no state fails and the run should reach the successful
            // state.
            TestInstallation installation = new TestInstallation( config, state => { } );

            installation.Install();

            Assert.Equal( 0, installation.ExitCode );
            // The final state is marked "last" and ends with NotExecuted; in the failing tests the
            // final state 99 ends with Failed instead.
            Assert.Equal( new[] { "started", "start 1", "end 1 Successful", "start 100 last", "end 100 NotExecuted", "ended" }, installation.Log );
            Assert.Contains( Text( "OnFinishedOKMsg" ), config.Notifier.Lines );
            Assert.Empty( config.Notifier.MessageBoxes );
        }

        [Fact]
        public void Install_AFailingState_HandsItsExitCodeAndMessageToTheInstallation()
        {
            TestConfig config = new TestConfig();
            bool diskFull = true;
            // The lambda captures diskFull, so setting it to false later changes how the same
            // installation's state behaves on its second run.
            TestInstallation installation = new TestInstallation( config, state => { if ( diskFull ) state.Fail( 1603, "The disk is full." ); } );

            installation.Install();

            Assert.Equal( 1603, installation.ExitCode );
            Assert.Equal( "The disk is full.", installation.ExitCodeMessage );
            Assert.Equal( new[] { "started", "start 1", "end 1 Failed", "start 99 last", "end 99 Failed", "ended" }, installation.Log );
            Assert.Contains( Text( "OnFinishedNOKMsg" ), config.Notifier.Lines );
            Assert.Contains( "The disk is full.", config.Notifier.Lines );
            // The recorded box is "caption: text"; the caption is the installation name followed
            // by the word Failed.
            Assert.Equal( new[] { "Sample Failed: The disk is full." }, config.Notifier.MessageBoxes );

            // Run again once the disk has room: the earlier failure is not reported again.
            diskFull = false;
            // A second Install must reset the exit code to 0 and the message to null, and must not
            // post another box, so MessageBoxes still holds the first one only.
            installation.Install();

            Assert.Equal( 0, installation.ExitCode );
            Assert.Null( installation.ExitCodeMessage );
            Assert.Single( config.Notifier.MessageBoxes );
        }

        [Fact]
        public void FailureMessage_IsTheCustomOne_ElseTheGenericOne()
        {
            TestConfig config = new TestConfig();
            // A custom failure message replaces the state's own message in the box.
            TestInstallation installation = new TestInstallation( config, state => state.Fail( 5, "Access denied." ) );
            installation.CustomFailureMessage = "Ask an administrator.";
            installation.Install();

            TestConfig silentConfig = new TestConfig();
            // A state that fails with code 0 and no message: the installation reports 39321 rather
            // than 0, and the box falls back to the generic failure text.
            TestInstallation silent = new TestInstallation( silentConfig, state => state.Fail( 0, null ) );
            silent.Install();

            Assert.Equal( new[] { "Sample Failed: Ask an administrator." }, config.Notifier.MessageBoxes );
            Assert.Equal( 39321, silent.ExitCode );
            Assert.Equal( new[] { "Sample Failed: " + Text( "GenericFailureMessage" ) }, silentConfig.Notifier.MessageBoxes );
        }

        [Fact]
        public void Install_AStateThatThrows_RunsTheFailedState()
        {
            TestConfig config = new TestConfig();
            // An exception from a state is not passed on: the state ends Failed, the exit code
            // becomes -1 and the exception message is shown.
            TestInstallation installation = new TestInstallation( config, state => { throw new InvalidOperationException( "Lost the package." ); } );

            installation.Install();

            Assert.Equal( -1, installation.ExitCode );
            Assert.Equal( new[] { "started", "start 1", "end 1 Failed", "start 99 last", "end 99 Failed", "ended" }, installation.Log );
            Assert.Equal( new[] { "Sample Failed: Lost the package." }, config.Notifier.MessageBoxes );
        }

        [Fact]
        public void InstallWarnings_OnYes_ShowTheReportDialogWithTheRows()
        {
            TestConfig config = new TestConfig();
            TestInstallation installation = new TestInstallation( config, state =>
            {
                // Warnings added while a state runs are reported after the run: one question box,
                // then, on the notifier's default answer, the report dialog.
                config.AddInstallWarning( "Disk", "Little space is left." );
                config.AddInstallWarning( "Service", "The service was not restarted." );
            } );

            installation.Install();

            Assert.Equal( new[] { Text( "ShowInstallWarningsCaption" ) + ": " + Text( "ShowPostInstallWarningsMessage" ) }, config.Notifier.MessageBoxes );
            Form dialog = Assert.Single( config.Notifier.Dialogs );
            Assert.Equal( Text( "WarningsTitle" ), dialog.Text );
            Assert.Contains( dialog.Controls.OfType<Label>(), label => label.Text == Text( "WarningsDescription" ) );
            ListView table = dialog.Controls.OfType<ListView>().Single();
            // The column headers are those of WarningErrorColumnStyle.CategoryDescription; rows
            // are numbered from 1 in the order the warnings were added.
            Assert.Equal( new[] { "No.", "Category", "Description" }, table.Columns.Cast<ColumnHeader>().Select( column => column.Text ) );
            Assert.Equal(
                new[] { "1 Disk Little space is left.", "2 Service The service was not restarted." },
                table.Items.Cast<ListViewItem>().Select( item => string.Join( " ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select( cell => cell.Text ) ) ) );
        }

        [Fact]
        public void PreInstallWarnings_OnNoOrUnattended_ShowNoDialog()
        {
            TestConfig config = new TestConfig();
            config.AddPreInstallWarning( "Disk", "Little space is left." );
            // Answering No to the question leaves one box, no dialog, and
            // DidShowPreInstallWarnings false.
            config.Notifier.Answer = DialogResult.No;
            config.ShowPreInstallWarnings();

            TestConfig unattended = new TestConfig();
            // An unattended config posts neither the question nor the dialog.
            unattended.IsUnattendedInstall = true;
            unattended.AddPreInstallWarning( "Disk", "Little space is left." );
            unattended.ShowPreInstallWarnings();

            Assert.Single( config.Notifier.MessageBoxes );
            Assert.Empty( config.Notifier.Dialogs );
            Assert.False( config.DidShowPreInstallWarnings );
            Assert.Empty( unattended.Notifier.MessageBoxes );
            Assert.Empty( unattended.Notifier.Dialogs );
        }

        [Fact]
        public void CommandLine_FlagsAndStrings_ReadTheParsedSwitches()
        {
            // "package.msi" starts with neither a slash nor a dash, so the parser drops it; "-log"
            // counts like "/log".
            TestConfig config = new TestConfig( "/quiet", "-log=setup.log", "/count=3", "package.msi" );

            // Switch names compare without regard to case, so "QUIET" finds "/quiet".
            Assert.True( config.GetCommandLineFlag( "QUIET" ) );
            // A switch given with a value, such as /count=3, does not read as a flag.
            Assert.False( config.GetCommandLineFlag( "count" ) );
            Assert.False( config.GetCommandLineFlag( "missing" ) );
            Assert.Equal( "setup.log", config.GetCommandLineString( "log" ) );
            // A missing string switch reads as an empty string, not null, though the parser's
            // indexer gives null for it.
            Assert.Equal( "", config.GetCommandLineString( "missing" ) );
        }
    }
}
