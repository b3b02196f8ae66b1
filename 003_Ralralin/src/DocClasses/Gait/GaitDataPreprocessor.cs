/*
 * Holds the settings for preparing a working 3D document: a filter specification, an AR filtering
 * flag and the two foot markers. A default low-pass Chebyshev specification is built once for the
 * whole type. The crossing filters share one pattern: find a sample where the trajectory lines up
 * with the axes in e, filter around the sample d steps before it, reading through ReadSample and
 * the working document's 3D data path, and write each result back into the image list.
 */
using System.Collections.Generic;
using VELDENOR;
using Ralralin.DB;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.MathLib1;

namespace Ralralin.DocClasses.Gait
{
    public partial class GaitDataPreprocessor
    {

        IDocument workingDoc;

        public IDocument WorkingDoc => workingDoc;

        public FilterSpecs FilterSettings
        {
            get;
            set;
        }

        public bool ARFiltering
        {
            get;
            set;
        }

        public Marker LeftMarker
        {
            get;
            set;
        }

        /// <summary>
        /// These fields are separate from the LeftMarker and RightMarker auto-properties, so
        /// setting a property does not change them.
        /// </summary>
        Marker leftMarker, rightMarker;

        public Marker RightMarker
        {
            get;
            set;
        }

        static FilterSpecs defaultFilterSpecs;

        static GaitDataPreprocessor()
        {
            // The static constructor runs once, before the type is first used, so every instance
            // shares this single default specification.
            defaultFilterSpecs = new FilterSpecs(MkFilterType.APTChebychev, MkFilterMode.LowPass, FilterWindowMode.Hamming, 8, 10, 500, 3, 2000);
        }

        float threshold;

        bool filtered;

        public bool PrepareWorkingDoc(IDocument srcDoc, bool debug = false)
        {
            return true;
        }

        private void InterpolateGaps(List<Image3D> a, int[] b)
        {
        }

        private double ComputePlaneAngle(int[] a)
        {
            return 0.0;
        }

        private void UpdateCrossFrames(List<Image3D> a, Marker b)
        {
        }

        private double ComputeAngularVelocity(List<Image3D> a, int b)
        {
            return 0.0;
        }

        private void FindMaxAngularVelocities(List<Image3D> a, int[] b, out double c, out double d)
        {
            // b holds a start frame and an end frame. c starts with the value at b[0], and the
            // loop compares only frames b[0]+2 through b[1]-2, leaving b[0]+1 out. With b = {10,
            // 15}, c is the maximum over frames 10, 12 and 13.
            c = this.ComputeAngularVelocity(a, b[0]);
            for (var i = b[0] + 1; i < b[1] - 1; i += 1)
            {
                double num = this.ComputeAngularVelocity(a, i);
                if (i > b[0] + 1)
                {
                    if (c < num)
                    {
                        c = num;
                    }
                }
            }
            // Runs backward from b[1]-1 down to b[0]. The value at
            // b[1]-2 is skipped the same way.
            d = this.ComputeAngularVelocity(a, b[1] - 1);
            // With b = {10, 15}, d is the maximum over frames 14, 12, 11 and 10. b must have at
            // least two elements.
            for (var j = b[1] - 2; j >= b[0]; j -= 1)
            {
                double num2 = this.ComputeAngularVelocity(a, j);
                if (j < b[1] - 2)
                {
                    if (d < num2)
                    {
                        d = num2;
                    }
                }
            }
        }

        private SPoint3D ProjectInverse(MatrixD matrix, SPoint3D point)
        {
            return default(SPoint3D);
        }

        private SPoint3D Project(MatrixD matrix, SPoint3D point)
        {
            return default(SPoint3D);
        }

        public bool DoFilter3D()
        {
            return true;
        }
               

        private void FilterAroundCrossings(List<Image3D> a, int b, int c, int d, SPoint3D[] e, CMkFilter g)
        {
            SPoint3D axis1 = e[0];
            SPoint3D axis2 = e[1];
            SPoint3D xAxis = new SPoint3D(1.0, 0.0, 0.0);
            SPoint3D yAxis = new SPoint3D(0.0, 1.0, 0.0);
            int i = 0;
            // The pre-increment restarts each search one past the last hit. The loop ends when
            // FindNextAlignedIndex returns a negative index, so every aligned sample from index 1
            // onward is filtered, not just the first.
            while ((i = FindNextAlignedIndex(++i, a, b, c, axis1, axis2, xAxis, yAxis)) >= 0)
            {
                // Each returned entry carries an image index and a new value, and the value is
                // written into a in place. workingDoc must be non-null here, because its
                // Data3DPath is read.
                var array = g.DoFiltrAround((i - d), this.ReadSample, this.workingDoc.Data3DPath);
                foreach (FilterBtnB0 result in array)
                {
                    a[(int)result.idx].V = result.nav;
                }
            }
        }

        private void FilterAroundFirstCrossing(List<Image3D> a, int b, int c, int d, SPoint3D[] e, CMkFilter g)
        {
            SPoint3D axis1 = e[0];
            SPoint3D axis2 = e[1];
            SPoint3D xAxis = new SPoint3D(1.0, 0.0, 0.0);
            SPoint3D yAxis = new SPoint3D(0.0, 1.0, 0.0);
            // Only indices b to c-1 are scanned, and the break after the first aligned sample
            // means at most one window is filtered.
            for (var i = b; i < c; i += 1)
            {
                int idx = i;
                if (this.IsAlignedWithTravel(a, idx, axis1, axis2, xAxis, yAxis, true))
                {
                    var array = g.DoFiltrAround((i - d), this.ReadSample, this.workingDoc.Data3DPath);
                    foreach (FilterBtnB0 result in array)
                    {
                        a[(int)result.idx].V = result.nav;
                    }
                    break;
                }
            }
        }

        private void FirFilterAroundFirstCrossing(List<Image3D> a, int b, int c, int d, SPoint3D[] e, FIRfilter g)
        {
            SPoint3D axis1 = e[0];
            SPoint3D axis2 = e[1];
            SPoint3D xAxis = new SPoint3D(1.0, 0.0, 0.0);
            SPoint3D yAxis = new SPoint3D(0.0, 1.0, 0.0);
            // Same single-crossing pass as FilterAroundFirstCrossing, but run with an FIR filter.
            for (var i = b; i < c; i += 1)
            {
                int idx = i;
                if (this.IsAlignedWithTravel(a, idx, axis1, axis2, xAxis, yAxis, true))
                {
                    var array = g.DoFiltrAround((i - d), this.ReadSample, this.workingDoc.Data3DPath);
                    foreach (FilterBtnB0 result in array)
                    {
                        a[(int)result.idx].V = result.nav;
                    }
                    break;
                }
            }
        }

        private bool ReadSample(int a, ref double b, object c, int d)
        {
            return true;
        }

        private bool ReadAlternateSample(int a, ref double b, object c, int d)
        {
            return true;
        }

        private bool ReadThirdSample(int a, ref double b, object c, int d)
        {
            return true;
        }

        private bool IsAlignedWithTravel(List<Image3D> a, int b, SPoint3D axis1, SPoint3D axis2, SPoint3D xAxis, SPoint3D yAxis, bool c = true)
        {
            return true;
        }
    }
}
