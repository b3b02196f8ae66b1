/*
 * A settings window, and the static store behind it, for live 2D marker tracking on a list of
 * camera panels. The static fields hold the settings. The form copies them into its controls and
 * writes each control change straight back, with isUpdating muting that write-back while code
 * itself sets controls. A threshold change also reaches its camera at once, while OK reads the
 * calibration grid and calls SetBlobsFinderSettings to apply everything to every panel.
 * LoadSettings and SaveSettings move the same statics to and from one XML element named by
 * CategoryName. Only one form instance is kept and reshown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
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
		/// <summary>
		/// Panel order is the camera index used by the combo box, Thresholds and the camera check
		/// boxes.
		/// </summary>
		private List<IGenICamPanel> videoPanels;

		public static bool Tracking2DEnabled;

		/// <summary>
		/// Has four entries; SetBlobsFinderSettings treats a panel past its length as enabled.
		/// </summary>
		public static bool[] CamerasTrackingEnabled;

		public static int Nbf;

		public static int MarkerSizeMini;

		public static int MarkerSizeMaxi;

		public static int Threshold;

		/// <summary>
		/// Per-camera thresholds, null until first set; an entry of 0 or a missing entry falls back
		/// to Threshold (see CameraThreshold).
		/// </summary>
		public static int[] Thresholds;

		public static MarkersDisplayModes MarkersDisplayMode;

		public static bool IdentifyMarkersRT;

		public static bool TopBottomNumber;

		public static bool UseSegmenttoIdentify;

		public static List<PointD> DltCalibTargets;

		public static double ExpectedDistToCamera;

		/// <summary>
		/// True while code fills controls, so their change handlers do not write back to the
		/// statics or to a camera.
		/// </summary>
		private bool isUpdating;

		/// <summary>
		/// Follows cameraComboBox.SelectedIndex, which is -1 when nothing is selected.
		/// </summary>
		private int selectedCameraIndex;

		private static RTTracking2DSettings instance;

		/// <summary>
		/// Taken when Auto is clicked, so the reported threshold goes to that camera even if the
		/// combo selection changes before the event arrives.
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

		private CheckBox camera1CheckBox;

		private CheckBox camera2CheckBox;

		private CheckBox camera3CheckBox;

		private CheckBox camera4CheckBox;



		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ShowRTTracking2DSettingsForm(List<IGenICamPanel> videoPanels, Control ctrl)
		{
			// A closed form is disposed, so a new one is built; otherwise the open one is brought
			// forward with its current values.
			if (instance == null || instance.IsDisposed)
				instance = new RTTracking2DSettings(videoPanels);
			// The form holding ctrl becomes the owner when ctrl is given; with a null ctrl the
			// form has no owner.
			instance.Show(ctrl?.FindForm());
			instance.Activate();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RTTracking2DSettings(List<IGenICamPanel> videoPanels)
		{
			this.videoPanels = videoPanels;
			InitializeComponent();
			// Set before filling the controls, so their handlers leave the statics as they are.
			isUpdating = true;
			enableTrackingCheckBox.Checked = Tracking2DEnabled;
			nbfTextBox.Value = Nbf;
			markerSizeMiniTextBox.Value = MarkerSizeMini;
			markerSizeMaxiTextBox.Value = MarkerSizeMaxi;
			for (int i = 0; i < videoPanels.Count; i++)
				cameraComboBox.Items.Add("Camera " + (i + 1));
			// CamerasTrackingEnabled has four entries, one per box; boxes past the panel count are
			// disabled but still show their stored value.
			CheckBox[] cameraCheckBoxes = { camera1CheckBox, camera2CheckBox, camera3CheckBox, camera4CheckBox };
			for (int i = 0; i < cameraCheckBoxes.Length; i++)
			{
				cameraCheckBoxes[i].Checked = CamerasTrackingEnabled[i];
				cameraCheckBoxes[i].Enabled = i < videoPanels.Count;
			}
			identifyMarkersCheckBox.Checked = IdentifyMarkersRT;
			numberRadioButton.Checked = MarkersDisplayMode == MarkersDisplayModes.Number;
			nameRadioButton.Checked = !numberRadioButton.Checked;
			topBottomNumberCheckBox.Checked = TopBottomNumber;
			expectedDistTextBox.Value = ExpectedDistToCamera;
			FillCalibTargetsGrid();
			isUpdating = false;
			// Done after isUpdating is cleared so that OnCameraSelected runs and loads the first
			// camera's threshold into the spin box.
			if (cameraComboBox.Items.Count > 0)
				cameraComboBox.SelectedIndex = 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnClosing(CancelEventArgs e)
		{
			// Detaches any pending auto-threshold handler, so a panel does not call back into a
			// closed form.
			foreach (IGenICamPanel panel in videoPanels)
				panel.EndThresholdAuto -= OnThresholdAuto;
			base.OnClosing(e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnOkClick(object sender, EventArgs e)
		{
			// OK is the only place the calibration targets and expected distance are stored; the
			// other settings were stored as they changed.
			ReadCalibTargetsGrid();
			ApplySettingsToPanels(videoPanels);
			Close();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnEnableTrackingChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
				Tracking2DEnabled = enableTrackingCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnNbfChanged(object sender, EventArgs e)
		{
			if (!isUpdating && nbfTextBox.Value.HasValue)
				Nbf = nbfTextBox.Value.Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThresholdChanged(object sender, EventArgs e)
		{
			if (isUpdating || selectedCameraIndex < 0)
				return;
			// Array.Resize creates the array when it is null; new entries are 0, which
			// CameraThreshold reads as "use Threshold".
			if (Thresholds == null || Thresholds.Length < videoPanels.Count)
				Array.Resize(ref Thresholds, videoPanels.Count);
			Thresholds[selectedCameraIndex] = (int)thresholdNumericUpDown.Value;
			// Reaches the camera at once instead of waiting for OK.
			ApplyThreshold(videoPanels[selectedCameraIndex].GenICamera, Thresholds[selectedCameraIndex]);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMarkerSizeMiniChanged(object sender, EventArgs e)
		{
			if (!isUpdating && markerSizeMiniTextBox.Value.HasValue)
				MarkerSizeMini = markerSizeMiniTextBox.Value.Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnMarkerSizeMaxiChanged(object sender, EventArgs e)
		{
			if (!isUpdating && markerSizeMaxiTextBox.Value.HasValue)
				MarkerSizeMaxi = markerSizeMaxiTextBox.Value.Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetCameraTrackingEnabled(int cameraIndex, bool enabled)
		{
			CamerasTrackingEnabled[cameraIndex] = enabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCameraSelected(object sender, EventArgs e)
		{
			selectedCameraIndex = cameraComboBox.SelectedIndex;
			UpdateThresholdControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAutoThresholdClick(object sender, EventArgs e)
		{
			if (selectedCameraIndex < 0)
				return;
			autoThresholdCameraIndex = selectedCameraIndex;
			IGenICamPanel panel = videoPanels[autoThresholdCameraIndex];
			// Removing before adding keeps repeated clicks from attaching the handler twice.
			panel.EndThresholdAuto -= OnThresholdAuto;
			panel.EndThresholdAuto += OnThresholdAuto;
			// The panel finds a threshold and reports it through EndThresholdAuto, handled by
			// OnThresholdAuto.
			panel.BlobFinderThresholdAuto = true;
			panel.BlobsFinderEnabled = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnThresholdAuto(object sender, ThresholdAutoEventArgs e)
		{
			// The event can arrive off the UI thread; BeginInvoke reruns this handler on the
			// form's thread with the same arguments.
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler<ThresholdAutoEventArgs>(OnThresholdAuto), sender, e);
				return;
			}
			((IGenICamPanel)sender).EndThresholdAuto -= OnThresholdAuto;
			if (Thresholds == null || Thresholds.Length < videoPanels.Count)
				Array.Resize(ref Thresholds, videoPanels.Count);
			// The value is only stored and shown: UpdateThresholdControls sets isUpdating, so
			// OnThresholdChanged does not pass it to the camera.
			Thresholds[autoThresholdCameraIndex] = e.threshold;
			UpdateThresholdControls();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void UpdateThresholdControls()
		{
			isUpdating = true;
			int threshold = CameraThreshold(selectedCameraIndex);
			// Clamped to the spin box range of 1 to 255, since NumericUpDown rejects values
			// outside it; 300 shows as 255 and 0 as 1.
			thresholdNumericUpDown.Value = Math.Max(thresholdNumericUpDown.Minimum, Math.Min(thresholdNumericUpDown.Maximum, threshold));
			isUpdating = false;
		}

		/// <summary>
		/// The camera's own threshold when it has one, else the common one.
		/// </summary>
		private static int CameraThreshold(int cameraIndex)
		{
			// With Thresholds {0, 180} and Threshold 220, camera 0 gets 220, camera 1 gets 180,
			// and camera 2 or index -1 gets 220.
			return Thresholds != null && cameraIndex >= 0 && cameraIndex < Thresholds.Length && Thresholds[cameraIndex] > 0 ? Thresholds[cameraIndex] : Threshold;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ApplyThreshold(GenICamera camera, int threshold)
		{
			if (camera != null)
				camera.BlobFinderThreshold = threshold;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnIdentifyMarkersChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
				IdentifyMarkersRT = identifyMarkersCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ApplySettingsToPanels(List<IGenICamPanel> panels)
		{
			SetBlobsFinderSettings(panels);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnDisplayModeChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
				MarkersDisplayMode = numberRadioButton.Checked ? MarkersDisplayModes.Number : MarkersDisplayModes.Cross;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnTopBottomNumberChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
				TopBottomNumber = topBottomNumberCheckBox.Checked;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCameraCheckChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
				SetCameraTrackingEnabled((int)((CheckBox)sender).Tag, ((CheckBox)sender).Checked);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnUseSegmentChanged(object sender, EventArgs e)
		{
			if (!isUpdating)
				UseSegmenttoIdentify = ((CheckBox)sender).Checked;
		}

		/// <summary>
		/// Name of the XML element that SaveSettings writes and LoadSettings expects.
		/// </summary>
		public static string CategoryName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return "RTTracking2D";
			}
		}

		/// <summary>
		/// Reads what SaveSettings wrote, from the reader placed on its element, and leaves the reader after it.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadSettings(XmlReader reader)
		{
			// Read before ReadStartElement moves the reader; an empty element has no end tag for
			// ReadEndElement to consume.
			bool empty = reader.IsEmptyElement;
			reader.ReadStartElement(CategoryName);
			if (empty)
				return;
			// MoveToContent skips whitespace and comments; each pass consumes one child element
			// until the parent's end tag is reached.
			while (reader.MoveToContent() == XmlNodeType.Element)
				ReadSettings(reader);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Reads the setting the reader is on, and leaves the reader after it; an unknown one is passed over.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void ReadSettings(XmlReader reader)
		{
			CultureInfo inv = CultureInfo.InvariantCulture;
			string name = reader.Name;
			// ReadElementContentAsString consumes the whole element; the text is split on spaces,
			// so an empty element gives no values and values[0] throws.
			string[] values = reader.ReadElementContentAsString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (name)
			{
				case nameof(Tracking2DEnabled): Tracking2DEnabled = bool.Parse(values[0]); break;
				case nameof(CamerasTrackingEnabled):
					// At most four flags are taken; extra ones are dropped, and entries not in the
					// file keep their current value.
					for (int i = 0; i < values.Length && i < CamerasTrackingEnabled.Length; i++)
						CamerasTrackingEnabled[i] = bool.Parse(values[i]);
					break;
				case nameof(Nbf): Nbf = int.Parse(values[0], inv); break;
				case nameof(MarkerSizeMini): MarkerSizeMini = int.Parse(values[0], inv); break;
				case nameof(MarkerSizeMaxi): MarkerSizeMaxi = int.Parse(values[0], inv); break;
				case nameof(Threshold): Threshold = int.Parse(values[0], inv); break;
				// Replaced outright, so the array takes the saved length.
				case nameof(Thresholds): Thresholds = values.Select(v => int.Parse(v, inv)).ToArray(); break;
				case nameof(MarkersDisplayMode): MarkersDisplayMode = (MarkersDisplayModes)Enum.Parse(typeof(MarkersDisplayModes), values[0]); break;
				case nameof(IdentifyMarkersRT): IdentifyMarkersRT = bool.Parse(values[0]); break;
				case nameof(TopBottomNumber): TopBottomNumber = bool.Parse(values[0]); break;
				case nameof(UseSegmenttoIdentify): UseSegmenttoIdentify = bool.Parse(values[0]); break;
				// a target's coordinates joined by commas
				case nameof(DltCalibTargets):
					// "10,20 5.5,6,7" gives PointD(10, 20) and PointD(5.5, 6, 7); a third
					// coordinate is used only when present.
					DltCalibTargets = values.Select(v => Array.ConvertAll(v.Split(','), c => double.Parse(c, inv)))
						.Select(c => c.Length > 2 ? new PointD(c[0], c[1], c[2]) : new PointD(c[0], c[1])).ToList();
					break;
				case nameof(ExpectedDistToCamera): ExpectedDistToCamera = double.Parse(values[0], inv); break;
			}
		}

		/// <summary>
		/// The settings, under CategoryName, each in an element of its name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SaveSettings(XmlWriter writer)
		{
			// Invariant culture and the "R" format for doubles let ReadSettings parse the numbers
			// back unchanged on any locale.
			CultureInfo inv = CultureInfo.InvariantCulture;
			writer.WriteStartElement(CategoryName);
			writer.WriteElementString(nameof(Tracking2DEnabled), Tracking2DEnabled.ToString());
			// Bools join as "True True False True", which bool.Parse reads back one by one.
			writer.WriteElementString(nameof(CamerasTrackingEnabled), string.Join(" ", CamerasTrackingEnabled));
			writer.WriteElementString(nameof(Nbf), Nbf.ToString(inv));
			writer.WriteElementString(nameof(MarkerSizeMini), MarkerSizeMini.ToString(inv));
			writer.WriteElementString(nameof(MarkerSizeMaxi), MarkerSizeMaxi.ToString(inv));
			writer.WriteElementString(nameof(Threshold), Threshold.ToString(inv));
			// Thresholds and DltCalibTargets are left out when null; on load, their current values
			// are then kept.
			if (Thresholds != null)
				writer.WriteElementString(nameof(Thresholds), string.Join(" ", Thresholds.Select(t => t.ToString(inv))));
			writer.WriteElementString(nameof(MarkersDisplayMode), MarkersDisplayMode.ToString());
			writer.WriteElementString(nameof(IdentifyMarkersRT), IdentifyMarkersRT.ToString());
			writer.WriteElementString(nameof(TopBottomNumber), TopBottomNumber.ToString());
			writer.WriteElementString(nameof(UseSegmenttoIdentify), UseSegmenttoIdentify.ToString());
			if (DltCalibTargets != null)
				writer.WriteElementString(nameof(DltCalibTargets), string.Join(" ", DltCalibTargets.Select(p => string.Join(",", ((double[])p).Select(c => c.ToString("R", inv))))));
			writer.WriteElementString(nameof(ExpectedDistToCamera), ExpectedDistToCamera.ToString("R", inv));
			writer.WriteEndElement();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetBlobsFinderSettings(List<IGenICamPanel> videoPanels)
		{
			for (int i = 0; i < videoPanels.Count; i++)
			{
				IGenICamPanel panel = videoPanels[i];
				// With Tracking2DEnabled true, flags {true, false, true, true} and five panels,
				// panel 1 is off and panels 0, 2, 3 and 4 are on; with it false, all are off.
				panel.BlobsFinderEnabled = Tracking2DEnabled && (i >= CamerasTrackingEnabled.Length || CamerasTrackingEnabled[i]);
				// Each panel gets its own threshold, falling back to the common Threshold.
				panel.BlobFinderThreshold = CameraThreshold(i);
				panel.BlobFinderSizeMini = (uint)MarkerSizeMini;
				panel.BlobFinderSizeMaxi = (uint)MarkerSizeMaxi;
				panel.BlobsCount = Nbf;
				panel.MarkerDisplayMode = MarkersDisplayMode;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillCalibTargetsGrid()
		{
			calibTargetsGridView.Rows.Clear();
			if (DltCalibTargets != null)
				for (int i = 0; i < DltCalibTargets.Count; i++)
					calibTargetsGridView.Rows.Add(i + 1, DltCalibTargets[i].X, DltCalibTargets[i].Y);
			// Setting the count fires OnCalibTargetCountChanged, which finds the row count already
			// equal and changes nothing.
			calibTargetCountNumericUpDown.Value = calibTargetsGridView.Rows.Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ReadCalibTargetsGrid()
		{
			DltCalibTargets = new List<PointD>();
			foreach (DataGridViewRow row in calibTargetsGridView.Rows)
				DltCalibTargets.Add(new PointD(Convert.ToDouble(row.Cells[1].Value ?? 0.0), Convert.ToDouble(row.Cells[2].Value ?? 0.0)));
			ExpectedDistToCamera = expectedDistTextBox.Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
		{
			// Handling DataError stops the grid from raising its default error for text that
			// cannot become a double.
			e.ThrowException = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnCalibTargetCountChanged(object sender, EventArgs e)
		{
			int count = (int)calibTargetCountNumericUpDown.Value;
			// Rows are trimmed from the end and appended with zero coordinates; going from 3 to 5
			// adds rows 4 and 5 at (0, 0).
			while (calibTargetsGridView.Rows.Count > count)
				calibTargetsGridView.Rows.RemoveAt(calibTargetsGridView.Rows.Count - 1);
			while (calibTargetsGridView.Rows.Count < count)
				calibTargetsGridView.Rows.Add(calibTargetsGridView.Rows.Count + 1, 0.0, 0.0);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			toolTip = new ToolTip(components);
			enableTrackingCheckBox = new CheckBox { Text = "Live 2D tracking", AutoSize = true };
			nbfLabel = new Label { Text = "Markers to find", AutoSize = true };
			nbfTextBox = new IxlaLix.IntegerTextBox { Minimum = 0 };
			cameraLabel = new Label { Text = "Camera", AutoSize = true };
			cameraComboBox = new System.Windows.Forms.ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
			thresholdLabel = new Label { Text = "Threshold", AutoSize = true };
			thresholdNumericUpDown = new System.Windows.Forms.NumericUpDown { Minimum = 1, Maximum = 255 };
			autoThresholdButton = new System.Windows.Forms.Button { Text = "Auto", AutoSize = true };
			markerSizeMiniLabel = new Label { Text = "Marker size mini", AutoSize = true };
			markerSizeMiniTextBox = new IxlaLix.IntegerTextBox { Minimum = 0 };
			markerSizeMaxiLabel = new Label { Text = "Marker size maxi", AutoSize = true };
			markerSizeMaxiTextBox = new IxlaLix.IntegerTextBox { Minimum = 0 };
			camera1CheckBox = new CheckBox { Text = "Camera 1", AutoSize = true, Tag = 0 };
			camera2CheckBox = new CheckBox { Text = "Camera 2", AutoSize = true, Tag = 1 };
			camera3CheckBox = new CheckBox { Text = "Camera 3", AutoSize = true, Tag = 2 };
			camera4CheckBox = new CheckBox { Text = "Camera 4", AutoSize = true, Tag = 3 };
			identifyMarkersCheckBox = new CheckBox { Text = "Identify the markers", AutoSize = true };
			displayModeLabel = new Label { Text = "Show the markers by", AutoSize = true };
			numberRadioButton = new RadioButton { Text = "Number", AutoSize = true };
			nameRadioButton = new RadioButton { Text = "Cross", AutoSize = true };
			topBottomNumberCheckBox = new CheckBox { Text = "Number from top to bottom", AutoSize = true };
			infoLabel1 = new Label { Text = "The cameras checked find the markers in their live images.", AutoSize = true };
			expectedDistLabel = new Label { Text = "Expected distance to the camera", AutoSize = true };
			expectedDistTextBox = new IxlaLix.FloatTextBox();
			calibTargetCountLabel = new Label { Text = "Targets", AutoSize = true };
			calibTargetCountNumericUpDown = new NumericUpDown { Minimum = 0, Maximum = 100 };
			infoLabel2 = new Label { Text = "The targets in the order the image shows them, top to bottom.", AutoSize = true };
			indexColumn = new DataGridViewTextBoxColumn { HeaderText = "Target", ReadOnly = true };
			xColumn = new DataGridViewTextBoxColumn { HeaderText = "X", ValueType = typeof(double) };
			yColumn = new DataGridViewTextBoxColumn { HeaderText = "Y", ValueType = typeof(double) };
			calibTargetsGridView = new DataGridView { AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, Size = new System.Drawing.Size(330, 200) };
			calibTargetsGridView.Columns.AddRange(indexColumn, xColumn, yColumn);
			okButton = new System.Windows.Forms.Button { Text = "OK", Dock = DockStyle.Bottom };
			trackingTabPage = new TabPage("Tracking");
			calibrationTabPage = new TabPage("Calibration");
			tabControl = new TabControl { Dock = DockStyle.Fill };
			FlowLayoutPanel trackingPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			trackingPanel.Controls.AddRange(new Control[] { enableTrackingCheckBox, camera1CheckBox, camera2CheckBox, camera3CheckBox, camera4CheckBox, nbfLabel, nbfTextBox, cameraLabel, cameraComboBox,
				thresholdLabel, thresholdNumericUpDown, autoThresholdButton, markerSizeMiniLabel, markerSizeMiniTextBox, markerSizeMaxiLabel, markerSizeMaxiTextBox,
				identifyMarkersCheckBox, displayModeLabel, numberRadioButton, nameRadioButton, topBottomNumberCheckBox, infoLabel1 });
			trackingTabPage.Controls.Add(trackingPanel);
			FlowLayoutPanel calibrationPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
			calibrationPanel.Controls.AddRange(new Control[] { expectedDistLabel, expectedDistTextBox, calibTargetCountLabel, calibTargetCountNumericUpDown, infoLabel2, calibTargetsGridView });
			calibrationTabPage.Controls.Add(calibrationPanel);
			tabControl.TabPages.AddRange(new[] { trackingTabPage, calibrationTabPage });
			toolTip.SetToolTip(autoThresholdButton, "Finds the threshold on the camera's next image");
			enableTrackingCheckBox.CheckedChanged += OnEnableTrackingChanged;
			nbfTextBox.ValueChanged += OnNbfChanged;
			cameraComboBox.SelectedIndexChanged += OnCameraSelected;
			thresholdNumericUpDown.ValueChanged += OnThresholdChanged;
			autoThresholdButton.Click += OnAutoThresholdClick;
			markerSizeMiniTextBox.ValueChanged += OnMarkerSizeMiniChanged;
			markerSizeMaxiTextBox.ValueChanged += OnMarkerSizeMaxiChanged;
			foreach (CheckBox cameraCheckBox in new[] { camera1CheckBox, camera2CheckBox, camera3CheckBox, camera4CheckBox })
				cameraCheckBox.CheckedChanged += OnCameraCheckChanged;
			identifyMarkersCheckBox.CheckedChanged += OnIdentifyMarkersChanged;
			numberRadioButton.CheckedChanged += OnDisplayModeChanged;
			topBottomNumberCheckBox.CheckedChanged += OnTopBottomNumberChanged;
			calibTargetsGridView.DataError += OnGridDataError;
			calibTargetCountNumericUpDown.ValueChanged += OnCalibTargetCountChanged;
			okButton.Click += OnOkClick;
			Text = "2D tracking";
			ClientSize = new System.Drawing.Size(360, 480);
			Controls.Add(tabControl);
			Controls.Add(okButton);
			AcceptButton = okButton;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static RTTracking2DSettings()
		{
			// Defaults held until LoadSettings or the form changes them.
			Tracking2DEnabled = false;
			CamerasTrackingEnabled = new bool[4]
			{
				true,
				true,
				true,
				true
			};
			Nbf = 7;
			MarkerSizeMini = 4;
			MarkerSizeMaxi = 100;
			Threshold = 220;
			Thresholds = null;
			MarkersDisplayMode = MarkersDisplayModes.Number;
			IdentifyMarkersRT = true;
			TopBottomNumber = true;
			UseSegmenttoIdentify = true;
			DltCalibTargets = null;
			ExpectedDistToCamera = 3500.0;
			instance = null;
		}
	}
}
