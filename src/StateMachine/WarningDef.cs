namespace Sage.Installation.StateMachine
{
    /// <summary>
    /// Data structure class for warnings.
    /// </summary>
    public class WarningDef
    {
        /// <summary>
        /// Both values are fixed when the object is built; there are no setters, so a warning
        /// cannot change after it is created.
        /// </summary>
        private string m_category;
        private string m_warningDescription;

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningDef" /> class.
        /// </summary>
        /// <param name="category">The category of a scanned warning.</param>
        /// <param name="warningDescription">The warning text.</param>
        public WarningDef( string category, string warningDescription )
        {
            this.m_category = category;
            this.m_warningDescription = warningDescription;
        }

        /// <summary>
        /// Gets the category of a scanned warning.
        /// </summary>
        public string Category
        {
            get
            {
                return this.m_category;
            }
        }

        /// <summary>
        /// Gets the warning text.
        /// </summary>
        public string WarningDescription
        {
            get
            {
                return this.m_warningDescription;
            }
        }
    }
}
