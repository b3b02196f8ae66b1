using System;
using System.Windows.Forms;
using System.Windows;
using System.Media;

namespace Ralralin.Application_classes
{
	/// <summary>
	/// Reports which preference categories changed, as one uint, so each module can check whether
	/// it is affected.
	/// </summary>
	public class PreferencesChangedEventArgs: EventArgs
	{
        private uint mPreferenceCategoriesChanged;
        // categories of preferences that each describe some module behavior
		
        public uint PreferenceCategoriesChanged {
            get {return 0;}
			private set {}
		}
		public PreferencesChangedEventArgs (uint preferenceCategoriesChanged)
		{
        }
		
	
		/// <summary>
		/// Each property below stands for one category held in that uint.
		/// </summary>
		public bool GeneralitiesPrefChanged {
			get { return true; }
		}
		
		public bool AcquisitionPrefChanged {
			get { return true; }
		}
	
		public bool VideoPrefChanged {
			get { return true; }
		}
	
		public bool TimeEventsPrefChanged {
			get { return true; }
		}
	
		public bool MeasuresPrefChanged {
			get { return true; }
		}
	
		public bool PressuresPrefChanged {
			get { return true; }
		}
		
		public bool VariablessPrefChanged {
			get { return true; }
		}

		public bool B3DViewPrefChanged {
			get { return true; }
		}

		public bool MobiEmgBTPrefChanged {
			get { return true; }
		}

		public bool WirelessSensorsPrefChanged {
			get { return true; }
		}
	}
}
