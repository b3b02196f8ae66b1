/*
 * Declares window show-command constants and what the main application form provides: its form,
 * version and database context, document list and undo, video export state, preferences and
 * capture sequencer forms, the front document and test, and printing with page setup.
 */
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.Application_classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.AcquisitionForms;
using Ralralin.DocClasses;
using Ralralin.UserControls;
using Ralralin.Utility_classes;

namespace Ralralin
{
	/// <summary>
	/// Names and values match the Win32 ShowWindow commands; several names share a value, e.g.
	/// SW_NORMAL and SW_SHOWNORMAL are both 1, and SW_MAX equals SW_FORCEMINIMIZE at 11.
	/// </summary>
	public enum ShowWindowConstants : int
	{
		SW_HIDE = 0,
		SW_SHOWNORMAL = 1,
		SW_NORMAL = 1,
		SW_SHOWMINIMIZED = 2,
		SW_SHOWMAXIMIZED = 3,
		SW_MAXIMIZE = 3,
		SW_SHOWNOACTIVATE = 4,
		SW_SHOW = 5,
		SW_MINIMIZE = 6,
		SW_SHOWMINNOACTIVE = 7,
		SW_SHOWNA = 8,
		SW_RESTORE = 9,
		SW_SHOWDEFAULT = 10,
		SW_FORCEMINIMIZE = 11,
		SW_MAX = 11,
	}

	public interface IApplicationForm
	{
		System.Windows.Forms.Form GetApplicationForm();
		/// <summary>
		/// The version of the program (a Form answers it from the assembly).
		/// </summary>
		string ProductVersion { get; }
		/// <summary>
		/// The database context of the current connection.
		/// </summary>
		DB.EFcBioModel DataBase();
		bool Loaded { get; }
		void DoOnKeyPress(KeyPressEventArgs e);

		CDocumentList DocList { get; }
		UndoManager UndoManager { get; }
		StringCollection VideoFileNames { get; set; }
		StringCollection AltVideoFileNames { get; set; }
		bool VideoExportBegun { get; }
		bool VideoComparisonExportBegun { get; }
		void PushFrame(OverlayInfo overlayInfo);
		PreferencesForm PreferencesForm { get; set; }
		/// <summary>
		/// subCategory defaults to 0; prefCategory is a PrefCategories value.
		/// </summary>
		void ShowPreferencesForm(PrefCategories prefCategory, int subCategory = 0);
		CaptureSequencerForm CaptureSequencer { get; set; }
		void ShowCaptureSequencer();
		bool DoImportDocFile();
		IDocumentContainer GetFrontIDocumentForm();
		CDocument FrontDoc { get; }
		DB.Test FrontTest { get; }
		/// <summary>
		/// DoPreview and DoPrint take the content as object plus an optional requester that
		/// defaults to null.
		/// </summary>
		void DoPreview(object printableContents, object requester = null);
		void DoPrint(object printableContents, SendTo whereToSend, object requester = null);
		PageSettings GetDefaultPageSettings();

		bool PrintInfo { get; set; }
		bool PrintPhoto { get; set; }
		bool PrintComment { get; set; }
		bool PrintBorder { get; set; }
		PrinterSettings PrinterSettings { get; }
		PageSettings PageSettings { get; }
		DialogResult DoPageSetup();
	}
}
