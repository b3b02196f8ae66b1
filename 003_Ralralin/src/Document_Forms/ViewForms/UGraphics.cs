using System.Drawing;
using System.Drawing.Drawing2D;

namespace Ralralin.Document_Forms.ViewForms
{
	/// <summary>
	/// The drawing surface of a view: a Graphics with the drawing helpers the views share.
	/// </summary>
	public class UGraphics
	{
		public Graphics Graphics;

		public UGraphics(Graphics graphics)
		{
			Graphics = graphics;
		}

		public void DrawLine(Pen pen, Point pt1, Point pt2)
		{
			Graphics.DrawLine(pen, pt1, pt2);
		}

		public void DrawLine(Pen pen, int x1, int y1, int x2, int y2)
		{
			Graphics.DrawLine(pen, x1, y1, x2, y2);
		}

		public void DrawImage(Image image, int x, int y)
		{
			Graphics.DrawImage(image, x, y);
		}

		public void DrawImage(Image image, Rectangle destRect)
		{
			Graphics.DrawImage(image, destRect);
		}

		public void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit unit)
		{
			Graphics.DrawImage(image, destRect, srcRect, unit);
		}

		/// <summary>
		/// A line being dragged: drawn twice, the second pen dashed over the first, so it shows on
		/// any background. The angle turns the dash pattern.
		/// </summary>
		public void DrawDragLine(Pen pen1, Pen pen2, Point start, Point end, float angle)
		{
			Graphics.DrawLine(pen1, start, end);
			using (Pen dashed = (Pen)pen2.Clone())
			{
				dashed.DashStyle = DashStyle.Dash;
				dashed.DashOffset = angle;
				Graphics.DrawLine(dashed, start, end);
			}
		}

		public Matrix GetNewMatrix()
		{
			return Graphics.Transform;
		}
	}
}
