using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ralralin.DocClasses.Kine_Class;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.UserControls
{
	public partial class KineUserControl
	{
		public enum KineElementMenu
		{
			Trajectory_Enable,
			Trajectory_Disable
		}

		/// <summary>Matches a marker that has no name yet.</summary>
		public static readonly Predicate<Marker> UnnamedMarker = m => string.IsNullOrEmpty(m.Name);

		readonly Dictionary<PreferencesEnum, KeyValuePair<bool, bool>> preferences = new Dictionary<PreferencesEnum, KeyValuePair<bool, bool>>();

		public ApplicationType Application { get; set; } = ApplicationType.AppKinegram;

		/// <summary>The two flags of a preferences group (false, false until set).</summary>
		public KeyValuePair<bool, bool> GetPreferences(PreferencesEnum group)
		{
			return preferences.TryGetValue(group, out var flags) ? flags : new KeyValuePair<bool, bool>(false, false);
		}

		/// <summary>Sets either flag of a preferences group; a null leaves that flag as it is.</summary>
		public void SetPreferences(PreferencesEnum group, bool? key, bool? value)
		{
			KeyValuePair<bool, bool> flags = GetPreferences(group);
			preferences[group] = new KeyValuePair<bool, bool>(key ?? flags.Key, value ?? flags.Value);
		}

		public void SetAllMarkerTrajectoriesMenu(KineElementMenu menu)
		{
			thisDoc?.Markers?.ForEach(m => m.ShowTrajectoryManager = menu == KineElementMenu.Trajectory_Enable);
		}

		public void Repaint()
		{
			kineContainer?.Invalidate();
			Invalidate();
		}

		/// <summary>Places the control in the given container, filling it.</summary>
		public void SetContainer(Control aContainer)
		{
			Dock = DockStyle.Fill;
			aContainer.Controls.Add(this);
		}
	}
}
