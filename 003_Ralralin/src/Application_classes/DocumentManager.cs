using System;
using System.IO;
using Ralralin.DocClasses;

namespace Ralralin
{
	/// <summary>
	/// The document the user works on: the one in front in the main window, and its folder.
	/// </summary>
	public static class DocumentManager
	{
		public static IDocument CurrentDocument => Program.MainApplication?.FrontDoc;

		/// <summary>
		/// The folder of the front document's file; the working folder when there is none.
		/// </summary>
		public static string CurrentDir
		{
			get
			{
				string fileName = Program.MainApplication?.FrontDoc?.FileName;
				return string.IsNullOrEmpty(fileName) ? Environment.CurrentDirectory : Path.GetDirectoryName(Path.GetFullPath(fileName));
			}
		}
	}
}
