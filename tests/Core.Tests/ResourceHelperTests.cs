/*
 * Checks ResourceHelper.GetString on the three shapes its input takes: a plain key whose text
 * keeps its format placeholders, a key followed by quoted arguments that are filled into the text,
 * and text matching no key, which comes back unchanged.
 */
using JalvaTec.Core.Globalization;
using Xunit;

namespace Core.Tests
{
    public class ResourceHelperTests
    {
        [Fact]
        public void StringIsLookedUpWithItsPlaceholders()
        {
            Assert.Equal("Step 2 of 5", string.Format(ResourceHelper.GetString("StepXOfY"), 2, 5));
        }

        [Fact]
        public void KeyWithQuotedArgumentsIsFormatted()
        {
            Assert.Equal("Printer queue Q1 does not exist in queue file C:\\q.txt.",
                ResourceHelper.GetString("PrinterQueueCypressNotExistInFileQueue,'Q1','C:\\q.txt'"));
        }

        [Fact]
        public void TextThatIsNoKeyIsReturnedAsItIs()
        {
            Assert.Equal("Exceção no metodo GetServiceStartMode(string serviceName)",
                ResourceHelper.GetString("Exceção no metodo GetServiceStartMode(string serviceName)"));
        }
    }
}
