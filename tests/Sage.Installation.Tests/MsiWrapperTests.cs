/*
 * Checks that MsiWrapper.GetMsiErrorString returns the text of a named MsiError and falls back to
 * the generic unspecified-error text for a value the enum does not name.
 */
using Sage.Installation.Msi;
using Xunit;

namespace Sage.Installation.Tests
{
    public class MsiWrapperTests
    {
        [Fact]
        public void GetMsiErrorString_GivesTheErrorsText_AndE_FailsForAnErrorWithout()
        {
            Assert.Equal( "Product ID is not registered or the product is not installed.", MsiWrapper.GetMsiErrorString( MsiError.UnknownProduct ) );
            Assert.Equal( "The installer encountered an unspecified error. You may find additional information in the log file.", MsiWrapper.GetMsiErrorString( (MsiError) 12345 ) );
        }
    }
}
