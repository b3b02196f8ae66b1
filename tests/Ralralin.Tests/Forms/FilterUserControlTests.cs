/*
 * Checks the filter editor control hosted in a shown form. Setting FilterSettings fills the
 * editor's fields, reading it back gives the same spec, and FilterHasChanged fires. The filter
 * type decides which frequency fields are visible.
 */
using System.Windows.Forms;
using Ralralin.MathLib1;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.MathLib1.DataStructuresMath;

namespace Ralralin.Tests.Forms
{
    public class FilterUserControlTests
    {
        [Fact]
        public void FilterEditorGivesBackWhatItWasSetToAndReportsEachChange()
        {
            using (var form = new Form())
            {
                var editor = new FilterUserControl();
                form.Controls.Add(editor);
                // The form is shown because a child control's Visible reads false while its form
                // is hidden.
                form.Show();
                FilterSpecs? reported = null;
                // Keeps the last spec the event carried; it stays null if the event never fires.
                editor.FilterHasChanged += (s, e) => reported = e.FilterSpecifs;

                editor.FilterSettings = new FilterSpecs { filterID = FilterMemberID.Bessel, typeFilterID = FilterTypeID.bandpass, hzC = 50, hzH = 120, hzL = 20, order = 4, taperWidth = 10 };

                FilterSpecs back = editor.FilterSettings;
                Assert.Equal(FilterMemberID.Bessel, back.filterID);
                Assert.Equal(FilterTypeID.bandpass, back.typeFilterID);
                // hzC, hzH and hzL are compared together as one array, in that order.
                Assert.Equal(new[] { 50.0, 120.0, 20.0 }, new[] { back.hzC, back.hzH, back.hzL });
                Assert.Equal(4, back.order);
                Assert.Equal(10, back.taperWidth);
                Assert.NotNull(reported);
            }
        }

        [Fact]
        public void LowPassShowsOnlyTheCutOffAndNoneShowsNoFrequency()
        {
            using (var form = new Form())
            {
                var editor = new FilterUserControl();
                form.Controls.Add(editor);
                form.Show();
                var hzC = (Control)editor.Controls.Find("filterHzC", true)[0];
                var hzH = (Control)editor.Controls.Find("filterHzH", true)[0];

                // A low-pass filter shows filterHzC and hides filterHzH.
                editor.FilterSettings = new FilterSpecs { typeFilterID = FilterTypeID.lowpass, hzC = 10, order = 2 };
                Assert.True(hzC.Visible);
                Assert.False(hzH.Visible);

                // With no filter type, filterHzC is hidden as well.
                editor.FilterSettings = new FilterSpecs { typeFilterID = FilterTypeID.none, order = 2 };
                Assert.False(hzC.Visible);
            }
        }
    }
}
