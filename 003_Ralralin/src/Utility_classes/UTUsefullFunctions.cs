using System;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
	public static class UTUsefullFunctions
	{
		/// <summary>
		/// Selects the item shown as text; when there is none, an editable combo takes the text if setText.
		/// </summary>
		public static void UpdateComboSelection(ComboBox combo, string text, bool setText)
		{
			int index = combo.FindStringExact(text ?? "");
			if (index >= 0)
				combo.SelectedIndex = index;
			else if (setText && combo.DropDownStyle != ComboBoxStyle.DropDownList)
				combo.Text = text ?? "";
		}
	}

	/// <summary>
	/// The platform the program runs on (All), to compare with the ones some forms set up for.
	/// </summary>
	public static class Platform
	{
		public static PlatformID All => Environment.OSVersion.Platform;
		public const PlatformID Windows = PlatformID.Win32NT;
	}

	/// <summary>
	/// Flag a form raises while it sets its controls itself, so that their handlers don't take it for an edit.
	/// </summary>
	public class ControlSetter
	{
		public bool isSetting;

		public void SetStart() { isSetting = true; }
		public void SetStop() { isSetting = false; }
		public void ClearSet() { isSetting = false; }
	}
}
