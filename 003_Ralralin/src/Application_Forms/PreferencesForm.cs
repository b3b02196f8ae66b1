/*
 * Builds the preferences dialog by reflection. Each category's live preferences object is read,
 * and every editable member becomes a Name/Value row whose Tag holds the owning object and the
 * member. An edit converts the text and writes it straight into that object, then ORs the
 * category's enum value into changedCategories as a bit. OK hands those bits to ApplyPreferences;
 * Cancel undoes in-memory edits by reloading the file. Sub-category objects nested in Preferences
 * are flattened into dotted rows of their parent's grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ralralin.Application_classes;

namespace Ralralin.Application_Forms
{
	/// <summary>
	/// The preferences, one tab a category (the video one split in its sub-categories), each value
	/// of the category's object on a row. OK writes the preferences file and applies them; Cancel
	/// reads the file back.
	/// </summary>
	public class PreferencesForm : Form
	{
		/// <summary>
		/// The outer tabs hold one page per category; videoTabControl only holds the video
		/// sub-pages, inside the video page.
		/// </summary>
		private readonly TabControl categoriesTabControl = new TabControl { Dock = DockStyle.Fill };
		private readonly TabControl videoTabControl = new TabControl { Dock = DockStyle.Fill };
		private readonly Dictionary<PrefCategories, TabPage> categoryPages = new Dictionary<PrefCategories, TabPage>();
		/// <summary>
		/// Bit set of the categories edited since the last OK or Cancel; zero means nothing to
		/// reload or announce.
		/// </summary>
		private uint changedCategories;

		/// <summary>
		/// The first video value of each sub-category (<see cref="VideoPrefSubCategories"/> order).
		/// </summary>
		private static readonly string[] videoSubCategoryStarts = { "Activate", "CaptureRendererType", "GenICamAllowSameModel", "PlayRendererType", "UseExternalAviTool" };

		/// <summary>
		/// Tabs follow the enum order. A category whose GetPreferencesObject result is null gets no
		/// tab.
		/// </summary>
		public PreferencesForm()
		{
			Text = "Preferences";
			ClientSize = new Size(640, 480);
			StartPosition = FormStartPosition.CenterParent;
			foreach (PrefCategories category in Enum.GetValues(typeof(PrefCategories)))
			{
				object preferences = GetPreferencesObject(category);
				if (preferences == null)
					continue;
				TabPage page = new TabPage(category.ToString()) { Name = category.ToString() };
				if (category == PrefCategories.Video)
				{
					// The video split assumes that members come in declaration order and that
					// videoSubCategoryStarts has one entry per VideoPrefSubCategories value.
					List<MemberInfo> members = GetMembers(preferences.GetType());
					foreach (VideoPrefSubCategories sub in Enum.GetValues(typeof(VideoPrefSubCategories)))
					{
						// Each sub-page takes the run from its start name to just before the next
						// one's; for example, CaptureRendererType up to GenICamAllowSameModel. The
						// last sub-page runs to the end. A start name that is missing gives -1,
						// and then GetRange throws.
						int first = members.FindIndex(m => m.Name == videoSubCategoryStarts[(int)sub]);
						int next = (int)sub + 1 < videoSubCategoryStarts.Length ? members.FindIndex(m => m.Name == videoSubCategoryStarts[(int)sub + 1]) : members.Count;
						TabPage subPage = new TabPage(sub.ToString()) { Name = sub.ToString() };
						subPage.Controls.Add(CreateGrid(category, preferences, members.GetRange(first, next - first)));
						videoTabControl.TabPages.Add(subPage);
					}
					page.Controls.Add(videoTabControl);
				}
				else
					page.Controls.Add(CreateGrid(category, preferences, GetMembers(preferences.GetType())));
				// Kept so SelectCategory can find a page by its category.
				categoryPages[category] = page;
				categoriesTabControl.TabPages.Add(page);
			}

			// Right-to-left flow puts the first control added, Cancel, at the far right, with OK
			// to its left.
			FlowLayoutPanel buttonsPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
			okButton.Click += OkButton_Click;
			cancelButton.Click += CancelButton_Click;
			buttonsPanel.Controls.Add(cancelButton);
			buttonsPanel.Controls.Add(okButton);
			Controls.Add(categoriesTabControl);
			Controls.Add(buttonsPanel);
			// Enter and Esc click these buttons, so their Click handlers run.
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		/// <summary>
		/// Shows the page of a category; for the video, subCategory is a <see cref="VideoPrefSubCategories"/>.
		/// </summary>
		public void SelectCategory(PrefCategories category, int subCategory = 0)
		{
			// A category without a tab leaves the selection unchanged, and an out-of-range
			// subCategory is ignored.
			if (categoryPages.TryGetValue(category, out TabPage page))
				categoriesTabControl.SelectedTab = page;
			if (category == PrefCategories.Video && subCategory >= 0 && subCategory < videoTabControl.TabCount)
				videoTabControl.SelectedIndex = subCategory;
		}

		/// <summary>
		/// Page names are enum names, so they parse back to a category; this needs a selected tab.
		/// </summary>
		public PrefCategories SelectedCategory => (PrefCategories)Enum.Parse(typeof(PrefCategories), categoriesTabControl.SelectedTab.Name);

		public static object GetPreferencesObject(PrefCategories category)
		{
			switch (category)
			{
				case PrefCategories.Generalities: return Preferences.Generalities;
				case PrefCategories.Printing: return Preferences.Printing;
				case PrefCategories.Acquisition: return Preferences.Acquis;
				case PrefCategories.Video: return Preferences.Video;
				case PrefCategories.TimeEvents: return Preferences.TimeEvents;
				case PrefCategories.Variables: return Preferences.Variables;
				case PrefCategories.Measures: return Preferences.Measures;
				case PrefCategories.Export: return Preferences.Export;
				case PrefCategories.Import: return Preferences.Import;
				case PrefCategories.B3DView: return Preferences.B3DView;
				case PrefCategories.Pressures: return Preferences.Pressures;
				case PrefCategories.SagaCameras: return Preferences.SagaCameras;
				case PrefCategories.MobiEmgBT: return Preferences.MobiEmgBT;
				case PrefCategories.Calibration: return Preferences.Calibration;
				case PrefCategories.Tracking: return Preferences.Tracking3D;
				case PrefCategories.Views: return Preferences.Views;
				case PrefCategories.WirelessSensors: return Preferences.WirelessSensors;
				default: return null;
			}
		}

		/// <summary>
		/// The public fields and settable properties whose value is written as text.
		/// </summary>
		private static List<MemberInfo> GetMembers(Type type)
		{
			// Fields take their own type, and properties count only when writable. Methods, events
			// and read-only properties give no type and are skipped.
			List<MemberInfo> members = new List<MemberInfo>();
			foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				Type valueType = (member as FieldInfo)?.FieldType ?? ((member as PropertyInfo)?.CanWrite == true ? ((PropertyInfo)member).PropertyType : null);
				// Indexed properties are dropped because they can't be read without index
				// arguments.
				if (valueType == null || (member is PropertyInfo && ((PropertyInfo)member).GetIndexParameters().Length > 0))
					continue;
				// Keeps values that Preferences.IsTextValue accepts, plus members whose type is
				// nested in a type nested in Preferences; AddRows expands those into rows.
				if (Preferences.IsTextValue(valueType) || valueType.IsNested && valueType.DeclaringType.DeclaringType == typeof(Preferences))
					members.Add(member);
			}
			return members;
		}

		private DataGridView CreateGrid(PrefCategories category, object preferences, List<MemberInfo> members)
		{
			DataGridView grid = new DataGridView
			{
				Dock = DockStyle.Fill,
				AllowUserToAddRows = false,
				AllowUserToDeleteRows = false,
				RowHeadersVisible = false,
				AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
			};
			grid.Columns.Add("Name", "Name");
			grid.Columns.Add("Value", "Value");
			grid.Columns[0].ReadOnly = true;
			// Rows are filled before the handler is attached, so filling them raises no change.
			AddRows(grid, preferences, members, "");
			grid.CellValueChanged += (s, e) =>
			{
				if (e.RowIndex < 0 || e.ColumnIndex != 1)
					return;
				DataGridViewRow row = grid.Rows[e.RowIndex];
				// The Tag points at the member's own owner, which for dotted rows is the nested
				// object.
				var target = (KeyValuePair<object, MemberInfo>)row.Tag;
				try
				{
					// When the text won't convert, the cell shows the exception message, and the
					// value and the category bit stay as they were.
					SetValue(target.Key, target.Value, row.Cells[1].Value as string);
					changedCategories |= (uint)category;
				}
				catch (Exception ex)
				{
					row.Cells[1].ErrorText = ex.Message;
					return;
				}
				row.Cells[1].ErrorText = "";
			};
			return grid;
		}

		private static void AddRows(DataGridView grid, object owner, List<MemberInfo> members, string prefix)
		{
			foreach (MemberInfo member in members)
			{
				// A nested sub-category object is expanded with a prefix, so a member M of an
				// object in member N gets the row "N.M". A null nested object adds no rows.
				object value = member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
				Type valueType = (member as FieldInfo)?.FieldType ?? ((PropertyInfo)member).PropertyType;
				if (!Preferences.IsTextValue(valueType) && valueType.IsNested && valueType.DeclaringType.DeclaringType == typeof(Preferences))
				{   // a category within the category (the acquisition's)
					if (value != null)
						AddRows(grid, value, GetMembers(valueType), prefix + member.Name + ".");
					continue;
				}
				// Null shows as empty text, enums show by name, and other types go through their
				// TypeDescriptor converter, which SetValue uses in reverse.
				int index = grid.Rows.Add(prefix + member.Name, value == null ? "" : valueType.IsEnum ? value.ToString() : TypeDescriptor.GetConverter(valueType).ConvertToString(value));
				grid.Rows[index].Tag = new KeyValuePair<object, MemberInfo>(owner, member);
			}
		}

		private static void SetValue(object owner, MemberInfo member, string text)
		{
			Type valueType = (member as FieldInfo)?.FieldType ?? ((PropertyInfo)member).PropertyType;
			// Strings are stored as typed, null included; for other types, null text converts as
			// an empty string, and converter exceptions reach the grid handler.
			object value = valueType == typeof(string) ? text : TypeDescriptor.GetConverter(valueType).ConvertFromString(text ?? "");
			if (member is FieldInfo field)
				field.SetValue(owner, value);
			else
				((PropertyInfo)member).SetValue(owner, value);
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// Writes the preferences file first, then announces only the edited categories.
			Preferences.PutPreferences();
			ApplyPreferences(false, changedCategories);
			changedCategories = 0;
			// Shown modeless: the dialog result alone doesn't close it.
			Close();
		}

		private void CancelButton_Click(object sender, EventArgs e)
		{
			// The values changed on the pages are dropped: the file holds the ones in force.
			if (changedCategories != 0)
				Preferences.GetPreferences();
			changedCategories = 0;
			Close();
		}

		/// <summary>
		/// Applies the preferences: the user's language, then every part of the program is told
		/// (all categories at startup).
		/// </summary>
		public static void ApplyPreferences(bool atStartup)
		{
			// uint.MaxValue sets every category bit.
			ApplyPreferences(atStartup, uint.MaxValue);
		}

		private static void ApplyPreferences(bool atStartup, uint changedCategories)
		{
			// The culture is applied on every call, even when nothing changed.
			CultureInfo culture = Preferences.Generalities.CultureInfoInUse;
			Thread.CurrentThread.CurrentUICulture = culture;
			CultureInfo.DefaultThreadCurrentUICulture = culture;
			Localisation.Strings.Culture = culture;
			// At startup every category is announced; otherwise the event is raised only when some
			// category changed.
			if (atStartup || changedCategories != 0)
				Preferences.OnPreferencesChanged(new PreferencesChangedEventArgs(atStartup ? uint.MaxValue : changedCategories));
		}
	}
}
