namespace Sage.Installation.Msi
{
    /// <summary>
    /// Feature attributes (INSTALLFEATUREATTRIBUTE) that MsiGetFeatureInfo reports.
    /// </summary>
    public enum MsiInstallFeatureAttribute
    {
    }
}
