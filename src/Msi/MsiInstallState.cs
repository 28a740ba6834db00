namespace Sage.Installation.Msi
{
    /// <summary>
    /// Install state of a component or feature (INSTALLSTATE), as the msi.dll imports take and
    /// return it.
    /// </summary>
    public enum MsiInstallState
    {
    }
}
