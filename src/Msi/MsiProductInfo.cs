namespace Sage.Installation.Msi
{
    /// <summary>
    /// Information about a product installed through Windows Installer.
    /// </summary>
    public struct MsiProductInfo
    {
        /// <summary>
        /// The product code of the product.
        /// </summary>
        public string ProductCode;

        /// <summary>
        /// The package code of the product.
        /// </summary>
        public string PackageCode;

        /// <summary>
        /// The package name of the product.
        /// </summary>
        public string PackageName;

        /// <summary>
        /// The version string of the product.
        /// </summary>
        public string VersionString;

        /// <summary>
        /// The name of the product.
        /// </summary>
        public string ProductName;

        /// <summary>
        /// Returns a readable description of the product.
        /// </summary>
        /// <returns>The product name, version, product code and package code.</returns>
        public override string ToString()
        {
            // Any field left unset formats as empty text, so products whose lookup failed still
            // print without throwing.
            return string.Format(
                "{0}, v{1} [ProductCode={2}, PackageCode={3}]",
                this.ProductName,
                this.VersionString,
                this.ProductCode,
                this.PackageCode );
        }
    }
}
