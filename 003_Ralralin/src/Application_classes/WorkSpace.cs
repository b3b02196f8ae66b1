using System;
using System.Collections.Generic;
using System.Xml;
using Ralralin.UserControls;

namespace Ralralin.Application_classes
{
	/// <summary>
	/// The main window's workspace (its tabs and what they show). Every change is announced, so
	/// that the settings are saved.
	/// </summary>
	public static class WorkSpace
	{
		public static event Action WorkSpaceModifiedEvent;

		/// <summary>
		/// The tabs and the layout of their hosted controls, as last recorded from the main window:
		/// what the settings file keeps.
		/// </summary>
		public static List<(string Tab, ControlsTableLayout Layout)> Tabs { get; set; } = new List<(string Tab, ControlsTableLayout Layout)>();

		/// <summary>
		/// The tabs read from the settings file, which the main window restores as it starts.
		/// </summary>
		public static List<(string Tab, ControlsTableLayout Layout)> LoadedTabs { get; set; }

		/// <summary>
		/// Gives the main window's tabs; null once the window is gone, the last ones recorded are then kept.
		/// </summary>
		public static Func<List<(string Tab, ControlsTableLayout Layout)>> RecordTabs { get; set; }

		public const string XmlElem_WorkSpace = "WorkSpace";
		public const string XmlElem_Tab = "Tab";

		public static void OnWorkSpaceModified()
		{
			Tabs = RecordTabs?.Invoke() ?? Tabs;
			WorkSpaceModifiedEvent?.Invoke();
		}

		/// <summary>
		/// One Tab element by tab, named after it, holding the table layout of its hosted controls.
		/// </summary>
		public static void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement(XmlElem_WorkSpace);
			foreach ((string tab, ControlsTableLayout layout) in Tabs)
			{
				writer.WriteStartElement(XmlElem_Tab);
				writer.WriteAttributeString(ControlLayout.XmlAttrib_Name, tab);
				layout.PutTo(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the WorkSpace element PutTo writes into LoadedTabs and leaves the reader past it.
		/// </summary>
		public static void LoadFrom(XmlReader reader)
		{
			List<(string Tab, ControlsTableLayout Layout)> tabs = new List<(string Tab, ControlsTableLayout Layout)>();
			if (reader.IsEmptyElement)
				reader.Read();
			else
			{
				reader.ReadStartElement(XmlElem_WorkSpace);
				while (reader.IsStartElement(XmlElem_Tab))
				{
					string name = reader.GetAttribute(ControlLayout.XmlAttrib_Name);
					ControlsTableLayout layout = new ControlsTableLayout();
					using (XmlReader tab = reader.ReadSubtree())
					{
						tab.Read();
						layout.LoadFrom(tab);
					}
					// The closed subtree leaves the reader on the Tab's end.
					reader.Read();
					tabs.Add((name, layout));
				}
				reader.ReadEndElement();
			}
			LoadedTabs = tabs;
		}
	}
}
