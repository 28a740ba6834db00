using System;


namespace Sage.Installation.Msi
{
    /// <summary>
    /// Product install information. A set of properties associated with an installed product
    /// </summary>
    public enum InstallProperty
    {
        /// <summary>
        /// State of the product.
        /// </summary>
        State,

        /// <summary>
        /// URL of the help website.
        /// </summary>
        HelpLink,

        /// <summary>
        /// Telephone information for help.
        /// </summary>
        HelpTelephone,

        /// <summary>
        /// Date of installation.
        /// </summary>
        InstallDate,

        /// <summary>
        /// Product name.
        /// </summary>
        InstalledProductName,

        /// <summary>
        /// Location of the install.
        /// </summary>
        InstallLocation,

        /// <summary>
        /// Location of the source
        /// </summary>
        InstallSource,

        /// <summary>
        /// Path to the local package.
        /// </summary>
        LocalPackage,

        /// <summary>
        /// Value for the Publisher field.
        /// </summary>
        Publisher,

        /// <summary>
        /// URL of the information website (not help).
        /// </summary>
        URLInfoAbout,

        /// <summary>
        /// URL of the update website.
        /// </summary>
        URLUpdateInfo,

        /// <summary>
        /// Minor version.
        /// </summary>
        VersionMinor,

        /// <summary>
        /// Major version.
        /// </summary>
        VersionMajor,

        /// <summary>
        /// Version string.
        /// </summary>
        VersionString,
    }
}
