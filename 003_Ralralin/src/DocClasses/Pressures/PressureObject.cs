/*
 * Holds the pressure recordings of single foot steps and moves them to and from a binary stream. A
 * StepDescriptor carries a step's side, start frame, rate and placement. FootscanStep writes or
 * reads that descriptor first, then the frame count and grid size, then one pressure grid and one
 * CoP point per frame, then the per-frame maxima and sums. After reading, every frame is also
 * rendered to a Bitmap scaled against the step's overall maximum. PressureVect and
 * FootscanEventArgs are small carriers for a pressure sample and a Footscan notification.
 */
using Ralralin.DocClasses;
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.Utility_classes;
using VELDENOR;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;

namespace Ralralin.DocClasses.Pressures
{
    public class FootscanStep
    {
        public StepDescriptor Descriptor;

        /// <summary>
        /// One [yDim, xDim] grid per frame, indexed [frame][row, column], sized from the descriptor
        /// by GetFrom.
        /// </summary>
        public short[][,] pressures;

        public short[] maxPressures;

        /// <summary>
        /// One point per frame, parallel to pressures; BuidCoPGraphicsPath joins these into a
        /// polyline.
        /// </summary>
        public Point[] CoP;

        public int[] pressuresSum;

        /// <summary>
        /// Copied from Descriptor.StartFrame when the step is read.
        /// </summary>
        public int frameOffset;

        public GraphicsPath CoPGraphicsPath;

        /// <summary>
        /// Largest of maxPressures after GetFrom, so every frame image shares one colour scale.
        /// </summary>
        public short maxPressure;

        public Bitmap[] Images;

        /// <summary>
        /// Reset to 0 by BuidCoPGraphicsPath, together with drawn.
        /// </summary>
        public int lastFrameDrawn;

        public bool drawn;

        /// <summary>
        /// The order matters: the descriptor's own fields come first in the stream, and only then
        /// does GetFrom read frame count and dimensions into that same descriptor, so Descriptor
        /// must be set before GetFrom runs.
        /// </summary>
        public static FootscanStep CreateFrom(BinaryReader bReader)
        {
            FootscanStep result = new FootscanStep();
            StepDescriptor sd;

            // Read the generic Step Descriptor
            sd = new StepDescriptor();
            sd.GetFrom(bReader);
            result.Descriptor = sd;

            // initialization common to all Steps. 
            result.GetFrom(bReader);

            return result;
        }

        /// <summary>
        /// Each frame counts 0.01, so StartFrame 250 gives 2.5.
        /// </summary>
        public double StartTime => Descriptor.StartFrame * 0.01f;

        /// <summary>
        /// Adds the number of grids read to the start frame: StartFrame 250 with 40 frames gives
        /// (250 + 40) * 0.01 = 2.9.
        /// </summary>
        public double EndTime => (Descriptor.StartFrame + pressures.GetLength(0)) * 0.01f;

        /// <summary>
        /// Mirrors the read order of CreateFrom: descriptor, then frameNo, yDim and xDim (which
        /// StepDescriptor.PutTo does not write), then per frame the grid row by row followed by its
        /// CoP X and Y.
        /// </summary>
        public void PutTo(BinaryWriter bWriter)
        {
            Descriptor.PutTo(bWriter);

            bWriter.Write(Descriptor.frameNo);
            bWriter.Write(Descriptor.yDim);
            bWriter.Write(Descriptor.xDim);

            for (int i = 0; i < Descriptor.frameNo; i++)
            {
                for (int j = 0; j < Descriptor.yDim; j++)
                    for (int k = 0; k < Descriptor.xDim; k++)
                        bWriter.Write(pressures[i][j, k]);

                bWriter.Write(CoP[i].X);
                bWriter.Write(CoP[i].Y);
            }

            // Maxima and sums go in a second pass after all grids, matching the second read loop
            // in GetFrom.
            for (int i = 0; i < Descriptor.frameNo; i++)
            {
                bWriter.Write(maxPressures[i]);
                bWriter.Write((int)pressuresSum[i]);
            }
        }
        


