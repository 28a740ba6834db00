using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Text;

using System.Runtime.InteropServices;

using Sage.Diagnostics;
using Sage.Installation.Resources;

namespace Sage.Installation.Msi
{
    /// <summary>
    /// Managed wrappers around Windows Installer API methods.
    /// </summary>
    public class MsiWrapper
    {
        /// <summary>
        /// Thirty-nine characters fit a GUID in its braced string form (38) plus the terminating
        /// null, which is the buffer size the enumeration calls below expect for product and
        /// component codes.
        /// </summary>
        private const int m_standardBufferSize = 39;

        /// <summary>
        /// Returns the string representation of a MsiError.
        /// </summary>
        /// <param name="error">The <see cref="MsiError"/> to convert to a string.</param>
        /// <returns>The localized text for the error.</returns>
        public static string GetMsiErrorString(MsiError error)
        {
            // Get the entry from our Resource entry. 
            string rv = Sage.Installation.Resources.MsiError.ResourceManager.GetString( error.ToString() );

            // If the string is null or empty, simply return "Failed"
            if ( string.IsNullOrEmpty( rv ) )
            {
                // A missing resource entry falls back to the generic failure text, so callers
                // always get a displayable string and never null.
                return Sage.Installation.Resources.MsiError.E_Fail;
            }

            return rv;
        }

        /// <summary>
        /// Enumerates the components that are advertised or installed for all users currently.
        /// </summary>
        /// <returns>A <see cref="StringCollection"/> of GUIDs (enclosed in braces).</returns>
        public static StringCollection GetComponents()
        {
            // Components are returned in the order Windows Installer enumerates them; an empty
            // collection means none were found or the first call failed.
            StringCollection rv = new StringCollection();
            bool moreComponents = true;
            uint index = 0;

            // The same buffer is reused for every index; each result is copied out with ToString
            // before the next call overwrites it.
            StringBuilder component = new StringBuilder( MsiWrapper.m_standardBufferSize );

            do
            {
                // Enumerate until there are no more items. 
                MsiError result = MsiLib.MsiEnumComponents( index++, component );

                if ( result == MsiError.NoMoreItems )
                {
                    moreComponents = false;
                }
                else if ( result == MsiError.Success )
                {
                    rv.Add( component.ToString() );
                }
                else
                {
                    // Any result other than Success or NoMoreItems ends the loop quietly, so a
                    // partial list can be returned without any sign of the error.
                    moreComponents = false;
                }
            }
            while ( moreComponents );

            return rv;
        }

        /// <summary>
        /// Enumerates the features for a given product.
        /// </summary>
        /// <param name="productCode">The product code (or GUID) for the target product.</param>
        /// <returns>A <see cref="StringCollection"/> of feature names.</returns>
        public static StringCollection GetProductFeatures( Guid productCode )
        {
            return GetProductFeatures( productCode.ToString( "B" ) );
        }

        /// <summary>
        /// Enumerates the features for a given product.
        /// </summary>
        /// <param name="productCode">The product code (or GUID) for the target product.</param>
        /// <returns>A <see cref="StringCollection"/> of feature names.</returns>
        public static StringCollection GetProductFeatures( string productCode )
        {
            StringCollection rv = new StringCollection();
            bool moreFeatures = true;
            uint index = 0;
            // Feature names are not GUIDs, so a larger buffer than the 39-character standard is
            // used for both the feature and its parent.
            int bufferSize = 1000;

            // "feature" and "parent" are StringBuilders that will receive the retrieved
            // values. 
            StringBuilder feature = new StringBuilder( bufferSize );
            StringBuilder parent = new StringBuilder( bufferSize );

            do
            {
                // Enumerate until there are no more items. 
                MsiError result = MsiLib.MsiEnumFeatures( productCode, index++, feature, parent );

                if ( result == MsiError.NoMoreItems )
                {
                    moreFeatures = false;
                }
                else if ( result == MsiError.Success )
                {
                    // Only the feature name is collected; the parent name written into the second
                    // buffer is discarded.
                    rv.Add( feature.ToString() );
                }
                else
                {
                    // An unknown product or other failure ends enumeration and yields whatever was
                    // gathered so far, possibly an empty collection.
                    moreFeatures = false;
                }
            }
            while ( moreFeatures );

            return rv;
        }

        /// <summary>
        /// Provides a list of product codes for MSI files that reference the
        /// given upgrade code.
        /// </summary>
        /// <param name="upgradeCode">The upgrade code to search for.</param>
        /// <returns>
        /// The list of product codes associated with the upgrade code.  
        /// An empty collection is return when there are no matches.
        /// </returns>
        public static StringCollection GetRelatedProducts( Guid upgradeCode )
        {
            return GetRelatedProducts( upgradeCode.ToString( "B" ) );
        }

