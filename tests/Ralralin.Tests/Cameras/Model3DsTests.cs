/*
 * Loads the human body parts model list and saves it from a temp working directory. It reads the
 * resulting 3D.xml back under the "Human3DParts" name and checks names, file names and some of the
 * pelvis, foot and head properties. It also checks that asking for a name the file lacks gives
 * null. The working directory is restored and the folder deleted in finally.
 */
using System;
using System.IO;
using System.Linq;
using Ralralin.B3D;
using Xunit;

namespace Ralralin.Tests.Cameras
{
    public class Model3DsTests
    {
        [Fact]
        public void HumanPartsSavedTo3DXmlLoadBackTheSame()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string current = Environment.CurrentDirectory;
            try
            {
                Environment.CurrentDirectory = folder;
                Model3Ds.LoadHumanParts();
                // Save writes 3D.xml into the working directory, which is why the file is read
                // from the temp folder below.
                Model3Ds.HumanParts.Save();

                Model3Ds saved = Model3Ds.HumanParts;
                Model3Ds loaded = Model3Ds.GetModel3DsFrom(Path.Combine(folder, "3D.xml"), "Human3DParts");

                Assert.Equal(saved.Select(m => m.ModelName), loaded.Select(m => m.ModelName));
                Assert.Equal(saved.Select(m => m.ModelFilename), loaded.Select(m => m.ModelFilename));
                Model3DProperties pelvis = loaded[Model3DParts.Pelvis];
                Assert.Equal(new[] { Model3DParts.Trunk, Model3DParts.LeftThigh, Model3DParts.RightThigh }, pelvis.DistalModel3DParts.ToArray());
                // The offset is cast to double[], so the comparison runs element by element.
                Assert.Equal(new double[] { 0, -0.0955, -0.048 }, (double[])pelvis.GetCenterToDistalDist(Model3DParts.LeftThigh));
                Assert.Equal(new double[] { 0.07, 0.191, 0.096 }, (double[])pelvis.Size);
                Assert.Equal(new float[] { 0, 90, 0 }, loaded[Model3DParts.LeftFoot].AnglesRepos);
                Assert.Null(loaded[Model3DParts.Head].CenterToDistals);
                // A name the file does not hold gives null, not an exception.
                Assert.Null(Model3Ds.GetModel3DsFrom(Path.Combine(folder, "3D.xml"), "Other parts"));
            }
            finally
            {
                Environment.CurrentDirectory = current;
                Directory.Delete(folder, true);
            }
        }
    }
}
