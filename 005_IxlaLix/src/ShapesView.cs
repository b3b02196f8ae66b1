using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace IxlaLix
{
    public class ElementHittedEventArgs : EventArgs
    {
        public Element ElementHitted { get; set; }=null!;
        public ShapesView ViewHitted { get; set; } = null!;



    }
    public class ViewEventArgs:EventArgs
    {
        public ShapesView View { get; set; } = null!;

    }
    public class ShapesView
    {
        public string Name { get; set; } = null!;
        public Bitmap Bitmap { get; set; }= null!;

        public List<Element> Elements { get; private set; } = new List<Element>();

        public RectangleF Destination { get; set; }
        public bool RatiosConversed { get; set; } = true; //True if Destination's width and height are converted to conform to Bitmap's proportions, false otherwise
        /// <summary>
        /// Converts the host point to bitmap pixels and returns the first element, in Elements
        /// order, whose overlay for this view is opaque at that pixel. So when overlays overlap,
        /// the element added earlier wins. Returns null when nothing is hit.
        /// </summary>
        public Element IsHittedElement(int X, int Y,Rectangle hostRect)
        {
          
            Point pt = PointToBitmap(X, Y, hostRect);

            // Check for each element and each of its representations
            for (int i = 0; i < Elements.Count; i++)
            {
                for (int j = 0; j < Elements[i].Representations.Count; j++)
                {
                    Element element = Elements[i];
                    // Check if the representation's ShapesView image has been hit
                    if (element.Representations[j].Item1 == this)
                    {
                        if (element.Representations[j].
                            Item2.IsFilledPixel(pt))
                        {
                            return Elements[i];
                        }
                    }
                }
            }
            return null!;
        }

        /// <summary>
        /// Maps a point in host coordinates to a pixel of Bitmap. Points outside the drawn picture
        /// come out negative or past the bitmap size, and IsFilledPixel rejects them.
        /// </summary>
        public Point PointToBitmap(int X, int Y, Rectangle hostRect)
        {
            // convert coordinates to a 0...1 range
            if (!RatiosConversed)
            {
                // Destination is in fractions of the host. Example: host width 200, Destination.X
                // 0.25, Width 0.5, bitmap width 100, X 100: (0.5 - 0.25) / 0.5 * 100 = 50.
                int x = (int)(((double)X / hostRect.Width - Destination.X) / Destination.Width * Bitmap.Width);
                int y = (int)(((double)Y / hostRect.Height - Destination.Y) / Destination.Height * Bitmap.Height);
                return new Point(x, y);
            }
            else // Ratios are converted
            {
                Rectangle destinationRect = GetDestinationRect(hostRect);
                // Multiplying before dividing keeps the integer truncation to one step. Example: X
                // 150, drawn X 100, drawn width 200, bitmap width 400: 50 * 400 / 200 = 100.
                int x = (X - destinationRect.X)*Bitmap.Width/destinationRect.Width;
                int y = (Y - destinationRect.Y) * Bitmap.Height / destinationRect.Height;
                return new Point(x, y);
            }      


        }

        /// <summary>
        /// Returns the pixel rectangle the bitmap occupies inside hostRect. With ratio conversion
        /// the picture is fitted and centered, leaving bars on two sides. Example: host 400x300,
        /// Destination (0,0,1,1), bitmap 200x100. Aspect 1.33 is less than 2, so the rectangle is
        /// (0, 50, 400, 200).
        /// </summary>
        public Rectangle GetDestinationRect(Rectangle hostRect)
        {
            // Now consider the aspect ratios
            // Calculate destinationRect as with no ratio conversion
            var destinationRect = new Rectangle(
                hostRect.X + (int)(hostRect.Width * Destination.X),
                hostRect.Y + (int)(hostRect.Height * Destination.Y),
                (int)(hostRect.Width * Destination.Width),
                (int)(hostRect.Height * Destination.Height)
            );

            // If ratios should not be converted, return the unconverted destinationRect
            if (!RatiosConversed)
            {
                return destinationRect;
            }
                        

            double destAspectRatio = (double)destinationRect.Width / destinationRect.Height;
            double bitmapAspectRatio = (double)Bitmap.Width / Bitmap.Height;

            // If the destination rectangle is wider than the bitmap's aspect ratio
            if (destAspectRatio > bitmapAspectRatio)
            {
                // The effective drawn width is adjusted based on the height
                int drawnWidth = Bitmap.Width * destinationRect.Height / Bitmap.Height;
                int drawnHeight = destinationRect.Height;
                int drawnX = (destinationRect.Width - drawnWidth) >> 1;  // shifting right by 1 is equivalent to dividing by 2
                int drawnY = 0;
                                
                return new Rectangle(destinationRect.X + drawnX, destinationRect.Y + drawnY, drawnWidth, drawnHeight);
            }
            // If the destination rectangle is taller than the bitmap's aspect ratio
            else
            {
                // The effective drawn height is adjusted based on the width
                int drawnWidth = destinationRect.Width;
                int drawnHeight = Bitmap.Height * destinationRect.Width / Bitmap.Width;
                int drawnX = 0;
                int drawnY = (destinationRect.Height - drawnHeight) >> 1;  // shifting right by 1 is equivalent to dividing by 2
                
                return new Rectangle(destinationRect.X + drawnX, destinationRect.Y + drawnY, drawnWidth, drawnHeight);
            }

        }


    }


    public class Element
    {
        public string Name { get; set; } = null!;
        /// <summary>
        /// Number of the element in its selector (its index in the selector's Elements).
        /// </summary>
        public int ID { get; set; }
        public List<(ShapesView view, OverlayShape shape)> Representations { get; private set;} = new List<(ShapesView view, OverlayShape shape)>();
        /// <summary>
        /// Registers this element once with each view, even if a view is listed twice.
        /// Representations keeps every pair as given, duplicates included.
        /// </summary>
        public Element(string name, params (ShapesView view, OverlayShape shape)[] representations)
        {
            Name = name;
            foreach (var (page, shape) in representations)
            {
                if (!page.Elements.Contains(this))
                {
                    page.Elements.Add(this);
                }
                Representations.Add((page, shape));
            }
        }
    }
    public class OverlayShape
    {
        public Bitmap Bitmap { get; set; }= null!;

        public OverlayShape(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        /// <summary>
        /// A null bitmap or a point outside it counts as not filled. Any nonzero alpha counts as
        /// filled, so partly transparent pixels are hit too.
        /// </summary>
        public bool IsFilledPixel(Point pt)
        {
            if (Bitmap != null && pt.X >= 0 && pt.X < Bitmap.Width && pt.Y >= 0 && pt.Y < Bitmap.Height)
            {
                Color pixelColor = Bitmap.GetPixel(pt.X, pt.Y);
                return pixelColor.A != 0; // If alpha component is 0, the pixel is transparent
            }
            return false;
        }
    }
}
