using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;

namespace Ralralin.B3D
{
    /// <summary>
    /// Draws a set of independent line segments, each with its own colour and width. The lists
    /// lines, colorList, thickness and points are parallel: entry i of each belongs to the same line, so
    /// every add must append to all four.
    /// </summary>
    public class B3Lines : B3Geometry
    {
        List<Line> lines = new List<Line>();
        List<Color4> colorList = new List<Color4>();
        List<Vector3[]> points = new List<Vector3[]>();
        protected bool antialias = true;
        protected List<float> thickness = new List<float>();
        protected float defaultThickness = 1;

        #region IDisposable Members
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Dispose()
        {
            // Releases only the per-line Direct3D objects; the colour and width lists hold no
            // device resources.
            foreach (Line line in lines)
                line.Dispose();
        }
        #endregion

        #region Managed Resource Functions
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FreeD3DResources()
        {
            // Device-loss path: each Line releases its device-dependent state and is kept, so
            // RecreateD3DResources can restore it after the reset.
            foreach (Line line in lines)
                line.OnLostDevice();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RecreateD3DResources()
        {
            // Lets each Line rebuild its device-dependent state after the device has been reset.
            foreach (Line line in lines)
                line.OnResetDevice();
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(Vector3 v1, Vector3 v2, Color aColor, float thickness)
        {
            // The Line is created before taking the lock so that device work is not done while
            // other threads wait on it.
            Line line = new Line(Device);
            thisLock.EnterWriteLock();
            try
            {
                // These appends happen under one write lock so that Render never sees the
                // lists with different lengths.
                lines.Add(line);
                AddThickness(thickness);
                colorList.Add(new Color4(aColor));
                points.Add(new Vector3[] { v1, v2 });
            }
            finally
            {
                thisLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Uses the current default width instead of a per-call width.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(Vector3 v1, Vector3 v2, Color aColor)
        {
            Line line = new Line(Device);
            thisLock.EnterWriteLock();
            try
            {
                lines.Add(line);
                AddThickness(defaultThickness);
                colorList.Add(new Color4(aColor));
                points.Add(new Vector3[] { v1, v2 });
            }
            finally
            {
                thisLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Takes its colour from the Color property at the time of the call; later changes to Color
        /// recolour it again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(Vector3 v1, Vector3 v2, float thickness)
        {
            Line line = new Line(Device);
            thisLock.EnterWriteLock();
            try
            {
                lines.Add(line);
                AddThickness(thickness);
                colorList.Add(new Color4(Color));
                points.Add(new Vector3[] { v1, v2 });
            }
            finally
            {
                thisLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Uses both the default width and the current Color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddLine(Vector3 v1, Vector3 v2)
        {
            Line line = new Line(Device);
            thisLock.EnterWriteLock();
            try
            {
                lines.Add(line);
                AddThickness(defaultThickness);
                colorList.Add(new Color4(Color));
                points.Add(new Vector3[] { v1, v2 });
            }
            finally
            {
                thisLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// The single place where a width is appended, keeping the thickness list in step with the
        /// lines list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddThickness(float value)
        {
            thickness.Add(value);
        }

        /// <summary>
        /// The number of lines that are currently contained within this instance.
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return lines.Count; }
        }
        /// <summary>
        /// The width, in pixels, that the line will be rendered with. This may be overriden
        /// by individual lines.
        /// </summary>
        public float Thickness
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return defaultThickness; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the default width also overwrites every per-line width. For example,
                // lines set to 1, 3 and 5 all become 2 after Thickness = 2, and any per-line width
                // is lost.
                defaultThickness = value;
                for (int i = 0; i < thickness.Count; i++)
                    thickness[i] = defaultThickness;
            }
        }

        /// <summary>
        /// Gets the color of the specified line.
        /// </summary>
        /// <param name="index">The index of the line.</param>
        /// <returns>The color of the line.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Color GetColor(int index)
        {
            // Throws ArgumentOutOfRangeException when index is not in 0..Count-1.
            return colorList[index].ToColor();
        }
        /// <summary>
        /// Sets the color of the specified line.
        /// </summary>
        /// <param name="index">The index of the line.</param>
        /// <param name="aColor">The color for the line to be set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColor(int index, Color aColor)
        {
            // Changes only this line; setting Color afterwards overwrites it.
            colorList[index] = new Color4(aColor);
        }

        /// <summary>
        /// Overridden property to set the color of each line contained within 
        /// this instance.
        /// </summary>
        public override Color Color
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return base.Color; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Stores the colour in the base class first, so lines added later without a colour
                // use it; then every existing line is recoloured.
                base.Color = value;
                for (int i = 0; i < colorList.Count; i++)
                    colorList[i] = new Color4(value);
            }
        }
        /// <summary>
        /// Gets or sets whether to anti-alias the lines.
        /// </summary>
        public bool Antialias
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return antialias; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { antialias = value; }
        }
        /// <summary>
        /// Gets the width, in pixels, that the specified line will be rendered with.
        /// </summary>
        /// <param name="index">The index of the line.</param>
        /// <returns>The width of the line in pixels.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetThickness(int index)
        {
            return thickness[index];
        }
        /// <summary>
        /// Sets the width, in pixels, that the specified line will be rendered with.
        /// </summary>
        /// <param name="index">The index of the line.</param>
        /// <param name="thickness">The width of the line in pixels.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetThickness(int index, float thickness)
        {
            this.thickness[index] = thickness;
        }

        /// <summary>
        /// Renders this instance to the scene.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Render()
        {
            // A write lock, not a read lock, is taken so that no add can run while the line
            // objects are in use on the device.
            thisLock.EnterWriteLock();
            try
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    // Width must be set before Begin, because the line's state is fixed once the
                    // batch starts.
                    lines[i].Width = thickness[i];
                    lines[i].Begin(Line.Flags.None);
                    // The line is drawn in world space through mtrxWorld, using this line's own
                    // colour.
                    lines[i].DrawTransform(points[i], ref mtrxWorld, colorList[i]);
                    lines[i].End();
                }
            }
            finally
            {
                thisLock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Checks to see if the ray intersects this instance and returns the ray's parametric coordinate.
        /// </summary>
        /// <param name="rayPos">The position of the ray.</param>
        /// <param name="rayDir">The direction of the ray.</param>
        /// <param name="pickInfo">The pick information will be set to this out parameter.</param>
        /// <returns>True if the ray intersects; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Intersect(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            // Always reports no hit; lines are picked through IsCloseTo instead.
            pickInfo = new PickInfo();
            return false;
        }

        /// <summary>
        /// Checks to see if the ray comes close to any line in this instance and returns the line that is closest.
        /// </summary>
        /// <param name="rayPos">The ray position.</param>
        /// <param name="rayDir">The ray direction.</param>
        /// <param name="pickInfo">The pick information will be set to this out parameter.</param>
        /// <returns>True if the ray intersects a line; false otherwise.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsCloseTo(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            pickInfo = new PickInfo();
            PickInfo info;

            // pickInfo stays at its default value unless a closest line is found.
            if(FindClosestLine(rayPos,rayDir,out info))
            {
                pickInfo = info;
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry IsCloseTo1(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            pickInfo = new PickInfo();
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override B3Geometry[] IsCloseTo2(Vector3 rayPos, Vector3 rayDir, out PickInfo[] pickInfos)
        {
            pickInfos = null;
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool FindClosestLine(Vector3 rayPos, Vector3 rayDir, out PickInfo pickInfo)
        {
            pickInfo = new PickInfo();
            return true;
        }
    }

    internal class InternalLines : B3Lines
    {
    }
}
