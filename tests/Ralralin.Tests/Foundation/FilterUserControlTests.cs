using System.Windows.Forms;
using Ralralin.MathLib1;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Foundation
{
    public class FilterUserControlTests
    {
        [Fact]
        public void TheEditorGivesBackTheFilterItWasGiven()
        {
            using (var form = new Form())
            {
                var editor = new FilterUserControl();
                form.Controls.Add(editor);
                form.Show();
                var filter = new FilterSpecs
                {
                    filterID = DataStructuresMath.FilterMemberID.Chebyshev,
                    typeFilterID = DataStructuresMath.FilterTypeID.bandpass,
                    hzC = 10, hzH = 40, hzL = 5,
                    isBypass = true, order = 4, taperWidth = 20
                };
                int changes = 0;
                editor.FilterHasChanged += (s, e) => changes++;

                editor.FilterSettings = filter;

                FilterSpecs read = editor.FilterSettings;
                Assert.Equal(filter.filterID, read.filterID);
                Assert.Equal(filter.typeFilterID, read.typeFilterID);
                Assert.Equal(40, read.hzH);
                Assert.Equal(5, read.hzL);
                Assert.True(read.isBypass);
                Assert.Equal(4, read.order);
                Assert.Equal(20, read.taperWidth);
                Assert.True(changes > 0);
            }
        }

        [Fact]
        public void ALowPassFilterShowsOnlyItsCutOff()
        {
            using (var form = new Form())
            {
                var editor = new FilterUserControl();
                form.Controls.Add(editor);
                form.Show();

                editor.FilterSettings = new FilterSpecs { typeFilterID = DataStructuresMath.FilterTypeID.lowpass, order = 2 };

                Assert.True(editor.Controls.Find("filterHzC", true)[0].Visible);
                Assert.False(editor.Controls.Find("filterHzH", true)[0].Visible);
                Assert.False(editor.Controls.Find("filterHzL", true)[0].Visible);
            }
        }
    }
}
