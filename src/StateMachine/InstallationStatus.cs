namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Whether an installation's asset is present on this machine.
    /// </summary>
    public enum InstallationStatus
    {
        /// <summary>
        /// The asset is installed.
        /// </summary>
        Installed,

        /// <summary>
        /// The asset is not installed.
        /// </summary>
        NotInstalled
    }
}
