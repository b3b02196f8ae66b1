using System;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Foundation
{
    public class ParseExtensionsTests
    {
        [Fact]
        public void ReadsNumbersAndRejectsOtherText()
        {
            Assert.Equal(12, "12".BParse2<int>());
            Assert.Equal(1.5, "1.5".BParse2<double>());
            Assert.Equal(0, ((string)null).BParse2<int>());
            Assert.Throws<FormatException>(() => "twelve".BParse2<int>());
        }

        [Fact]
        public void EnumNamesGoBothWaysAndUnknownNamesAreRejected()
        {
            string text = ControlKind.timeEvents.BStringify();

            Assert.Equal(ControlKind.timeEvents, text.BArrayToType<ControlKind>());
            Assert.Equal(ControlKind.graph, "GRAPH".BArrayToType<ControlKind>());
            Assert.Throws<FormatException>(() => "noSuchKind".BArrayToType<ControlKind>());
            Assert.Throws<FormatException>(() => "99".BArrayToType<ControlKind>());
        }

        [Fact]
        public void UpperFirstLetter()
        {
            Assert.Equal("Left", "left".ToUpperFirstLetter());
            Assert.True("".IsNullOrEmpty());
        }
    }
}
