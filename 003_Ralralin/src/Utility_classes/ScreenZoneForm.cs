using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

//---------------------------------------------------------------------------------------------------
//---------------------------------------------------------------------------------------------------

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// This form is used to replace a Rectangle representing a screen zone
    /// It is initiated with a bitmap representation wich simulates a white background
    /// with a red rectangle.
    /// It can be used like a Rectangle but the red rectangle cannot be moved or resized
    /// A right click on the form will display a context menu allowing to cancel the operation
    /// </summary>
    public class ScreenZoneForm : Form
    {
        //-----------------------------------------------------------------------------------------------
        //-----------------------------------------------------------------------------------------------

        #region Member variables

        private Thread showThread;

        /// <summary>
        /// One instance is shared by every caller through this static field, so a new zone form
        /// replaces the reference held by the previous one.
        /// </summary>
        private static ScreenZoneForm currentForm;

        /// <summary>
        /// Set from the context menu so the owner can find out, through CloseRequested, that the
        /// user cancelled rather than the zone being closed in code.
        /// </summary>
        private bool closeRequested;
        /// <summary>
        /// The zone image is shown through this picture box, filled by FillWith or
        /// FillWithScreenZone.
        /// </summary>
        private PictureBox pictureBox;
        /// <summary>
        /// Kept apart from closeRequested so a close made in code through KillScreenZone can be
        /// told from a cancel made by the user.
        /// </summary>
        private bool killed;
        #endregion

        #region Constructors & destructor

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// a Form to replace a Rectangle representing a screen zone
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ScreenZoneForm()
        {
        }

        /// <summary>
        /// Overridden so disposing the form can also release what it owns, the picture box and its
        /// bitmap.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        #region Public methods

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// find the screnn and fill the form with the bitmap copying the image about the zone
        /// </summary>
        /// <param name="desktopBounds"></param>
        /// 
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FillWithScreenZone(Rectangle desktopBounds)
        {
        }

        /// <summary>
        /// Shows the given bitmap as is; FillWithScreenZone builds its bitmap from the desktop
        /// bounds instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void FillWith(Bitmap bitmap)
        {
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// is close requested by user through the context menu
        /// </summary>
        public bool CloseRequested
        {
            // Read-only for callers: only the form's own context menu sets the flag.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {

                return true;
            }
        }
        #endregion

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// Gets the required creation parameters when the control handle is created.
        /// </summary>
        protected override CreateParams CreateParams
        {
            // Overridden so the window is created with its own style flags instead of the plain
            // Form defaults.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return base.CreateParams;
            }
        }

        //-------------------------------------------------------------------------------------------
        /// <summary>
        /// create the window and makes it visible - to be used in a thread
        /// </summary>
        /// <param name="parameters"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ScreenZoneForm CreateAndShow(Object parameters)
        {
            // Takes an object because a thread start routine (ParameterizedThreadStart) can only
            // pass one object parameter.
            return default(ScreenZoneForm);
        }

        //-----------------------------------------------------------------------------------------------
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void ShowThreadProc(object parameters)
        {
        }

        /// <summary>
        /// close the screen zone cancelling the thread if required
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void KillScreenZone()
        {
        }
    }
}
