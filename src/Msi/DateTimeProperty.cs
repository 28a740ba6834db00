using System;


namespace Sage.Installation.Msi
{
    /// <summary>
    /// Date and time information. Properties related to the time and date of installation.
    /// </summary>
    public enum DateTimeProperty
    {
        /// <summary>
        /// A string containing the date that the installation was started, in the format yyyymmdd.
        /// </summary>
        Date,

        /// <summary>
        /// String containing the time that the installation was started, in the format hhmmss.
        /// </summary>
        Time
    }
}
