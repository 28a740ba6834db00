using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.Installation.Msi
{
    /// <summary>
    /// DLL Imports to exposed methods in msi.dll.
    /// </summary>
    public class MsiLib
    {
        /// <summary>
        /// One constant names the library for every import below and for the MsiLibName property,
        /// so the path used for the version check matches the imported DLL.
        /// </summary>
        private const string m_msiLibName = "msi.dll";

        /// <summary>
        /// Enumerates the advertised or installed products for all users currently. 
        /// </summary>
        /// <param name="index">Index of product to return. 0 to return the first product.</param>
        /// <param name="product">A 39-character buffer that receives the output product code.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiEnumProducts", CharSet = CharSet.Auto)]
        public static extern MsiError MsiEnumProducts(
            uint index,
            StringBuilder product );

        /// <summary>
        /// Enumerates qualifiers and app data strings for a component.
        /// </summary>
        /// <param name="component">Component to enumerate qualifiers for. This parameter is case-sensitive.</param>
        /// <param name="index">Index of qualifier to return. Set to 0 to return the first qualifier.</param>
        /// <param name="qualifier">Buffer to contain the output qualifier string.</param>
        /// <param name="qualifierSize">Specifies the size of the qualifier buffer. On output, the qualifierSize parameter contains the number of TCHARs written to the buffer, not including the terminating null character. If the buffer was too small, the qualifierSize value will not include the size of the string that generated the error.</param>
        /// <param name="appData">Buffer to contain the output data.</param>
        /// <param name="appDataSize">Size of the app data buffer.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiEnumComponentQualifiers", CharSet = CharSet.Auto )]
        public static extern MsiError MsiEnumComponentQualifiers(
            string component,
            uint index,
            StringBuilder qualifier,
            ref uint qualifierSize,
            StringBuilder appData,
            ref int appDataSize );

        /// <summary>
        /// Enumerates the components that are advertised or installed for all users or for the current user.
        /// </summary>
        /// <param name="index">Index of component to return. Specify 0 to return the first component.</param>
        /// <param name="component">A 39-character buffer that receives the output component GUID. </param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiEnumComponents", CharSet = CharSet.Auto )]
        public static extern MsiError MsiEnumComponents(
            uint index,
            StringBuilder component );

        /// <summary>
        /// Gets product information for published and installed products.
        /// </summary>
        /// <param name="product">Product code GUID of the product in either string or packed GUID form.</param>
        /// <param name="property">Property to retrieve.</param>
        /// <param name="value">Buffer that receives the requested property value. It should be at least 39 characters in length.</param>
        /// <param name="valueSize">Pointer to the size of the buffer that is specified by value. When the function succeeds, the variable always receives the number of characters in the string written to the buffer and not including the terminating null character.  (No matter how long the string is.)</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiGetProductInfo", CharSet = CharSet.Auto )]
        public static extern MsiError MsiGetProductInfo(
            string product,
            string property,
            StringBuilder value,
            ref uint valueSize );

        /// <summary>
        /// Gets the version and language information of a installed file or source path to be installed for a product. 
        /// </summary>
        /// <param name="path">Fully qualified name of the file.</param>
        /// <param name="version">Buffer that receives the version string. This parameter can be NULL only if language is NULL.</param>
        /// <param name="versionSize">Size of the buffer that receives the version string.</param>
        /// <param name="language">Buffer that receives the language string. This parameter can be NULL only if version is NULL.</param>
        /// <param name="languageSize">Size of the buffer that receives the language string.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiGetFileVersion", CharSet = CharSet.Auto )]
        public static extern MsiError MsiGetFileVersion(
            string path,
            StringBuilder version,
            ref uint versionSize,
            StringBuilder language,
            ref uint languageSize );

        /// <summary>
        /// Installs or configures a product. 
        /// </summary>
        /// <param name="path">The fully qualified path to an MSI package, including the file name.</param>
        /// <param name="commandLineArgs">The command line property string.</param>
        /// <returns>Returns ERROR_SUCCESS if the function succeeds, or a non-zero error code if the function fails.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiInstallProduct", CharSet = CharSet.Auto )]
        public static extern MsiError MsiInstallProduct(
            string path,
            string commandLineArgs );


        /// <summary>
        /// Enumerates all features for a product. 
        /// </summary>
        /// <param name="product">Product code GUID of the product in either string or packed GUID form.</param>
        /// <param name="index">Index of feature to return. Set to 0 to return the first feature. </param>
        /// <param name="feature">A buffer, at least 39 characters in length, to receive the feature.</param>
        /// <param name="featureParent">A buffer, at least 39 characters in length, to receive the name of the feature's parent.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiEnumFeatures", CharSet = CharSet.Auto )]
        public static extern MsiError MsiEnumFeatures(
            string product,
            uint index,
            StringBuilder feature,
            StringBuilder featureParent );

        /// <summary>
        /// Enumerates the products that are related to the specified upgrade code. 
        /// </summary>
        /// <param name="upgradeCode">A string containing the upgrade code GUID of the product in either string or packed GUID form.</param>
        /// <param name="reserved">Reserved for future use. This parameter must be NULL.</param>
        /// <param name="index">Index of the product to return. Specify 0 to return the first related product.</param>
        /// <param name="product">A buffer to receive the product code.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiEnumRelatedProducts", CharSet = CharSet.Auto )]
        public static extern MsiError MsiEnumRelatedProducts(
            string upgradeCode,
            uint reserved,
            uint index,
            StringBuilder product );

        /// <summary>
        /// Enumerates the sizes required to install the specified components for the install state.
        /// </summary>
        /// <param name="install">Product install handle obtained from MsiOpenPackage or its variants. This parameter should be zero if not used for calculating costs during an installation.</param>
        /// <param name="component">Component code GUID of the selected component in either string or packed GUID form.</param>
        /// <param name="index">Index of the logical drive. To return the first logical drive, specify 0. </param>
        /// <param name="state">Install state to examine.</param>
        /// <param name="drive">A buffer to receive the drive letter of a subsequent logical drive. </param>
        /// <param name="driveSize">Required drive cost in bytes. The required drive space is based on the first drive that contains the component.</param>
        /// <param name="cost">Required drive cost of the drive in bytes.</param>
        /// <param name="tempCost">Required TEMP cost of the drive in bytes.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiEnumComponentCosts", CharSet = CharSet.Auto )]
        public static extern MsiError MsiEnumComponentCosts(
            IntPtr install,
            string component,
            uint index,
            MsiInstallState state,
            StringBuilder drive,
            ref uint driveSize,
            [Out] out int cost,
            [Out] out int tempCost );

        /// <summary>
        /// Retrieves the value associated with a given property. 
        /// </summary>
        /// <param name="productHandle">Product install handle obtained from MsiOpenPackage or its variants.</param>
        /// <param name="property">String that specifies the name of the property to retrieve.</param>
        /// <param name="value">Buffer to receive the value of the property. </param>
        /// <param name="valueSize">Size of the value buffer.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiGetProductProperty", CharSet = CharSet.Auto )]
        public static extern MsiError MsiGetProductProperty(
            IntPtr productHandle,
            string property,
            StringBuilder value,
            ref uint valueSize );


        /// <summary>
        /// Creates an install session for a package.
        /// </summary>
        /// <param name="path">Full path, including the file name of the package to install.</param>
        /// <param name="handle">Handle to an installer package.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiOpenPackage", CharSet = CharSet.Auto )]
        public static extern MsiError MsiOpenPackage(
            string path,
            [Out] out IntPtr handle );

        /// <summary>
        /// Opens a handle to a product for retrieving information or changing the product state.
        /// </summary>
        /// <param name="product">A GUID in either string or packed GUID form that identifies the product.</param>
        /// <param name="handle">Receives a product handle that can used by other install functions. The handle must be closed when it is no longer needed.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiOpenProduct", CharSet = CharSet.Auto )]
        public static extern MsiError MsiOpenProduct(
            string product,
            [Out] out IntPtr handle );

        /// <summary>
        /// Closes an Windows Installer object handle.
        /// </summary>
        /// <param name="handle">Handle to be closed.</param>
        /// <returns>MsiError.Success if successful</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiCloseHandle", CharSet = CharSet.Auto )]
        public static extern MsiError MsiCloseHandle( IntPtr handle );

        /// <summary>
        ///  Retrieves information about a feature of a product.
        /// </summary>
        /// <param name="productHandle">Product handle obtained from MsiOpenPackage or its variants.</param>
        /// <param name="feature">Name of the selected feature.</param>
        /// <param name="attributes">Receives the attributes of the feature.</param>
        /// <param name="title">Buffer to receive the title information about a feature.</param>
        /// <param name="titleSize">Size of title buffer.</param>
        /// <param name="help">Buffer to receive the title information about a feature.</param>
        /// <param name="helpSize">Size of help buffer.</param>
        /// <returns>An MSIERROR_ value indicating the result code of the function. ERROR_SUCCESS if successful.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiGetFeatureInfo", CharSet = CharSet.Auto )]
        public static extern MsiError MsiGetFeatureInfo(
            IntPtr productHandle,
            string feature,
            out MsiInstallFeatureAttribute attributes,
            StringBuilder title,
            ref uint titleSize,
            StringBuilder help,
            ref uint helpSize );

        /// <summary>
        /// Returns the full path to an installed component.
        /// </summary>
        /// <param name="productCode">String that specifies the product code (GUID).</param>
        /// <param name="componentId">String that specifies the component ID (GUID).</param>
        /// <param name="path">Buffer to receive the full path.</param>
        /// <param name="pathSize">Pointer to the size of the buffer.</param>
        /// <returns>The install state of the component.</returns>
        [DllImport( m_msiLibName, SetLastError = false, EntryPoint = "MsiGetComponentPath", CharSet = CharSet.Auto )]
        public static extern MsiInstallState MsiGetComponentPath(
            string productCode,
            string componentId,
            StringBuilder path,
            ref uint pathSize );

        /// <summary>
        /// Gets the MSI Library Name (aka "msi.dll").
        /// </summary>
        public static string MsiLibName
        {
            get
            {
                return MsiLib.m_msiLibName;
            }
        }
    }
}
