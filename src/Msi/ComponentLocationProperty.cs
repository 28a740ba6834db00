namespace Sage.Installation.Msi
{
    /// <summary>
    /// This enumeration indicates Property information related to the source and target location of components.
    /// </summary>
    public enum ComponentLocationProperty
    {
        /// <summary>
        /// Path to the installer database.
        /// </summary>
        OriginalDatabase,

        /// <summary>
        /// Parent of the path to the installer database.
        /// </summary>
        ParentOriginalDatabase,

        /// <summary>
        /// Path to the source.
        /// </summary>
        SourceDir,

        /// <summary>
        /// Path to the target.
        /// </summary>
        TARGETDIR
    }
}
