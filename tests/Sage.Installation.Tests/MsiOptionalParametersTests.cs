/*
 * Tests check the msiexec argument text that MsiOptionalParameters builds: what the defaults give,
 * the fixed order of the switches after the caller's own arguments, and the rules for the logging
 * switch. Each test sets options and compares CreateCommandLineArgs with a whole expected string.
 */
using Sage.Installation.Msi;
using Xunit;

namespace Sage.Installation.Tests
{
    public class MsiOptionalParametersTests
    {
        [Fact]
        public void Defaults_GiveOnlyThePromptRestartSwitch()
        {
            // With nothing set, only the restart prompt switch is produced.
            Assert.Equal( "/promptrestart", new MsiOptionalParameters().CreateCommandLineArgs() );
        }

        [Fact]
        public void EverySwitch_FollowsTheCallersArguments_InOrder()
        {
            MsiOptionalParameters parameters = new MsiOptionalParameters();
            parameters.SetDisplayOptions( MsiOptionalParameters.DisplayOption.QuietMode );
            parameters.SetUserInterfaceLevel( MsiOptionalParameters.UserInterfaceLevel.NoUserInterface );
            parameters.SetLoggingOption( MsiOptionalParameters.LoggingOption.LogVerbose, true );
            parameters.SetLoggingOption( MsiOptionalParameters.LoggingOption.LogAllErrors, true );
            parameters.SetFullPathToLogile( "\"C:\\My Logs\\setup.log\"" );
            parameters.SetRestartOption( MsiOptionalParameters.RestartOption.NoRestart );
            parameters.SetSuppressReboot( true );

            // The class fixes the order: verbose was set before errors, yet the letters come out
            // as "e*v"; a log path already in quotes is not quoted again.
            Assert.Equal(
                "ADDLOCAL=ALL /quiet /qn /le*v \"C:\\My Logs\\setup.log\" /norestart REBOOT=ReallySuppress",
                parameters.CreateCommandLineArgs( "ADDLOCAL=ALL" ) );
        }

        [Fact]
        public void Logging_NeedsAPathAndAnOption_AndLogAllInformationClearsTheOthers()
        {
            MsiOptionalParameters parameters = new MsiOptionalParameters();
            parameters.SetLoggingOption( MsiOptionalParameters.LoggingOption.LogStatus, true );
            // A logging option without a log path gives no /l switch.
            Assert.Equal( "/promptrestart", parameters.CreateCommandLineArgs() );

            parameters.SetFullPathToLogile( "setup.log" );
            parameters.SetLoggingOption( MsiOptionalParameters.LoggingOption.LogAllInformation, true );
            // LogAllInformation drops the earlier LogStatus, giving "/l*", and a bare path is
            // wrapped in quotes.
            Assert.Equal( "/l* \"setup.log\" /promptrestart", parameters.CreateCommandLineArgs() );

            parameters.DisableLoggingOptions();
            // DisableLoggingOptions removes the /l switch though the path is still set.
            Assert.Equal( "/promptrestart", parameters.CreateCommandLineArgs() );
        }
    }
}
