namespace Sage.Installation.Msi
{
    /// <summary>
    /// Properties related to an installation that may be used as part of the INSTALLSTATE enumeration. 
    /// </summary>
    public enum InstallationStatusProperty
    {
        /// <summary>
        /// State of the language independent product.
        /// </summary>
        /// <remarks>Value should be placed directly in MSI state machine.</remarks>
        ProductLanguage,
    }
}
