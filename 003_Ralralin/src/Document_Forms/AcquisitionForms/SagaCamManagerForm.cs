/*
 * Gives a document's camera manager a three-button window. Find builds the manager's camera list,
 * Properties opens a dialog on that list, and Save settings saves the settings. Closing the window
 * ends the manager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	/// <summary>
	/// The camera manager of a document: finds the network cameras, shows their properties, saves
	/// their settings.
	/// </summary>
	public class SagaCamManagerForm : Form
	{
		private readonly SagaCameraMngr cameraManager;

		public SagaCamManagerForm(CDocument document)
		{
			// Each window makes its own manager for the document, and callers reach it through
			// CameraManager.
			cameraManager = new SagaCameraMngr(document);
			Text = "Cameras";
			ClientSize = new Size(300, 40);
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
			Button findButton = new Button { Text = "Find", AutoSize = true };
			Button propertiesButton = new Button { Text = "Properties...", AutoSize = true };
			Button saveButton = new Button { Text = "Save settings", AutoSize = true };
			findButton.Click += (s, e) => cameraManager.BuilMainSagaCamList(true);
			propertiesButton.Click += (s, e) =>
			{
				// Until Find has built a list, Properties does nothing.
				if (cameraManager.MainSagaCamList == null)
					return;
				// The dialog is modal to this window and is disposed when it closes.
				using (SagaCamPropForm sagaCamPropForm = new SagaCamPropForm { SagaCamList = cameraManager.MainSagaCamList })
					sagaCamPropForm.ShowDialog(this);
			};
			saveButton.Click += (s, e) => cameraManager.SaveSettings();
			buttons.Controls.AddRange(new Control[] { findButton, propertiesButton, saveButton });
			Controls.Add(buttons);
		}

		public SagaCameraMngr CameraManager => cameraManager;

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Runs before base.OnFormClosed raises FormClosed, so the manager has ended before any
			// FormClosed handler runs.
			cameraManager.DoBeforeEnd();
			base.OnFormClosed(e);
		}
	}
}
