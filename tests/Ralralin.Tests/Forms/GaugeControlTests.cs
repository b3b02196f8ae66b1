using Ralralin.CaptureUserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
    /// <summary>
    /// A live feedback gauge following the capture variable it is given by name.
    /// </summary>
    public class GaugeControlTests
    {
        [Fact]
        public void AGaugeShowsTheLastScannedValueOfItsVariableAndTheRangeSeenSinceTheFirstScan()
        {
            var force = new SubstituedVariable("Fz", SubstituedVariable.UnitKind.Signed, 12);
            VarDefinitions._Vars.Add(force);
            try
            {
                using (var gauge = new GaugeControl(null))
                {
                    gauge.VarName = "Fz";
                    Assert.Equal(12, gauge.Value);
                    force.Value = 30;
                    gauge.OnNewDataScanned(0, true);
                    force.Value = 20;
                    gauge.OnNewDataScanned(0, false);
                    Assert.Equal(20, gauge.Value);
                    Assert.Equal(20, gauge.MinAccessibleRange);
                    Assert.Equal(30, gauge.MaxAccessibleRange);
                }
            }
            finally
            {
                VarDefinitions._Vars.Remove(force);
            }
        }
    }
}
