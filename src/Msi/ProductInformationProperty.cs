namespace Sage.Installation.Msi
{
    /// <summary>
    /// Product information properties that MsiGetProductInfo reads for a product.
    /// </summary>
    public enum ProductInformationProperty
    {
        /// <summary>
        /// Version of the product, as its package states it.
        /// </summary>
        ProductVersion
    }
}
