using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.Markers_Classes;
using VELDENOR;
using uEye;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public class RTTracking2DSettings : Form
	{
		private List<IGenICamPanel> videoPanels;

		/// <summary>
		/// Static, so these settings are shared process-wide and keep their values after the dialog
		/// closes.
		/// </summary>
		public static bool Tracking2DEnabled;

		public static bool[] CamerasTrackingEnabled;

		public static int Nbf;

		public static int MarkerSizeMini;

		public static int MarkerSizeMaxi;

		public static int Threshold;

		public static int[] Thresholds;

		public static MarkersDisplayModes MarkersDisplayMode;

		public static bool IdentifyMarkersRT;

		public static bool TopBottomNumber;

		public static bool UseSegmenttoIdentify;

		public static List<PointD> DltCalibTargets;

		public static double ExpectedDistToCamera;

		/// <summary>
		/// Set while controls are filled from the settings so that change handlers can tell
		/// programmatic updates from user edits.
		/// </summary>
		private bool isUpdating;

		/// <summary>
		/// Index into CamerasTrackingEnabled and Thresholds for the camera chosen in the combo box.
		/// </summary>
		private int selectedCameraIndex;

		private static RTTracking2DSettings instance;

		/// <summary>
		/// Camera that an automatic threshold request applies to, so the result lands on the right
		/// camera.
		/// </summary>
		private int autoThresholdCameraIndex;

		private System.ComponentModel.IContainer components;

		private CheckBox enableTrackingCheckBox;

		private IxlaLix.IntegerTextBox nbfTextBox;

		private Label nbfLabel;

		private System.Windows.Forms.Button okButton;

		private System.Windows.Forms.NumericUpDown thresholdNumericUpDown;

		private Label thresholdLabel;

		private Label markerSizeMiniLabel;

		private IxlaLix.IntegerTextBox markerSizeMiniTextBox;

		private Label markerSizeMaxiLabel;

		private IxlaLix.IntegerTextBox markerSizeMaxiTextBox;

		private Label cameraLabel;

		private System.Windows.Forms.ComboBox cameraComboBox;

		private System.Windows.Forms.Button autoThresholdButton;

		private CheckBox identifyMarkersCheckBox;

		private RadioButton numberRadioButton;

		private Label displayModeLabel;

		private RadioButton nameRadioButton;

		private CheckBox topBottomNumberCheckBox;

		private ToolTip toolTip;

		private Label infoLabel1;

		private Label infoLabel2;

		private TabControl tabControl;

		private TabPage trackingTabPage;

		private TabPage calibrationTabPage;

		private Label expectedDistLabel;

		private IxlaLix.FloatTextBox expectedDistTextBox;

		private DataGridView calibTargetsGridView;

		private NumericUpDown calibTargetCountNumericUpDown;

		private Label calibTargetCountLabel;

		private DataGridViewTextBoxColumn indexColumn;

		private DataGridViewTextBoxColumn xColumn;

		private DataGridViewTextBoxColumn yColumn;

		/// <summary>
		/// These four boxes map one-to-one onto CamerasTrackingEnabled; adding a camera means
		/// growing that array too.
		/// </summary>
		private CheckBox camera1CheckBox;

		private CheckBox camera2CheckBox;

		private CheckBox camera3CheckBox;

		private CheckBox camera4CheckBox;



		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowRTTracking2DSettingsForm(List<IGenICamPanel> videoPanels, Control ctrl)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RTTracking2DSettings(List<IGenICamPanel> videoPanels)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClosing(CancelEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOkClick(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnEnableTrackingChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnNbfChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThresholdChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMarkerSizeMiniChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMarkerSizeMaxiChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCameraTrackingEnabled(int cameraIndex, bool enabled)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCameraSelected(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAutoThresholdClick(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThresholdAuto(object sender, ThresholdAutoEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateThresholdControls()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyThreshold(GenICamera camera, int threshold)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnIdentifyMarkersChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ApplySettingsToPanels(List<IGenICamPanel> panels)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDisplayModeChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnTopBottomNumberChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCameraCheckChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnUseSegmentChanged(object sender, EventArgs e)
		{
		}

		public static string CategoryName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return null;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadSettings(XmlReader reader)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ReadSettings(XmlReader reader)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveSettings(XmlWriter writer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetBlobsFinderSettings(List<IGenICamPanel> videoPanels)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillCalibTargetsGrid()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadCalibTargetsGrid()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCalibTargetCountChanged(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Defaults used until LoadSettings reads stored values.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static RTTracking2DSettings()
		{
			Tracking2DEnabled = false;
			// One flag per camera, indexed from zero; the four entries match the four camera check
			// boxes, and every camera starts enabled.
			CamerasTrackingEnabled = new bool[4]
			{
				true,
				true,
				true,
				true
			};
			Nbf = 7;
			// Marker size limits start at 4 and 100; the minimum should stay below the maximum.
			MarkerSizeMini = 4;
			MarkerSizeMaxi = 100;
			// Default brightness threshold shared by all cameras while no per-camera value exists.
			Threshold = 220;
			// Stays null until per-camera thresholds are assigned, so readers must handle null and
			// fall back on the single Threshold value.
			Thresholds = null;
			MarkersDisplayMode = MarkersDisplayModes.Number;
			IdentifyMarkersRT = true;
			TopBottomNumber = true;
			UseSegmenttoIdentify = true;
			// Starts null rather than empty, so code reading the calibration targets must handle
			// null.
			DltCalibTargets = null;
			// Default expected distance from camera to markers on the calibration tab.
			ExpectedDistToCamera = 3500.0;
			// No dialog instance exists until one is created; the settings themselves live in the
			// static fields and outlive any dialog.
			instance = null;
		}
	}
}
