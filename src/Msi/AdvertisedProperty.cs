using System;
using System.Collections.Generic;


namespace Sage.Installation.Msi
{
    /// <summary>
    /// Advertised product information. Advertised product information that is available even when the product is not necessarily installed.
    /// </summary>
    public enum AdvertisedProperty
    {
        /// <summary>
        /// Name of a list of transforms: a list of languages.
        /// </summary>
        Transforms,

        /// <summary>
        /// List of languages supported by the product.
        /// </summary>
        Language,

        /// <summary>
        /// Name of the product.
        /// </summary>
        ProductName,

        /// <summary>
        /// Intended assignment of the application. User or machine.
        /// </summary>
        AssignmentType,

        /// <summary>
        /// Package code of the product.
        /// </summary>
        PackageCode,
        
        /// <summary>
        /// Version of the product.
        /// </summary>
        Version,
        
        /// <summary>
        /// Icon for the product.
        /// </summary>
        ProductIcon,

        /// <summary>
        /// Name of the application.
        /// </summary>
        PackageName,

        /// <summary>
        /// Indicates whether the installed application can run with a standard users account or should allow operation with administrative privileges.
        /// </summary>
        AuthorizedLUAApp
    }
}
