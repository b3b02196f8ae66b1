/*
 * Builds a rectangular grid of line segments over a rectangle in the z = 0 plane. BuildPlan stores
 * the rectangle, the two colours and the cell counts, truncated to int, and then calls BuildLines.
 * BuildLines derives the cell spacing and emits each segment through the inherited AddLine.
 * B3ThinLinedPlan adds, for every cell, a horizontal and a vertical line through the cell's centre
 * in the second colour. B3LinedPlan draws only the main grid lines.
 */
using System.Runtime.CompilerServices;
using SlimDX.Direct3D9;
using SlimDX;
using System.Drawing;

namespace Ralralin.B3D
{
	public class B3ThinLinedPlan : B3ThinLines
    {         
        /// <summary>
        /// lineColor is used for the grid lines on cell boundaries, and alphaColor for the lines
        /// through cell centres.
        /// </summary>
        private Color lineColor,alphaColor;
        private RectangleF plan=new RectangleF();
        private SizeF count=new SizeF();
        /// <summary>
        /// These are cell counts along X and Y, cut down from the SizeF by an int cast, so 2.9
        /// becomes 2.
        /// </summary>
        private int widthCount, heightCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BuildPlan(RectangleF rectf, SizeF sizef, Color c1, Color c2)
        { 
            lineColor = c1;
            alphaColor = c2;
            plan = rectf;
            count = sizef;
            // The cast truncates toward zero. A count below zero makes the line loops in
            // BuildLines run zero times.
            widthCount = (int)sizef.Width;
            heightCount = (int)sizef.Height;

            // BuildLines reads the fields assigned above, so it must run after them.
            BuildLines();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLines()
        {
            // Calculate distance between two columns.
            float widthDistance=0;
            float heightDistance = 0;
           
            // This guard avoids dividing by zero. A zero count leaves the spacing at 0, so a
            // single line is drawn along the rectangle's left or bottom edge.
            if (widthCount != 0)
                widthDistance = (plan.Width) / widthCount;
            if (heightCount != 0)
                heightDistance = (plan.Height) / heightCount;

            Vector3 lineStart;
            Vector3 lineEnd;

            float X = plan.X;
            float Y = plan.Y;

            // The loop runs widthCount + 1 times, so both outer edges are drawn. For X = 0, Width
            // = 10 and widthCount = 2, the spacing is 5 and vertical lines fall at x = 0, 5 and
            // 10.
            for (int i = 0; i < widthCount + 1; i++)
            {
                lineStart = new Vector3(X + (i * widthDistance),Y,0);
                lineEnd = new Vector3(X + (i * widthDistance), Y+plan.Height,0);

                AddLine(lineStart, lineEnd,lineColor);
                // For each main line but the last, heightCount light lines are added, one across the
                // middle of each cell to its right. In total, (w+1) + (h+1) + 2*w*h lines are added;
                // for w = h = 2 that is 14.
                for (int j = 1; j <= heightCount && i < widthCount;j++)
                    AddLine(new Vector3(lineStart.X, lineStart.Y + heightDistance * j - heightDistance / 2, lineStart.Z),
                        new Vector3(lineStart.X+widthDistance, lineStart.Y + heightDistance * j - heightDistance / 2, lineStart.Z),alphaColor);
            }

            // Horizontal lines run from Y to Y + Height. The inner loop adds a vertical line
            // through the centre of each cell in the row above, one cell tall. With width 10 and 2
            // cells these fall at x = 5*1 - 2.5 = 2.5 and x = 7.5.
            for (int j = 0; j < heightCount + 1; j++)
            {
                lineStart = new Vector3(X , Y + (j * heightDistance), 0);
                lineEnd = new Vector3(X+plan.Width , Y + (j * heightDistance), 0);

                AddLine(lineStart, lineEnd,lineColor);
                // The condition j < heightCount skips the top line, because no row of cells lies
                // above it.
                for (int i = 1; i <= widthCount && j < heightCount;i++)
                    AddLine(new Vector3(lineStart.X+widthDistance*i - widthDistance / 2, lineStart.Y, lineStart.Z),
                        new Vector3(lineStart.X+ widthDistance * i - widthDistance / 2, lineStart.Y+heightDistance, lineStart.Z),alphaColor);
            }
        }
    }

    /// <summary>
    /// This class has the same grid layout but no centre lines, so it adds (w+1) + (h+1) lines,
    /// which is 6 for w = h = 2.
    /// </summary>
    public class B3LinedPlan : B3ThinLines
    {                
        private Color lineColor,alphaColor;
        private RectangleF plan = new RectangleF();
        private SizeF count = new SizeF();
        private int widthCount, heightCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BuildPlan(RectangleF rectf, SizeF sizef, Color c1, Color c2)
        {
            lineColor = c1;
            alphaColor = c2;
            plan = rectf;
            count = sizef;
            widthCount = (int)sizef.Width;
            heightCount = (int)sizef.Height;

            BuildLines();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildLines()
        {
            // Calculate distance between two columns.
            float widthDistance = 0;
            float heightDistance = 0;
           

            // Same zero-count guard: the spacing stays 0 and only the edge line at X or Y is
            // drawn.
            if (widthCount != 0)
                widthDistance = (plan.Width) / widthCount;
            if (heightCount != 0)
                heightDistance = (plan.Height) / heightCount;

            
            Vector3 lineStart;
            Vector3 lineEnd;

            float X = plan.X;
            float Y = plan.Y;

            for (int i = 0; i < widthCount+1; i++)
            {
                lineStart = new Vector3(X + (i * widthDistance), Y, 0);
                lineEnd = new Vector3(X + (i * widthDistance), Y + plan.Height, 0);

                AddLine(lineStart, lineEnd, lineColor);
            }

            for (int j = 0; j < heightCount + 1; j++)
            {
                lineStart = new Vector3(X, Y + (j * heightDistance), 0);
                lineEnd = new Vector3(X+plan.Width , Y + (j * heightDistance), 0);

                AddLine(lineStart, lineEnd, lineColor);
                   
            }
        }
    }
}
