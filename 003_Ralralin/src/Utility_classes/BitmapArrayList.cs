/*
 * An ArrayList whose indexer hides the base one and returns items cast to Bitmap. The sized
 * constructor adds the same Bitmap reference n times. Items added through the base methods that
 * are not Bitmaps make the indexer throw InvalidCastException.
 */
using System.Collections;
using System.Drawing;
 
namespace Ralralin.Utility_classes
{
	public class BitmapArrayList: ArrayList
	{
		public BitmapArrayList()
		{
		}

		public BitmapArrayList(int n, Bitmap value)
		{
			for (int i = 0; i < n; i++)
				Add(value);
		}
 
		public new Bitmap this[int index]
		{
			get
			{
				return (Bitmap)base[index];
			}
			set
			{
				base[index] = value;
			}
		} 
	}
}