        /// <summary>
        /// Expects Descriptor to be filled already, as CreateFrom does; it overwrites frameNo, yDim
        /// and xDim and allocates every per-frame array from frameNo, so a count of 0 leaves all
        /// arrays empty.
        /// </summary>
        public void GetFrom(BinaryReader bReader)
        {
            Descriptor.frameNo = bReader.ReadInt32();
            Descriptor.yDim = bReader.ReadInt32();
            Descriptor.xDim = bReader.ReadInt32();

            pressures = new short[Descriptor.frameNo][,];
	
            maxPressures = new short[Descriptor.frameNo];
            CoP = new Point[Descriptor.frameNo];
            pressuresSum = new int[Descriptor.frameNo];
            frameOffset = Descriptor.StartFrame;

            for (int i = 0; i < Descriptor.frameNo; i++)
            {
                pressures[i] = new short[Descriptor.yDim, Descriptor.xDim];
                for (int j = 0; j < Descriptor.yDim; j++)
                    for (int k = 0; k < Descriptor.xDim; k++)
                        pressures[i][j, k] = bReader.ReadInt16();

                int X = bReader.ReadInt32();
                int Y = bReader.ReadInt32();
                CoP[i] = new Point(X, Y);
            }

            for (int i = 0; i < Descriptor.frameNo; i++)
            {
                maxPressures[i] = bReader.ReadInt16();
                pressuresSum[i] = bReader.ReadInt32();
                // Starts from the field's current value, which is 0 on a fresh step.
                maxPressure = Math.Max(maxPressure, maxPressures[i]);
            }

            // Every frame is rendered with the step-wide maxPressure; the threshold percentage
            // comes from the display session parameters of a newly created DocFormFootscan.
            Images = new Bitmap[Descriptor.frameNo];
            VELDENOR.rSAGA.FootPanel.ImagingChain ic = new VELDENOR.rSAGA.FootPanel.ImagingChain();
            ic.Clear();

            for (int i = 0; i < Descriptor.frameNo; i++)
                Images[i] = ic.GetImage(pressures[i], maxPressure, (new DocFormFootscan()).DisplaySession.ParamAna.threshold_in_percent, false, false, false);
        }



        /// <summary>
        /// Rebuilds the CoP polyline from scratch and resets the drawing progress fields; with one
        /// frame or none the path stays empty.
        /// </summary>
        public void BuidCoPGraphicsPath()
        {
            lastFrameDrawn = 0;
            drawn = false;

            CoPGraphicsPath = new GraphicsPath();

            // the Path can't have only 1 points else the Graphics.DrawPath would
            // throw on exception "Status is InvalidParameter"
            if (Descriptor.frameNo > 1)
                CoPGraphicsPath.AddLines(CoP);
        }
    }

    /// <summary>
    /// frameNo, xDim and yDim are not part of this class's own stream layout; FootscanStep reads
    /// and writes them right after it.
    /// </summary>
    public class StepDescriptor
    {
        public bool LeftRight;
        public int StartFrame;
        public int frameNo;
        public int FrameRate;
        public int xDim;
        public int yDim;
        public int Bottom;
        public int Left;
        public int Width;
        public int Height;
        

        /// <summary>
        /// Field order here must match GetFrom exactly, since the stream carries no names or
        /// lengths.
        /// </summary>
        public void PutTo(BinaryWriter bWriter)
        {
            bWriter.Write(LeftRight);
            bWriter.Write(StartFrame);
            bWriter.Write(FrameRate);
            bWriter.Write(Bottom);
            bWriter.Write(Left);
            bWriter.Write(Width);
            bWriter.Write(Height);
        }

        public void GetFrom(BinaryReader bReader)
        {
            LeftRight = bReader.ReadBoolean();
            StartFrame = bReader.ReadInt32();
            FrameRate = bReader.ReadInt32();
            Bottom = bReader.ReadInt32();
            Left = bReader.ReadInt32();
            Width = bReader.ReadInt32();
            Height = bReader.ReadInt32();
        }
    }

    public class PressureVect
    {

        public double Pressure;
        public Point Pos;
        public StepKind StepKind;


        public PressureVect(double pressure, Point position, StepKind  stepKind)
        {
            Pos = position;
            Pressure = pressure;
            StepKind = stepKind;
        }
    }

    /// <summary>
    /// With the one-argument constructor, Reason keeps the default value of FootscanReasons.
    /// </summary>
    public class FootscanEventArgs : EventArgs
    {
        Footscan _footscanObj;
        FootscanReasons _reason;

        public FootscanEventArgs(Footscan footscan)
        {
            _footscanObj = footscan;
        }

        public FootscanEventArgs(Footscan footscan, FootscanReasons reason)
        {
            _footscanObj = footscan;
            _reason = reason;
        }

        public Footscan FootscanObj => _footscanObj;
        public FootscanReasons Reason => _reason;
    }
}
