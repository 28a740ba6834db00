// Stand-in for the maker's Sage.StringUtility library: only what Sage.Installation calls.
namespace Sage.StringUtility
{
    /// <summary>
    /// Words that user interfaces share.
    /// </summary>
    public static class StandardStrings
    {
        /// <summary>
        /// The word for an operation that did not succeed.
        /// </summary>
        public const string Failed = "Failed";
    }
}
