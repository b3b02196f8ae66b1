using System.Windows.Forms;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.Document_Forms.Kine_Forms;

namespace Ralralin.CaptureUserControls
{
	public partial class Kine3DRTUserControl
	{
		/// <summary>Shows the document in the live 3D view, through a live kinegram of the document.</summary>
		protected override void InitView(Kinegram kine)
		{
			var kineRT = kine as Kinegram3DRT ?? new Kinegram3DRT(thisDoc);
			this.kine = kineRT;
			kineContainer = new Kine3DRTContainer(this, kineRT, ClientRectangle) { Dock = DockStyle.Fill };
		}
	}
}
