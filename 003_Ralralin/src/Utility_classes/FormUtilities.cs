using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    //-----------------------------------------------------------------------------------------------
    //-----------------------------------------------------------------------------------------------

    /// <summary>
    /// helpers around forms, controls and screen captures
    /// </summary>
    public class FormUtilities
    {
        //-------------------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------------------

        #region Public methods

        /// <summary>
        /// is the 'p' location inside the 'c' control
        /// </summary>
        /// <param name="p"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsPointInControl(Point p, Control c)
        {
            return true;
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// determines the location of 'children' relative to 'container'
        /// </summary>
        /// <param name="container"></param>
        /// <param name="children"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point LocationInControl(Control container, Control children)
        {
            return default(Point);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// returns the screen containing the location
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Screen GetScreen(Point location)
        {
            return default(Screen);
        }

        /// <summary>
        /// This function retrieves a bitmap from a form
        /// </summary>
        /// <param name="aForm"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetFormBitmap(Form aForm)
        {
            return default(Bitmap);

        }

        /// <summary>
        /// This function retrieves a bitmap from a form
        /// </summary>
        /// <param name="aForm"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetFormBitmap(Form aForm, int left, int top, int width, int height)
        {
            return default(Bitmap);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// This function retrieves a bitmap from a screen zone, cropped to 
        /// correspond to the screen zone passed throuugh a location and a 
        /// cropping rectangle - used by window processing
        /// </summary>
        /// <param name="screenPt"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetBitmapFromScreen(Point screenPt, int width, int height)
        {
            return default(Bitmap);
        }


        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// This function retrieves a bitmap from a screen zone, without resizing
        /// </summary>
        /// <param name="zone"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetScreenBitmap(Rectangle zone)
        {
            return default(Bitmap);
        }

        /// <summary>
        /// This function retrieves a bitmap from a screen zone, with a resizing ratio
        /// </summary>
        /// <param name="zone"></param>
        /// <param name="sizeRatio"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetScreenBitmap(Rectangle zone, float sizeRatio)
        {
            return default(Bitmap);
        }

        /// <summary>
        /// get the whole screen as a bitmap, the size of which is set from the sizeRatio
        /// </summary>
        /// <param name="sizeRatio"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetScreenBitmap(float sizeRatio)
        {
            return default(Bitmap);

        }


        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// This function retrieves a bitmap from the whole desktop, with a resizing ratio
        /// </summary>
        /// <param name="sizeRatio"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Bitmap GetWoleDesktopAsBitmap(float sizeRatio)
        {
            return default(Bitmap);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// returns a rectangle usable to Cortex.Window, to cover the whole desktop
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Rectangle GetWoleDesktopBounds()
        {
            return default(Rectangle);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// is a control containing a vertical scrollbar which is visible
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsVScrollBarVisible(Control control)
        {
            return true;
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// is a control containing a verticax scrollbar
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static VScrollBar GetVScrollBar(Control control)
        {
            return default(VScrollBar);
        }

        /// <summary>
        /// is a control containing a horizontal scrollbar which is visible
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsHScrollBarVisible(Control control)
        {
            return true;
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// is a control containing a horizontal scrollbar
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HScrollBar GetHScrollBar(Control control)
        {
            return default(HScrollBar);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// Enable/Disable a control and its children controls
        /// </summary>
        /// <param name="control"></param>
        /// <param name="enable"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void EnableControl(Control control, bool enable)
        {
        }
        #endregion
    }
}