        /// <summary>
        /// Provides a list of product codes for MSI files that reference the
        /// given upgrade code.
        /// </summary>
        /// <param name="upgradeCode">The upgrade code to search for.</param>
        /// <returns>
        /// The list of product codes associated with the upgrade code.  
        /// An empty collection is return when there are no matches.
        /// </returns>
        public static StringCollection GetRelatedProducts( string upgradeCode )
        {
            StringCollection rv = new StringCollection();
            bool moreProducts = true;
            uint index = 0;

            // "product" is a StringBuilder that will receive the retrieved
            // product code.
            StringBuilder product = new StringBuilder( MsiWrapper.m_standardBufferSize );

            do
            {
                // Enumerate until there are no more items. 
                MsiError result = MsiLib.MsiEnumRelatedProducts( 
                    upgradeCode, 
                    0, 
                    index++, 
                    product );

                if ( result == MsiError.NoMoreItems )
                {
                    moreProducts = false;
                }
                else if ( result == MsiError.Success )
                {
                    rv.Add( product.ToString() );
                }
                else
                {
                    // A failing call stops the loop silently, so an error reads the same as having
                    // no related products.
                    moreProducts = false;
                }

            } while ( moreProducts );

            return rv;
        }

        /// <summary>
        /// Returns the list of all Products (aka MSI files) that have been installed and may be
        /// managed by Windows Installer.
        /// </summary>
        /// <returns>A list of <see cref="MsiProductInfo"/> objects.</returns>
        public static Collection<MsiProductInfo> GetInstalledProducts()
        {
            Collection<MsiProductInfo> rv = new Collection<MsiProductInfo>();
            uint index = 0;
            // This capacity is both the StringBuilder size and the starting size passed to
            // MsiGetProductInfo for each property.
            uint bufferSize = 1000;
            bool moreProducts = true;

            // "product" is a StringBuilder that will receive the product code. 
            StringBuilder productCode = new StringBuilder( MsiWrapper.m_standardBufferSize );

            // "sb" is a generic StringBuilder we'll collect info into. 
            StringBuilder sb = new StringBuilder( (int) bufferSize );

            do
            {
                // Enumerate all of the products, looking for them one by one. Keep going as long
                // as we receive Success.
                MsiError result = MsiLib.MsiEnumProducts( index++, productCode );

                // NoMoreItems, or any other result than Success, ends this loop; only a product
                // code that was returned goes on to the property lookups below.
                if ( result != MsiError.Success )
                {
                    moreProducts = false;
                }
                else
                {
                    MsiProductInfo msiInfo = new MsiProductInfo();
                    msiInfo.ProductCode = productCode.ToString();

                    // We've successfully got the product code. Now we want to get additional
                    // information based upon the product code. 
                    // Set up an array of properties we need to gather. 
                    string[] propertiesArray = new string[] { 
                        InstallProperty.VersionString.ToString(),
                        AdvertisedProperty.PackageCode.ToString(),
                        AdvertisedProperty.PackageName.ToString(),
                        AdvertisedProperty.ProductName.ToString()
                    };

                    // The array of property values we are going to retrieve. 
                    string[] propertyValues = new string[ propertiesArray.Length ];

                    bool errorWithProperty = false;

                    for ( int i = 0; i < propertiesArray.Length; i++ )
                    {
                        // The size is reset before every call because MsiGetProductInfo overwrites
                        // it with the length of the value it returned.
                        bufferSize = 1000;

                        // Get the value of the value individual value. 
                        result = MsiLib.MsiGetProductInfo(
                            msiInfo.ProductCode,
                            propertiesArray[ i ],
                            sb,
                            ref bufferSize );

                        if ( result == MsiError.Success )
                        {
                            propertyValues[ i ] = sb.ToString();
                        }
                        else
                        {
                            // Stop and go to the next product. 
                            errorWithProperty = true;
                            // A product whose properties cannot all be read is skipped entirely
                            // rather than added with missing fields.
                            break;
                        }
                    }

                    if ( !errorWithProperty )
                    {
                        // If we got all the properties, place the values into our
                        // struct. 
                        msiInfo.VersionString = propertyValues[ 0 ];
                        msiInfo.PackageCode = propertyValues[ 1 ];
                        msiInfo.PackageName = propertyValues[ 2 ];
                        msiInfo.ProductName = propertyValues[ 3 ];

                        rv.Add( msiInfo );
                    }
                }
            } while ( moreProducts );

            return rv;
        }

        /// <summary>
        /// Determines if the given product is installed.
        /// </summary>
        /// <param name="productCode">The product to lookup.</param>
        /// <returns>true is installed.</returns>
        public static bool IsProductInstalled( Guid productCode )
        {
            return IsProductInstalled( productCode.ToString( "B" ) );
        }

