/*
 * Tests for force plates, each built on a one-sample document whose six channels hold force and
 * moment, which is then read back as force, moment and centre of pressure. The plate's location
 * and orientation move those values into the global frame when the second argument is true.
 * Further tests cover the Kistler AA type, a sample with zero vertical force, and saving a plate's
 * description to a file and loading it back.
 */
using System.IO;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Xunit;

namespace Ralralin.Tests.Gait
{
    public class ForcePlateTests
    {
        // A document whose first six channels hold one sample: Fx, Fy, Fz (N) then Mx, My, Mz (N.m).
        static CDocument Document(params short[] values)
        {
            var doc = new CDocument();
            doc.ChanelTab.AddUpTo(6, "Fp1");
            foreach (CADChannel channel in doc.ChanelTab)
                channel.nbIm = 1;
            // Buffers are sized from nbIm, so this follows the loop that sets it and precedes the
            // writes.
            doc.ChanelTab.ReserveRequiredSize();
            for (int i = 0; i < 6; i++)
                doc.ChanelTab[i].Buffer[0] = values[i];
            return doc;
        }

        [Fact]
        public void ChannelsGiveForceMomentAndCentreOfPressure()
        {
            var fp = new CForcePlate(Document(10, -20, 800, 40, -80, 5), 0);
            fp.SetLocation(1, 2, 0);

            Assert.Equal((10.0, -20.0, 800.0), (fp.ForceX(0, false), fp.ForceY(0, false), fp.ForceZ(0, false)));
            Assert.Equal((40.0, -80.0, 5.0), (fp.MomentX(0, false), fp.MomentY(0, false), fp.MomentZ(0, false)));
            // x = -My / Fz, y = Mx / Fz, in the plate's axes, then moved to its place
            Assert.Equal(0.1, fp.PosX(0, false), 9);
            Assert.Equal(0.05, fp.PosY(0, false), 9);
            // The location (1, 2) is added: 1 + 0.1 and 2 + 0.05.
            Assert.Equal(1.1, fp.PosX(0, true), 6);
            Assert.Equal(2.05, fp.PosY(0, true), 6);

            // a plate turned a quarter turn about the vertical
            fp.SetOrientation(System.Math.PI / 2, 0, 0);
            // A quarter turn maps (x, y) to (-y, x): force (10, -20) becomes (20, 10), and the
            // centre of pressure (0.1, 0.05) becomes (-0.05, 0.1), giving 0.95 and 2.1.
            Assert.Equal(20.0, fp.ForceX(0, true), 6);
            Assert.Equal(0.95, fp.PosX(0, true), 6);
            Assert.Equal(2.1, fp.PosY(0, true), 6);
        }

        [Fact]
        public void AKistlerAAPlateGivesItsCentreOfPressureFromTheMomentAboutTheOtherAxis()
        {
            var fp = (CFPKistlerAA)CForcePlate.Create(kFPType.kKISTLERAA);
            fp.Document = Document(10, -20, 800, 40, -80, 5);
            // x = -My / Fz, y = Mx / Fz, as for any plate
            Assert.Equal(0.1, fp.PosX(0, false), 9);
            Assert.Equal(0.05, fp.PosY(0, false), 9);
        }

        [Fact]
        public void NoVerticalForceGivesNoCentreOfPressure()
        {
            var fp = new CForcePlate(Document(10, 0, 0, 40, -80, 0), 0);
            // With Fz = 0 no position is returned and the global coordinates are NaN.
            Assert.False(fp.GetPositionVectorDbl(0, new double[3]));
            Assert.True(double.IsNaN(fp.PosX(0, true)));
        }

        [Fact]
        public void DescriptionFileGivesThePlateOfItsType()
        {
            var kistler = (CFPKistlerAA)CForcePlate.Create(kFPType.kKISTLERAA);
            kistler.Name = "Kistler8861";
            kistler.Sensitivity[3, 2] = 1.5;
            kistler.az0 = -496;
            string file = Path.GetTempFileName() + ".KAA";
            try
            {
                Assert.True(kistler.SaveToFile(file));
                var loaded = Assert.IsType<CFPKistlerAA>(CForcePlate.CreateFromFile(file, null));
                Assert.Equal(("Kistler8861", 1.5, -496.0), (loaded.Name, loaded.Sensitivity[3, 2], loaded.az0));
            }
            finally
            {
                File.Delete(file);
            }
            // Once the file is deleted, no plate is read, but with the third argument true the
            // .KAA extension still gives the type.
            Assert.Null(CForcePlate.CreateFromFile(file, null));
            Assert.IsType<CFPKistlerAA>(CForcePlate.CreateFromFile(file, null, true));
        }
    }
}
