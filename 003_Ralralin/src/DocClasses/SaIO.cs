using System.Windows.Forms;

namespace Ralralin.DocClasses
{
	/// <summary>
	/// Messages and questions to the user.
	/// </summary>
	public static class SaIO
	{
		public static void Info(string format, params object[] args)
		{
			MessageBox.Show(string.Format(format, args));
		}

		/// <summary>
		/// Shows the message and gives stop when the user cancels, goOn when he accepts; without a
		/// message there is nothing to ask and the answer is goOn.
		/// </summary>
		public static T Interaction<T>(string title, string message, T stop, T goOn)
		{
			if (string.IsNullOrEmpty(message))
				return goOn;
			return MessageBox.Show(message, title, MessageBoxButtons.OKCancel) == DialogResult.Cancel ? stop : goOn;
		}
	}

	/// <summary>
	/// The unit that shows the application's status texts, by key.
	/// </summary>
	public class TechUnit
	{
		private readonly System.Collections.Generic.Dictionary<string, string> debugStrings = new System.Collections.Generic.Dictionary<string, string>();

		public event System.EventHandler DebugStringsChanged;

		public void SetDebugString(string key, string text)
		{
			debugStrings[key] = text;
			DebugStringsChanged?.Invoke(this, System.EventArgs.Empty);
		}

		public void ClearDebugString(string key)
		{
			if (debugStrings.Remove(key))
				DebugStringsChanged?.Invoke(this, System.EventArgs.Empty);
		}
	}

	public static class cRalralinApp
	{
		/// <summary>
		/// The status unit of the application's window thread; null while none shows them.
		/// </summary>
		public static TechUnit EventDispatchThreadCalh;
	}
}
