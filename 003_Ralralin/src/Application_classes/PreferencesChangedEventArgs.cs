/*
 * Tells event handlers which preference categories changed, as a bit mask fixed at construction;
 * each property tests whether any bit of its PrefCategories value is set in that mask.
 */
using System;
using System.Windows.Forms;
using System.Windows;
using System.Media;

namespace Ralralin.Application_classes
{
	public class PreferencesChangedEventArgs: EventArgs
	{
        private uint mPreferenceCategoriesChanged;
        // categories of preferences that each describe some module behavior
		
        public uint PreferenceCategoriesChanged {
            get {return mPreferenceCategoriesChanged;}
			// Private setter, so handlers can read the mask but not change it.
			private set {mPreferenceCategoriesChanged = value;}
		}
		public PreferencesChangedEventArgs (uint preferenceCategoriesChanged)
		{
			PreferenceCategoriesChanged = preferenceCategoriesChanged;
        }

		/// <summary>
		/// Example: with a mask of 0 every property is false; a mask holding just the Video
		/// category's bits makes VideoPrefChanged true, along with any category sharing a bit with
		/// it.
		/// </summary>
		private bool Changed(PrefCategories category) => (mPreferenceCategoriesChanged & (uint)category) != 0;
		
	
		public bool GeneralitiesPrefChanged {
			get { return Changed(PrefCategories.Generalities); }
		}
		
		public bool AcquisitionPrefChanged {
			get { return Changed(PrefCategories.Acquisition); }
		}
	
		public bool VideoPrefChanged {
			get { return Changed(PrefCategories.Video); }
		}
	
		public bool TimeEventsPrefChanged {
			get { return Changed(PrefCategories.TimeEvents); }
		}
	
		public bool MeasuresPrefChanged {
			get { return Changed(PrefCategories.Measures); }
		}
	
		public bool PressuresPrefChanged {
			get { return Changed(PrefCategories.Pressures); }
		}
		
		public bool VariablessPrefChanged {
			get { return Changed(PrefCategories.Variables); }
		}

		public bool B3DViewPrefChanged {
			get { return Changed(PrefCategories.B3DView); }
		}

		public bool MobiEmgBTPrefChanged {
			get { return Changed(PrefCategories.MobiEmgBT); }
		}

		public bool WirelessSensorsPrefChanged {
			get { return Changed(PrefCategories.WirelessSensors); }
		}
	}
}
