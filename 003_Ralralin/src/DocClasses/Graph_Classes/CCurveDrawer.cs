using System;
using System.Collections.Generic;
using System.Linq;

using Ralralin.DocClasses.Variable_Classes;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ralralin.DocClasses.Graph_Classes
{
    // Called once a curve drawer has run past the right edge of the drawing area
    public delegate void EndDrawCallBack();

    /// <summary>
    /// Draws one variable of a multi-variable graph as successive post rectangles, left to right,
    /// stopping once the drawing area width is used up.
    /// </summary>
    public class CCurveDrawer
    {
        CMultiVarGraph theGraph;
        CVariable theVariable;

        private int deltaPosition;     // Position up-left corner
        private int deltaDrawing;      // Position low-right corner
        /// <summary>
        /// padj and dadj are subtracted from each post's width so all graphs stay aligned.
        /// </summary>
        private int padj;
        private int dadj;
        private EndDrawCallBack EndCallBack;

        // constructor
        public CCurveDrawer(CMultiVarGraph aGraph, CVariable aVariable, int aP, int aD, EndDrawCallBack anEndCallBack = null)
        {
            theGraph = aGraph;
            theVariable = aVariable;

            // Profondeur d'adjustement pour garantir l'alignement de tous les graphs
            padj = aP;
            dadj = aD;

            // Delegue pour savoir quand le curveDrawer a fini
            EndCallBack = anEndCallBack;
        }

        // Draws post stim curves
        public void DrawCurve(Region clip = null)
        {
            DrawTrace();

            // Drawing starts at the drawing area's left edge; deltaDrawing is the running offset
            // from there.
            deltaPosition = theGraph.Doc.DrawingArea.X;
            deltaDrawing = 0;       //corrige le bug du dessin

            // Number to draw
            int numDraw = theVariable.PostNStim;

            // Draw scanning all posts
            int postNumber = 1;

            // Posts are numbered from 1 while Post is indexed from 0, hence postNumber - 1.
            while (postNumber <= numDraw)
            {
                // Posts that are visible in the clip are skipped, yet the offset still advances so
                // later posts keep their places.
                if (clip == null || !clip.IsVisible(deltaPosition + deltaDrawing, theGraph.DrawingRect.Top, theGraph.Resolution, theGraph.GetYMax()))
                {
                    // Draws current post
                    DrawPost(postNumber, padj, clip);

                    // Advance in drawing
                    deltaDrawing += theGraph.TimeToPosition(theVariable.Post[postNumber - 1].Duration)- padj - dadj;
                }
                else
                {
                    // Advance in drawing without drawing
                    deltaDrawing += theGraph.TimeToPosition(theVariable.Post[postNumber - 1].Duration) - padj - dadj;
                }

                // Curve is drown ?
                if (deltaDrawing > (theGraph.Doc.DrawingArea.Width - deltaPosition))
                {
                    // The callback fires once, only when the drawing runs past the right edge, not
                    // when all posts fit.
                    if (EndCallBack != null)
                        EndCallBack();
                    break;
                }

                // Go to next post
                postNumber++;
            }
        }

        /// <summary>
        /// Draws the variable's values over the graph's window, scaled to its range in its
        /// rectangle.
        /// </summary>
        private void DrawTrace()
        {
            Rectangle rect = theGraph.GetVarRect(theVariable);
            theGraph.GetAmplitudeRange(theVariable, out double min, out double max);
            var points = new List<PointF>();
            for (int im = theGraph.FirstImage; im <= theGraph.LastImage; im++)
                if (theVariable.Calvar(theVariable.NuEchIm(im), out double value) && !double.IsNaN(value))
                    points.Add(new PointF(theGraph.AbsoluteTimeToPosition(theGraph.Doc.cImTime(im)), (float)(rect.Bottom - 1 - (value - min) * (rect.Height - 2) / (max - min))));
            if (points.Count > 1)
                using (Pen pen = new Pen(theVariable.Color))
                    theGraph.DrawLines(pen, points.ToArray());
        }

        /// <summary>
        /// Draws post anIndex (1-based) as a rectangle between the amplitude positions of 0 and the
        /// full-scale value.
        /// </summary>
        private void DrawPost(int anIndex, int P, Region clip)
        {
            int x1, y1;
            int x2, y2;

            // Any failure reading the post or computing positions skips this post without drawing.
            try
            {
                // First point position
                double Duration = theVariable.Post[anIndex - 1].TimeStamp.Duration - P;
                x1 = deltaPosition + deltaDrawing;
                y1 = PositionToValueGraph(P, 0).Y;

                // Second point position
                x2 = deltaPosition + deltaDrawing + theGraph.TimeToPosition(Duration);
                // Full scale is 100 shifted by ResolutionScale, e.g. 100 << 2 = 400.
                y2 = PositionToValueGraph(P, 100 << theVariable.ResolutionScale).Y;

            } catch (Exception)
            {
                // Sorry buffer is too small
                return;
            }

            // Height is the absolute difference plus one, so equal y values still give a one-pixel
            // rectangle.
            if (clip == null || !clip.IsVisible(x1, Math.Min(y1, y2), x2 - x1, Math.Abs(y2 - y1) + 1))
            {
                // Draw curve display
                using (Pen pen = new Pen(theVariable.Color))
                    theGraph.DrawAllignedRectangle(x1, Math.Min(y1, y2), x2 - x1, Math.Abs(y2 - y1) + 1, pen);
            }
        }

        /// <summary>
        /// Maps an amplitude to a point: X grows with anAmp as a share of the graph's Y maximum
        /// times TraceHeight; Y comes from the variable's amplitude within its display range.
        /// </summary>
        private Point PositionToValueGraph(int P, double anAmp)
        {
            System.Drawing.Point res = new System.Drawing.Point();

            // X coordinate if easy to calculate
            res.X = P + (int)Math.Round((double)((anAmp * 100 / theGraph.GetYMax())) * (double)(1.0 * theVariable.TraceHeight / 100.0));

            // Y coordinate need a couple of calculation
            res.Y = (int)(theGraph.Doc.DrawingArea.Height - (theGraph.DrawingRect.Bottom - theGraph.DrawingRect.Top) / (theVariable.DisplayEnd - theVariable.DisplayStart) * (theVariable.Amplitude - theVariable.DisplayStart));

            return res;
        }
    }
}
