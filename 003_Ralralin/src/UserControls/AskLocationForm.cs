/*
 * A modal dialog asks where a displayer's controls should go: left, up, right, down or nowhere.
 * The constructor fills the question text and checks the radio button for the current side. Each
 * button's CheckedChanged handler copies its side into ControlLocation. OK sets DialogResult.OK
 * and closes, so the caller reads ControlLocation after ShowDialog returns.
 */
using Ralralin.UserControls;
using Ralralin.Utility_classes;
using System;
using System.Windows.Forms;

namespace Ralralin.UserControls
{
	public partial class AskLocationForm : Form
	{
		public AskLocationForm(ControlLayoutSide controlLocation = ControlLayoutSide.nowhere, string displayerType = null)
		{
			InitializeComponent();
			ControlLocation = controlLocation;
			// The designer text holds a {0} placeholder; for "TwinCameraDisplayer" it becomes
			// "Where do you want to place the twin camera controls?".
			lb_question.Text = String.Format(lb_question.Text, GetDisplayerName(displayerType));
			// Checking a button raises its CheckedChanged handler. For any value other than the
			// four named sides, this checks rb_nowhere, so ControlLocation ends as nowhere.
			switch (controlLocation)
			{
				case ControlLayoutSide.left:
					rb_left.Checked = true;
					break;
				case ControlLayoutSide.up:
					rb_up.Checked = true;
					break;
				case ControlLayoutSide.right:
					rb_right.Checked = true;
					break;
				case ControlLayoutSide.down:
					rb_down.Checked = true;
					break;
				default:
					rb_nowhere.Checked = true;
					break;
			}
		}

		public ControlLayoutSide ControlLocation
		{ get; private set; }

		public Boolean DontAskAgain
		{
			get { return true; }
		}

		/// <summary>
		/// Maps the two known type names to readable words; null or any other string gives
		/// "displayer".
		/// </summary>
		private string GetDisplayerName(string displayerType)
		{
			if (displayerType == "TwinCameraDisplayer")
				return "twin camera";
			if (displayerType == "VideoDisplayer")
				return "video";
			return "displayer";
		}

		/// <summary>
		/// The button being unchecked also raises CheckedChanged, so the Checked test stops it from
		/// overwriting the new choice.
		/// </summary>
		private void rb_left_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_left.Checked)
				ControlLocation = ControlLayoutSide.left;
		}

		private void rb_up_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_up.Checked)
				ControlLocation = ControlLayoutSide.up;
		}

		private void rb_right_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_right.Checked)
				ControlLocation = ControlLayoutSide.right;
		}

		private void rb_down_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_down.Checked)
				ControlLocation = ControlLayoutSide.down;
		}

		private void rb_nowhere_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_nowhere.Checked)
				ControlLocation = ControlLayoutSide.nowhere;
		}

		private void btn_ok_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
