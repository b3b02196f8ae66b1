/*
 * Declares a text-box grid cell that holds an image list and an image size mode, one set per
 * column. The constructors store neither argument, and the Images and SizeMode setters discard
 * their values. Images, Clone and the type properties return null, while Paint and DrawImage draw
 * nothing.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace Ralralin.Utility_classes
{
	public class DGVComboBoxImagesCell : DataGridViewTextBoxCell
	{
		private ImageList images;  // The image list which contains all images / there is one set for each column used.
		private ImageColumnSizeMode sizeMode;  // Defines size of images for each cell.
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DGVComboBoxImagesCell(ImageList images, ImageColumnSizeMode sizeMode)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DGVComboBoxImagesCell(ImageList images)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override object Clone()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DGVComboBoxImagesCell()
		{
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

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
		}

		public ImageColumnSizeMode SizeMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Nothing in this class assigns the field, so this returns the zero value of
				// ImageColumnSizeMode.
				return sizeMode;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public override Type EditType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public override Type ValueType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		public override Type FormattedValueType
		{
			get
			{
				return null;
			}
		}

		public override object DefaultNewRowValue
		{
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DrawImage(Graphics graphics, Rectangle bounds, object value)
		{
		}
	}
}
