namespace Ralralin.Document_Forms.ViewForms
{
	/// <summary>Told when the user checks or unchecks a video of a video form.</summary>
	public delegate void PilotVideoDlg(int nuVideo, bool isChecked);
}