        /// <summary>
        /// Determines if the given product is installed.
        /// </summary>
        /// <param name="productCode">The product to lookup.</param>
        /// <remarks>
        /// Note that we could have used <c>MsiQueryProductState</c> for more flexibility.
        /// But this function is easier.  And it still works for our purposes.
        /// </remarks>
        /// <returns>true is installed.</returns>
        public static bool IsProductInstalled( string productCode )
        {
            // A zero size with a null buffer asks only whether the property exists; the value
            // itself is never read.
            uint size = 0;

            MsiError result = MsiLib.MsiGetProductInfo(
                productCode,
                InstallProperty.InstalledProductName.ToString(),
                null,
                ref size );

            // Only UnknownProduct counts as not installed; any other result, including other
            // errors, is reported as installed.
            if ( result == MsiError.UnknownProduct )
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the version string of a given product
        /// </summary>
        /// <param name="productCode">The product to lookup.</param>
        /// <returns>The version string if installed; otherwise null.</returns>
        public static string GetProductVersionString( Guid productCode )
        {
            return GetProductVersionString( productCode.ToString( "B" ) );
        }

        /// <summary>
        /// Returns the version string of a given product
        /// </summary>
        /// <param name="productCode">The product to lookup.</param>
        /// <returns>The version string if installed; otherwise null.</returns>
        public static string GetProductVersionString( string productCode )
        {
            // The version is read into a 39-character buffer; a longer value would not fit and the
            // call would not succeed.
            uint size = MsiWrapper.m_standardBufferSize;
            StringBuilder sb = new StringBuilder( MsiWrapper.m_standardBufferSize );

            MsiError result = MsiLib.MsiGetProductInfo(
                productCode,
                ProductInformationProperty.ProductVersion.ToString(),
                sb,
                ref size );

            if ( result == MsiError.UnknownProduct )
            {
                // Only UnknownProduct gives null; any other failure returns whatever text the
                // buffer holds, which may be empty.
                return null;
            }

            return sb.ToString();
        }

        /// <summary>
        /// Determines if a product is installed by its upgrade code (the upgrade code
        /// is a deterministic way we can identify a product across versions).
        /// </summary>
        /// <param name="upgradeCode">The upgrade code for the product.</param>
        /// <returns>true is installed.</returns>
        public static bool IsProductInstalledByUpgradeCode( Guid upgradeCode )
        {
            return IsProductInstalledByUpgradeCode( upgradeCode.ToString( "B" ) );
        }

        /// <summary>
        /// Determines if a product is installed by its upgrade code (the upgrade code
        /// is a deterministic way we can identify a product across versions).
        /// </summary>
        /// <param name="upgradeCode">The upgrade code for the product.</param>
        /// <returns>true is installed.</returns>
        public static bool IsProductInstalledByUpgradeCode( string upgradeCode )
        {
            // Any product that GetRelatedProducts lists for the upgrade code counts, regardless of
            // its version.
            return ( MsiWrapper.GetRelatedProducts( upgradeCode ).Count > 0 );
        }

        /// <summary>
        /// Returns the version of the Windows Installer (msi.dll).
        /// </summary>
        /// <returns>the version value.</returns>
        public static Version GetWindowsInstallerVersion()
        {
            // Buffers for the version and language strings. 
            StringBuilder fileVersion = new StringBuilder( 500 );
            StringBuilder language = new StringBuilder( 500 );

            // The sizes tell the API the buffer capacities in characters; the language value is
            // requested but never used.
            uint fileVersionSize = (uint) fileVersion.Capacity;
            uint languageSize = (uint) language.Capacity;

            try
            {
                // Get the version of Msi.dll
                string systemPath = System.Environment.GetFolderPath( System.Environment.SpecialFolder.System );
                // The path is built from the system folder so the msi.dll examined is the one in
                // that folder, e.g. a system folder plus "\" plus msi.dll.
                string fullPathToMsi = string.Format(
                    "{0}{1}{2}",
                    systemPath,
                    System.IO.Path.DirectorySeparatorChar,
                    MsiLib.MsiLibName );
                
                MsiLib.MsiGetFileVersion(
                    fullPathToMsi,
                    fileVersion,
                    ref fileVersionSize,
                    language,
                    ref languageSize );

                // The API result is not checked; if the call failed the empty or malformed string
                // makes the Version constructor throw and the catch handles it.
                return new Version( fileVersion.ToString() );
            }
            catch ( Exception ex )
            {
                ErrorTrace.WriteLine( null, "Error executing MsiGetFileVersion: '{0}.'", ex.Message );
            }

            // On any failure a default Version (0.0) is returned instead of throwing, so callers
            // must treat 0.0 as unknown.
            return new Version();
        }

        /// <summary>
        /// Calls the Windows Installer API directly to install an MSI.
        /// </summary>
        /// <param name="fullPathToMsi">The path to the MSI.</param>
        /// <param name="commandLineArgs">Command line arguments provided to the MSI.</param>
        /// <returns>The return value of the API's MsiInstallProduct method.</returns>
        public static MsiError Install( string fullPathToMsi, string commandLineArgs )
        {
            // This starting value is always overwritten, by the API result or by E_Fail when the
            // call throws.
            MsiError messageResult = MsiError.FileNotFound;

            try
            {
                messageResult = MsiLib.MsiInstallProduct( fullPathToMsi, commandLineArgs );
            }
            catch ( Exception ex )
            {
                // An exception such as a failure to load the library is turned into E_Fail so
                // callers only ever see an MsiError result.
                messageResult = MsiError.E_Fail;
                ErrorTrace.WriteLine( null, "Error installing MSI file '{0}' via MsiInstallProduct: '{1}.'", fullPathToMsi, ex.Message );
            }

            return messageResult;
        }
    }
}
