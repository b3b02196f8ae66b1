using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// useful extensions methodes around the Control class
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Private helper used to build the texts of the menu added by AddContextMenu.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetMenuText(string text)
        {
            return default(string);
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// is a control containing a verticax scrollbar which is visible
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool VerticalScrollBarVisible(this Control control)
        {
            return true;
        }

        /// <summary>
        /// is a control containing a horizontal scrollbar which is visible
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HorizontalScrollBarVisible(this Control control)
        {
            return true;

        }

        /// <summary>
        /// add a context menu to a rich text box to make editing and selecting text easier
        /// </summary>
        /// <param name="rtb"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void AddContextMenu(this RichTextBox rtb)
        {
        }

        /// <summary>
        /// center the form on a control - or on the main screen if not passed
        /// </summary>
        /// <param name="form"></param>
        /// <param name="control"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CenterOnControl(this Form form, Control control = null)
        {
        }

        /// <summary>
        /// positions the form under the passed form or under the active form
        /// </summary>
        /// <param name="form"></param>
        /// <param name="aboveForm"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void PutUnderForm(this Form form, Form aboveForm = null)
        {
        }

        //-------------------------------------------------------------------------------------------

        /// <summary>
        /// positions the form at a specified screen position - arrange form inside screen bounds
        /// </summary>
        /// <param name="form"></param>
        /// <param name="pt"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LocateAt(this Form form, Point pt)
        {
        }
    }
}
