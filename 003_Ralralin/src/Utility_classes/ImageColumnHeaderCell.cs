using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// a DataGridViewColumnHeaderCell showing an image
    /// 
    /// This header can be filled either by setting the image once for all, or by providing a callback which returns the image
    /// </summary>
    public partial class ImageColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Where the image is placed across the header cell's width.
        /// </summary>
        public enum HorizontalPosition
        {
            AtLeft,
            AtCenter,
            AtRight
        }

        /// <summary>
        /// Fixed image, used when no imageProvider is set.
        /// </summary>
        private Image image;
        /// <summary>
        /// Callback asked for the image at paint time, so the header can change without the image
        /// being reset.
        /// </summary>
        private ImageProviderDlg imageProvider;
        private HorizontalPosition imageHorizontalPosition;
        /// <summary>
        /// When false, the standard header with its text is painted first and the image is drawn
        /// over it.
        /// </summary>
        private bool paintOnlyImage;
        public Image Image
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {

                return default(Image);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Despite its name this is the callback itself, not an image; setting it replaces the
        /// provider given to the constructor.
        /// </summary>
        public ImageProviderDlg GetImage
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {

                return default(ImageProviderDlg);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public HorizontalPosition ImageHorizontalPosition
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {

                return default(HorizontalPosition);
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        public bool PaintOnlyImage
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {

                return true;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        ///     imageProviderDlg - called when painting, to allow client to provide an image.
        /// </summary>
        /// <param name="imageProviderDlg"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageColumnHeaderCell(ImageProviderDlg imageProviderDlg)
        {
        }

        /// <summary>
        /// paintOnlyImage defaults to true, so by default the standard header text is not drawn.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageColumnHeaderCell(ImageProviderDlg imageProviderDlg, HorizontalPosition imageHorizontalPosition, bool paintOnlyImage = true)
        {
        }

        /// <summary>
        /// Uses the defaults of the longer overload for position and paintOnlyImage.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageColumnHeaderCell(Image image)
        {
        }

        /// <summary>
        /// header showing a fixed image
        /// </summary>
        /// <param name="image"></param>
        /// <param name="imageHorizontalPosition"></param>
        /// <param name="paintOnlyImage"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ImageColumnHeaderCell(Image image, HorizontalPosition imageHorizontalPosition, bool paintOnlyImage = true)
        {
        }

        /// <summary>
        /// display the image in the passed rectangle
        /// if required, first paint the standard cell as background
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="dataGridViewElementState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
        }
    }

    ///-----------------------------------------------------------------------------------------------
}
