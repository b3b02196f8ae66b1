using System.Collections.Generic;
using System.Windows.Forms;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.UserControls;

namespace Ralralin.DocClasses
{
	/// <summary>A channel of data added to a document: its category, name and the file it came from.</summary>
	public class CDataBaseEntry
	{
		public CGlobals.EDataCategory Categorie;
		public string ChannelName;
		public string OrigFile;
	}

	public enum esPrintLayoutType { Standard, InDesign }

	public class PrintingGraphGenerator
	{
		public static PrintingGraphGenerator Instance { get; } = new PrintingGraphGenerator();

		public esPrintLayoutType CurrentLayoutType { get; set; } = esPrintLayoutType.Standard;
	}

	public static class CustomPropertyKeys
	{
		public const string CSignalListNode1To4 = "CSignalListNode1To4";
		public const string CSignalListNode2To5 = "CSignalListNode2To5";
	}

	/// <summary>Named values a window keeps about what it shows.</summary>
	public class CCustomProperties
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public object GetValue(string key) => values.TryGetValue(key, out object value) ? value : null;

		public void SetValue(string key, object value) => values[key] = value;
	}

	/// <summary>Time events sent with a replacement of a curve's events.</summary>
	public class CTimeEvents
	{
		public List<TimeEvent> Items { get; } = new List<TimeEvent>();
	}

	/// <summary>A time event added or moved, with the category it belongs to.</summary>
	public class DataBaseTimeEvent
	{
		public TimeEvent TimeEvent;
		public TimeEventCategory TimeEventCategory;
	}

	/// <summary>The application as a document sees it: its current document window and its settings dialog.</summary>
	public class DocumentApp
	{
		public Form CurrentDocWindow
		{
			get
			{
				Form main = Program.MoviaFormInstance;
				return main?.ActiveMdiChild ?? Form.ActiveForm;
			}
		}

		public void SAGASetupShow()
		{
			Program.MoviaFormInstance?.ShowPreferencesForm(Application_classes.PrefCategories.Generalities);
		}
	}
}
