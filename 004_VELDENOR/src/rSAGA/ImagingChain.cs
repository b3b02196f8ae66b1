using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace VELDENOR.rSAGA.FootPanel
{
	/// <summary>
	/// Turns one frame of a pressure plate (rows x columns of sensor values) into a colour image,
	/// one pixel a sensor: blue for low, through cyan, green and yellow, to red at the maximum.
	/// Sensors under the threshold (a percentage of the maximum) are left white.
	/// </summary>
	public class ImagingChain
	{
		// Colour table of 256 levels, built on first use.
		private Color[] palette;

		/// <summary>
		/// Forgets the colour table; the next image builds it again.
		/// </summary>
		public void Clear()
		{
			palette = null;
		}

		private static Color Ramp(double t)
		{
			// Four linear pieces: blue-cyan, cyan-green, green-yellow, yellow-red.
			double s = t * 4.0;
			int piece = Math.Min(3, (int)s);
			int f = (int)Math.Round((s - piece) * 255.0);
			switch (piece)
			{
				case 0: return Color.FromArgb(0, f, 255);
				case 1: return Color.FromArgb(0, 255, 255 - f);
				case 2: return Color.FromArgb(f, 255, 0);
				default: return Color.FromArgb(255, 255 - f, 0);
			}
		}

		/// <summary>
		/// Image of one pressure frame.
		/// </summary>
		/// <param name="pressures">Sensor values, [row, column].</param>
		/// <param name="maxPressure">Value shown in red (higher values are shown red too).</param>
		/// <param name="thresholdInPercent">Values under this percentage of maxPressure stay white.</param>
		/// <param name="mirror">Reverses the columns (left foot shown as a right foot).</param>
		/// <param name="upsideDown">Reverses the rows.</param>
		/// <param name="grey">Grey levels instead of colours.</param>
		/// <returns>A 24 bits image of columns x rows pixels.</returns>
		public Bitmap GetImage(short[,] pressures, short maxPressure, double thresholdInPercent, bool mirror, bool upsideDown, bool grey)
		{
			if (palette == null)
			{
				palette = new Color[256];
				for (int i = 0; i < 256; i++)
					palette[i] = Ramp(i / 255.0);
			}
			int rows = pressures.GetLength(0), cols = pressures.GetLength(1);
			double max = maxPressure > 0 ? maxPressure : 1;
			double threshold = max * thresholdInPercent / 100.0;

			Bitmap bmp = new Bitmap(cols, rows, PixelFormat.Format24bppRgb);
			BitmapData data = bmp.LockBits(new Rectangle(0, 0, cols, rows), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
			byte[] line = new byte[data.Stride];
			for (int y = 0; y < rows; y++)
			{
				int r = upsideDown ? rows - 1 - y : y;
				for (int x = 0; x < cols; x++)
				{
					int c = mirror ? cols - 1 - x : x;
					double v = pressures[r, c];
					Color color;
					if (v <= 0 || v < threshold)
						color = Color.White;
					else
					{
						int level = (int)Math.Round(Math.Min(1.0, v / max) * 255.0);
						color = grey ? Color.FromArgb(255 - level, 255 - level, 255 - level) : palette[level];
					}
					line[x * 3] = color.B;
					line[x * 3 + 1] = color.G;
					line[x * 3 + 2] = color.R;
				}
				Marshal.Copy(line, 0, data.Scan0 + y * data.Stride, data.Stride);
			}
			bmp.UnlockBits(data);
			return bmp;
		}
	}
}
