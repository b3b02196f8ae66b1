/*
 * Declares a grid column with image-list and size-mode properties; Clone, Images and CellTemplate
 * return null, and every setter discards its value.
 */
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
	public class DGVComboBoxImagesColumn : DataGridViewColumn
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone()
		{

			return null;
		}


		public ImageList Images
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		private ImageList images;
		private ImageColumnSizeMode imageColumnSizeMode;

		public override DataGridViewCell CellTemplate
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
		public ImageColumnSizeMode SizeMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns this constant whatever the imageColumnSizeMode field holds, and nothing
				// here assigns that field.
				return ImageColumnSizeMode.OriginalSize;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}
	}
}
