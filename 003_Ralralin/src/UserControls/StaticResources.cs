using System.Drawing;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The status images of the database controls: blue while working, green when the last
    /// command succeeded, red when it failed.
    /// </summary>
    public static class StaticResources
    {
        public static class ImageResources
        {
            public static Image Blue => Filled(Color.LightSteelBlue);
            public static Image Green => Filled(Color.Honeydew);
            public static Image Red => Filled(Color.MistyRose);

            static Image Filled(Color color)
            {
                Bitmap bitmap = new Bitmap(8, 8);
                using (Graphics g = Graphics.FromImage(bitmap))
                    g.Clear(color);
                return bitmap;
            }
        }
    }
}
