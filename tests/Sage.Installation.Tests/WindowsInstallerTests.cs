/*
 * Each test gets a new temporary folder, and MSI_STUB_STORE is pointed at an installed.txt inside
 * it. A package file is written in which each line is the product code followed by one fact. Tests
 * install that package through MsiWrapper.Install or MsiInstaller.Setup. They then query products,
 * related products, features, components and versions through MsiWrapper. Dispose removes the
 * folder and everything the test wrote there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Sage.Installation.Msi;
using Xunit;

namespace Sage.Installation.Tests
{
    /// <summary>
    /// Runs MsiWrapper and MsiInstaller against the Windows Installer stand-ins of stubs/, each test
    /// with a store of installed products of its own (the tests of this class run one at a time).
    /// </summary>
    public class WindowsInstallerTests : IDisposable
    {
        /// <summary>
        /// Written here in upper-case braced form; tests also look it up in lower case and as a
        /// Guid.
        /// </summary>
        private const string ProductCode = "{6F1C2A4E-0B7D-4C1A-9E55-2D3B4A5C6D7E}";
        private static readonly Guid UpgradeCode = new Guid( "{0A1B2C3D-4E5F-4061-8273-94A5B6C7D8E9}" );
        private const string Component = "{C0FFEE00-1234-4ABC-8DEF-0123456789AB}";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder name.
        /// </summary>
        private string m_folder = Path.Combine( Path.GetTempPath(), Guid.NewGuid().ToString() );
        private string m_package;

        public WindowsInstallerTests()
        {
            Directory.CreateDirectory( m_folder );
            // Environment variables are process-wide, so the next test's constructor overwrites
            // this value with its own folder's store.
            Environment.SetEnvironmentVariable( "MSI_STUB_STORE", Path.Combine( m_folder, "installed.txt" ) );
            m_package = Path.Combine( m_folder, "Sample Product.msi" );
            // Each fact line reads, e.g., "{6F1C2A4E-...} Feature=Main". The upgrade code is
            // written braced and upper-case via ToString( "B" ).ToUpper(), followed by two Feature
            // lines and one Component line.
            File.WriteAllLines( m_package, new[] { "ProductName=Sample Product", "InstalledProductName=Sample Product",
                "VersionString=1.2.3", "ProductVersion=1.2.3", "PackageCode={9B8A7C6D-5E4F-4321-8765-43210FEDCBA9}",
                "PackageName=Sample Product.msi", "UpgradeCode=" + UpgradeCode.ToString( "B" ).ToUpper(),
                "Feature=Main", "Feature=Help", "Component=" + Component }.Select( fact => ProductCode + " " + fact ) );
        }

        public void Dispose()
        {
            // The recursive delete removes the package, the installed-products file and any files
            // a test added.
            Directory.Delete( m_folder, true );
        }

        [Fact]
        public void Install_ThenTheProductIsListedAndInstalled()
        {
            Assert.False( MsiWrapper.IsProductInstalled( ProductCode ) );

            Assert.Equal( MsiError.Success, MsiWrapper.Install( m_package, "" ) );

            MsiProductInfo product = Assert.Single( MsiWrapper.GetInstalledProducts() );
            // The product formats as "name, vversion [ProductCode=..., PackageCode=...]", built
            // from the package's facts.
            Assert.Equal( "Sample Product, v1.2.3 [ProductCode=" + ProductCode + ", PackageCode={9B8A7C6D-5E4F-4321-8765-43210FEDCBA9}]", product.ToString() );
            Assert.Equal( "Sample Product.msi", product.PackageName );
            // Lower-case and Guid forms of the code find the product, but a fresh random Guid does
            // not.
            Assert.True( MsiWrapper.IsProductInstalled( ProductCode.ToLower() ) );
            Assert.True( MsiWrapper.IsProductInstalled( new Guid( ProductCode ) ) );
            Assert.False( MsiWrapper.IsProductInstalled( Guid.NewGuid() ) );
            Assert.Equal( "1.2.3", MsiWrapper.GetProductVersionString( new Guid( ProductCode ) ) );
        }

        [Fact]
        public void RelatedProducts_AreFoundByTheUpgradeCode()
        {
            MsiWrapper.Install( m_package, "" );

            // Cast<string>() lets the returned collection be compared with a string array.
            Assert.Equal( new[] { ProductCode }, MsiWrapper.GetRelatedProducts( UpgradeCode ).Cast<string>() );
            Assert.True( MsiWrapper.IsProductInstalledByUpgradeCode( UpgradeCode ) );
            Assert.False( MsiWrapper.IsProductInstalledByUpgradeCode( Guid.NewGuid() ) );
        }

        [Fact]
        public void FeaturesAndComponents_OfTheInstalledProduct_AreListed()
        {
            MsiWrapper.Install( m_package, "" );

            // Main comes before Help, matching the order of the Feature lines in the package.
            Assert.Equal( new[] { "Main", "Help" }, MsiWrapper.GetProductFeatures( new Guid( ProductCode ) ).Cast<string>() );
            Assert.Equal( new[] { Component }, MsiWrapper.GetComponents().Cast<string>() );
        }

        [Fact]
        public void AnUnknownProductAndAMissingPackage_AreReported()
        {
            // A missing file gives InstallPackageOpenFailed and leaves the installed list empty.
            Assert.Equal( MsiError.InstallPackageOpenFailed, MsiWrapper.Install( Path.Combine( m_folder, "missing.msi" ), "" ) );
            Assert.Empty( MsiWrapper.GetInstalledProducts() );
            // An uninstalled product yields a null version and an empty feature list rather than
            // an exception.
            Assert.Null( MsiWrapper.GetProductVersionString( ProductCode ) );
            Assert.Empty( MsiWrapper.GetProductFeatures( ProductCode ) );
        }

        [Fact]
        public void GetWindowsInstallerVersion_GivesTheVersionOfMsiDll()
        {
            Assert.Equal( new Version( 5, 0, 0, 0 ), MsiWrapper.GetWindowsInstallerVersion() );
        }

        [Fact]
        public void MsiInstaller_RunsAPackageThroughMsiexec()
        {
            MsiOptionalParameters parameters = new MsiOptionalParameters();
            parameters.SetUserInterfaceLevel( MsiOptionalParameters.UserInterfaceLevel.NoUserInterface );
            MsiInstaller installer = new MsiInstaller();
            // ADDLOCAL=ALL is passed as the command-line part of the run.
            installer.Setup( m_package, "ADDLOCAL=ALL", parameters );

            MsiInstaller missing = new MsiInstaller();
            missing.Setup( Path.Combine( m_folder, "missing.msi" ), parameters );

            // Both Setup calls have already returned, so both runs are over; only the run with a
            // zero exit code reports success.
            Assert.True( installer.GetInstallationStatus() );
            Assert.Equal( 0, installer.ExitCode );
            Assert.True( MsiWrapper.IsProductInstalled( ProductCode ) );
            Assert.False( missing.GetInstallationStatus() );
            Assert.NotEqual( 0, missing.ExitCode );
        }

        [Fact]
        public void MsiInstaller_KillMsiSetup_EndsTheRunningSetup()
        {
            string started = Path.Combine( m_folder, "started" );
            // A setup program of the test's own that runs long once it has said it started.
            string setup = Path.Combine( m_folder, "setup.sh" );
            // The script creates the file named by its first argument, then replaces itself with a
            // 60-second sleep. Killing that process therefore ends the run.
            File.WriteAllText( setup, "#!/bin/sh\ntouch \"$1\"\nexec sleep 60\n" );
            // WaitForExit makes sure the script is executable before Setup tries to start it
            // directly.
            Process.Start( "chmod", "+x \"" + setup + "\"" ).WaitForExit();
            MsiInstaller installer = new MsiInstaller();
            installer.KillMsiSetup(); // not started yet: nothing to end
            // Setup blocks while the script runs, so it runs on a thread. IsBackground keeps a
            // stuck thread from holding the test process open.
            Thread setupThread = new Thread( () => installer.Setup( setup, "\"" + started + "\"" ) ) { IsBackground = true };
            setupThread.Start();
            // Waits up to 10 seconds for the marker file, which shows the process is running
            // before it is killed.
            Assert.True( SpinWait.SpinUntil( () => File.Exists( started ), 10000 ) );

            installer.KillMsiSetup();

            // The join succeeds only if the kill made Setup return long before the 60-second sleep
            // ends.
            Assert.True( setupThread.Join( 10000 ) );
            Assert.False( installer.GetInstallationStatus() );
            installer.KillMsiSetup(); // already ended
            MsiInstaller notStarted = new MsiInstaller();
            // The marker is an empty file, so starting it as a program fails.
            notStarted.Setup( started );
            notStarted.KillMsiSetup(); // its process could not be started: the file is no program
        }

        [Fact]
        public void SystemInfo_DescribesThisMachine()
        {
            SystemInfoWrapper.SYSTEM_INFO info = SystemInfoWrapper.GetSystemInfo();

            // Both values are cast to uint to match the SYSTEM_INFO fields.
            Assert.Equal( (uint) Environment.SystemPageSize, info.dwPageSize );
            Assert.Equal( (uint) Environment.ProcessorCount, info.dwNumberOfProcessors );
        }
    }
}
