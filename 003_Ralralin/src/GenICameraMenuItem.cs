/*
 * Menu item base that keeps the GenICamera its click handlers act on; subclasses read the field,
 * and other code reads the read-only property.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin
{
public class GenICameraMenuItem : System.Windows.Forms.ToolStripMenuItem
{
	protected GenICamera genICamera;
	public GenICameraMenuItem(GenICamera genICamera, string text, Image image) {
		this.genICamera = genICamera;
		Text = text;
		Image = image;
	}
	public GenICameraMenuItem(GenICamera genICamera, string text) {
		this.genICamera = genICamera;
		base.Text = text;
	}
	/// <summary>
	/// The item's text stays empty until the caller sets it.
	/// </summary>
	public GenICameraMenuItem(GenICamera genICamera) {
		this.genICamera = genICamera;
	}
	/// <summary>
	/// For items whose camera is set later.
	/// </summary>
	public GenICameraMenuItem() {
	}
	public GenICamera GenICamera
	{
		get
		{
			return genICamera;
		}
	}
}
}
