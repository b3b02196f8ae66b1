using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ralralin
{
public class GenICamContextMenu : ContextMenuStrip
{
	private GenICamPanel genICamPanel;
	private GenICamera genICamera;
	private ToolStripMenuItem cameraSettingsMenuItem;
	private ToolStripMenuItem gainMenuItem;
	private ToolStripMenuItem gainAutoMenuItem;
	private GenICameraMenuItem gainModeMenuItem;
	private ToolStripMenuItem whiteBalanceMenuItem;
	private ToolStripMenuItem whiteBalanceAutoMenuItem;
	private ToolStripMenuItem whiteBalanceMethodMenuItem;
	private GenICameraMenuItem liftMenuItem;
	private GenICameraMenuItem gammaMenuItem;
	private ToolStripMenuItem strobeMenuItem;
	private GenICameraMenuItem exposureMenuItem;
	private ToolStripMenuItem cctAdaptationMenuItem;
	private ToolStripMenuItem cameraAttributesMenuItem;
	private ToolStripSeparator calibrationSeparator;
	private ToolStripMenuItem noCameraMenuItem;
	private ToolStripMenuItem saveSettingsMenuItem;
	private ToolStripMenuItem cameraNotInitializedMenuItem;
	private ToolStripSeparator communicationsSeparator;
	private ToolStripMenuItem copyContextDataMenuItem;
	private ToolStripMenuItem reloadMinicontrolMenuItem;
	private ToolStripMenuItem photoMenuItem;
	private ToolStripMenuItem showMenuItem;
	private bool toggleState;
	private int selectedIndex;
	private int itemCount;
	private ToolStripMenuItem reloadCameraMenuItem;
	private ToolStripMenuItem initializationStatusMenuItem;
	private ToolStripMenuItem stopCaptureMenuItem;
	private ToolStripMenuItem computeCalibrationMenuItem;
	private ToolStripMenuItem testAcquisitionMenuItem;
	private ToolStripMenuItem resetCalibrationMenuItem;
	private ToolStripMenuItem addCalibrationSampleMenuItem;
	private ToolStripMenuItem connectDeviceMenuItem;
	private ToolStripMenuItem statusMenuItem;
	public event EventHandler PhotoCapturedEvent;
	public event EventHandler<AoiChangesEventArgs> AoiChanged;
	public event EventHandler RazCalibrator;
	public event EventHandler AddCalibFrame;
	public event EventHandler Calibrate;
	public event EventHandler<Ralralin.Application_Forms.CameraAttributeChangedEventArgs> CameraAttributeChanged;
	/// <summary>
	/// Wraps tooltip text at word boundaries so no line grows past 18 characters; null or short
	/// text comes back unchanged. A single word longer than 18 stays whole on its own line.
	/// </summary>
	private string WrapToolTipText(string text)
	{
		if (text==null || text.Length<=18)
		{
			return text;
		}
		string[] words = text.Split(' ');
		int lineLength = 0;
		string result = "";
		string[] wordList = words;
		foreach (string item in wordList)
		{
			string word = item;
			// A break is inserted only between words, never before the first, so "Reload the
			// camera now please" becomes "Reload the camera\nnow please".
			if ((result.Length>0) && (lineLength+word.Length>18))
			{
				result+="\n";
				lineLength = 0;
			}
			else if (result.Length>0)
			{
				result+=" ";
				// The joining space counts toward the line length, so the 18 limit covers spaces
				// as well as letters.
				lineLength++;
			}
			result+=word;
			lineLength+=word.Length;
		}
		return result;
	}
	/// <summary>
	/// The camera is taken from the panel once here; later handlers use this captured reference,
	/// not the panel's current one.
	/// </summary>
	public GenICamContextMenu(GenICamPanel genICamPanel, bool useEmbeddedPhotoHandler) {
		int index = 0;
		this.genICamPanel = genICamPanel;
		genICamera = this.genICamPanel.GenICamera;
		AddMenuItems();
		AddCameraSettingsMenuItems();
		// Tooltips are wrapped after every item exists, so items added later by other code are not
		// wrapped.
		for (index=0; index<Items.Count; index++)
		{
			ToolStripItem item = Items[index];
			item.ToolTipText = WrapToolTipText(item.ToolTipText);
		}
	}
	protected void AddMenuItems() {
		ToolStripLabel path = new ToolStripLabel();
		path.Text = "If you encounter issues, check the Log !";
		path.Enabled = false;
		path.ForeColor = Color.OrangeRed;
		Items.Add(path);
		ToolStripSeparator path1 = new ToolStripSeparator();
		Items.Add(path1);
		ToolStripMenuItem path2 = new ToolStripMenuItem();
		copyContextDataMenuItem = path2;
		path2.ToolTipText = "Copy contextual data (e.g. for the support team) to the Clipboard";
		path2.Text = "Copy contextual data from minicontrol";
		path2.ForeColor = Color.Black;
		path2.BackColor = Color.BlueViolet;
		path2.Click+= new System.EventHandler(CopyContextDataMenuItem_Click);
		// Each size assignment targets the item built just before, so the last calibration item
		// keeps its default size.
		path1.Size = new System.Drawing.Size(610, 25);
		Items.Add(path2);
		ToolStripSeparator path3 = new ToolStripSeparator();
		Items.Add(path3);
		ToolStripMenuItem path4 = new ToolStripMenuItem();
		communicationsSeparator = path3;
		path4.ToolTipText = "";
		path4.Text = "Critical minicontrol communications";
		path4.ForeColor = Color.White;
		path4.BackColor = Color.Black;
		path4.Click+= new System.EventHandler(CriticalCommunicationsMenuItem_Click);
		path2.Size = new System.Drawing.Size(610, 25);
		Items.Add(path4);
		ToolStripMenuItem path5 = new ToolStripMenuItem("Reload minicontrol");
		reloadMinicontrolMenuItem = path5;
		path5.ToolTipText = "Reload minicontrol";
		path5.ForeColor = Color.White;
		path5.BackColor = Color.Black;
		path5.Click+= new System.EventHandler(ReloadMinicontrolMenuItem_Click);
		path4.Size = new System.Drawing.Size(610, 25);
		Items.Add(path5);
		ToolStripMenuItem path6 = new ToolStripMenuItem();
		reloadCameraMenuItem = path6;
		path6.ToolTipText = "Reload Camera";
		path6.Text = "Reload Camera";
		path6.ForeColor = Color.White;
		path6.BackColor = Color.Black;
		path6.Click+= new System.EventHandler(ReloadCameraMenuItem_Click);
		path5.Size = new System.Drawing.Size(610, 25);
		Items.Add(path6);
		ToolStripMenuItem item1 = new ToolStripMenuItem();
		cameraNotInitializedMenuItem = item1;
		item1.ToolTipText = "Eventual information about Camera Initialization";
		item1.Text = "Camera isn't initialized";
		item1.ForeColor = Color.White;
		item1.BackColor = Color.Firebrick;
		item1.Click+= new System.EventHandler(CameraNotInitializedMenuItem_Click);
		path6.Size = new System.Drawing.Size(610, 25);
		Items.Add(item1);
		ToolStripMenuItem item2 = new ToolStripMenuItem();
		noCameraMenuItem = item2;
		item2.ToolTipText = "Eventual information about Camera Initialization";
		item2.Text = "No Camera detected";
		item2.ForeColor = Color.White;
		item2.BackColor = Color.Firebrick;
		item2.Click+= new System.EventHandler(NoCameraMenuItem_Click);
		item1.Size = new System.Drawing.Size(610, 25);
		Items.Add(item2);
		ToolStripMenuItem item3 = new ToolStripMenuItem();
		initializationStatusMenuItem = item3;
		item3.ToolTipText = "Not initialized";
		item3.Text = "Not initialized";
		item3.ForeColor = Color.White;
		item3.BackColor = Color.Red;
		item3.Click+= new System.EventHandler(InitializationStatusMenuItem_Click);
		item2.Size = new System.Drawing.Size(610, 25);
		Items.Add(item3);
		ToolStripMenuItem path7 = new ToolStripMenuItem();
		statusMenuItem = path7;
		path7.ToolTipText = "";
		path7.ForeColor = Color.White;
		path7.BackColor = Color.Firebrick;
		path7.Click+= new System.EventHandler(StatusMenuItem_Click);
		item3.Size = new System.Drawing.Size(610, 25);
		Items.Add(path7);
		ToolStripMenuItem path8 = new ToolStripMenuItem();
		connectDeviceMenuItem = path8;
		path8.ToolTipText = "Click here to open a connection to the device";
		path8.Text = "Connect to BU Device";
		path8.ForeColor = Color.Blue;
		path8.BackColor = Color.Wheat;
		path8.Click+= new System.EventHandler(ConnectDeviceMenuItem_Click);
		path7.Size = new System.Drawing.Size(610, 25);
		Items.Add(path8);
		ToolStripMenuItem path9 = new ToolStripMenuItem();
		testAcquisitionMenuItem = path9;
		path9.ToolTipText = "Click to capture a new image for camera preview";
		path9.Text = "Test acquisition and restart capture context";
		path9.ForeColor = Color.White;
		path9.BackColor = Color.Firebrick;
		path9.Click+= new System.EventHandler(TestAcquisitionMenuItem_Click);
		path8.Size = new System.Drawing.Size(610, 25);
		Items.Add(path9);
		ToolStripMenuItem path10 = new ToolStripMenuItem();
		stopCaptureMenuItem = path10;
		path10.ToolTipText = "Will stop current undergoing capture session";
		path10.Text = "Stop undergoing capture session";
		path10.ForeColor = Color.Navy;
		path10.BackColor = Color.White;
		path10.Click+= new System.EventHandler(StopCaptureMenuItem_Click);
		path9.Size = new System.Drawing.Size(610, 25);
		Items.Add(path10);
		ToolStripSeparator path11 = new ToolStripSeparator();
		Items.Add(path11);
		ToolStripMenuItem path12 = new ToolStripMenuItem();
		resetCalibrationMenuItem = path12;
		path12.ToolTipText = "Erase previously grabbed calibration samples";
		path12.Text = "Reset Geometric Calibration";
		path12.ForeColor = Color.Black;
		path12.BackColor = Color.LawnGreen;
		path12.Click+= new System.EventHandler(ResetCalibrationMenuItem_Click);
		path11.Size = new System.Drawing.Size(610, 25);
		Items.Add(path12);
		ToolStripMenuItem path13 = new ToolStripMenuItem();
		addCalibrationSampleMenuItem = path13;
		path13.ToolTipText = "Add a sample for the acquisition to the calibration set";
		path13.Text = "Add Calibration Sample";
		path13.ForeColor = Color.Black;
		path13.BackColor = Color.DarkTurquoise;
		path13.Click+= new System.EventHandler(AddCalibrationSampleMenuItem_Click);
		path12.Size = new System.Drawing.Size(610, 25);
		Items.Add(path13);
		ToolStripMenuItem path14 = new ToolStripMenuItem();
		computeCalibrationMenuItem = path14;
		path14.ToolTipText = "Based on grabbed samples, calculate geometric calibration";
		path14.Text = "Compute Geometric Calibration";
		path14.ForeColor = Color.Black;
		path14.BackColor = Color.LawnGreen;
		path14.Click+= new System.EventHandler(ComputeCalibrationMenuItem_Click);
		path13.Size = new System.Drawing.Size(610, 25);
		Items.Add(path14);
	}
	/// <summary>
	/// The camera's settings (gain, white balance, strobe, attributes) and the live 2D tracking
	/// settings.
	/// </summary>
	protected void AddCameraSettingsMenuItems() {
		if (genICamera==null)
		{
			return;
		}
		cameraSettingsMenuItem = new ToolStripMenuItem("Camera settings");
		gainMenuItem = new ToolStripMenuItem("Gain");
		gainAutoMenuItem = new ToolStripMenuItem("Gain auto");
		foreach (GainAutoModes mode in Enum.GetValues(typeof(GainAutoModes)))
		{
			gainAutoMenuItem.DropDownItems.Add(new ToolStripMenuItem(mode.ToString(), null, GainAutoMenuItem_Click) { Tag = mode, Checked = genICamera.GainAutoMode==mode });
		}
		gainMenuItem.DropDownItems.Add(gainAutoMenuItem);
		whiteBalanceMenuItem = new ToolStripMenuItem("White balance");
		whiteBalanceAutoMenuItem = new ToolStripMenuItem("White balance auto");
		foreach (WhiteBalanceModes mode in Enum.GetValues(typeof(WhiteBalanceModes)))
		{
			whiteBalanceAutoMenuItem.DropDownItems.Add(new ToolStripMenuItem(mode.ToString(), null, WhiteBalanceAutoMenuItem_Click) { Tag = mode, Checked = genICamera.WhiteBalanceMode==mode });
		}
		whiteBalanceMethodMenuItem = new ToolStripMenuItem("White balance method");
		BuildWhiteBalanceMethodMenu(whiteBalanceMethodMenuItem);
		whiteBalanceMenuItem.DropDownItems.AddRange(new ToolStripItem[] { whiteBalanceAutoMenuItem, whiteBalanceMethodMenuItem });
		strobeMenuItem = new ToolStripMenuItem("Strobe");
		strobeMenuItem.DropDownItems.Add(new ToolStripMenuItem("Enabled", null, StrobeEnableMenuItem_Click) { CheckOnClick = true, Checked = genICamera.StrobeEnable });
		foreach (int tenths in new[] { 5, 10, 20, 50 })
		{
			strobeMenuItem.DropDownItems.Add(new ToolStripMenuItem("Duration " + (tenths/10.0) + " ms", null, StrobeDurationMenuItem_Click) { Tag = tenths });
		}
		cameraAttributesMenuItem = new ToolStripMenuItem("Camera attributes");
		PopulateCameraAttributes(cameraAttributesMenuItem);
		cameraSettingsMenuItem.DropDownItems.AddRange(new ToolStripItem[] { gainMenuItem, whiteBalanceMenuItem, strobeMenuItem, cameraAttributesMenuItem });
		Items.Add(new ToolStripSeparator());
		Items.Add(cameraSettingsMenuItem);
		Items.Add(new ToolStripMenuItem("2D tracking settings...", null, (s, e) => Ralralin.Document_Forms.AcquisitionForms.RTTracking2DSettings.ShowRTTracking2DSettingsForm(FindPanels(genICamPanel.FindForm() ?? (Control)genICamPanel), genICamPanel)));
	}
	/// <summary>
	/// The camera panels the control holds, itself included.
	/// </summary>
	private static List<IGenICamPanel> FindPanels(Control control)
	{
		List<IGenICamPanel> panels = new List<IGenICamPanel>();
		if (control is IGenICamPanel)
		{
			panels.Add((IGenICamPanel)control);
		}
		foreach (Control child in control.Controls)
		{
			panels.AddRange(FindPanels(child));
		}
		return panels;
	}
	/// <summary>
	/// The item checked alone among its siblings; its Tag is returned.
	/// </summary>
	private static object CheckAlone(object sender)
	{
		ToolStripMenuItem menuItem = (ToolStripMenuItem) sender;
		foreach (ToolStripMenuItem sibling in menuItem.GetCurrentParent().Items.OfType<ToolStripMenuItem>())
		{
			sibling.Checked = sibling==menuItem;
		}
		return menuItem.Tag;
	}
	private void CameraAttributeMenuItem_Click(object sender, EventArgs e) {
		ToolStripMenuItem menuItem = (ToolStripMenuItem) sender;
		int index = Convert.ToInt32(menuItem.Tag);
		// The Tag holds the attribute's position in the full attribute list, not in the submenu,
		// because hidden attributes are counted too.
		Ralralin.Application_Forms.CameraAttribute attribute = genICamera.GetCameraAttributes().ElementAt(index);
		attribute.Active = !attribute.Active;
		menuItem.Checked = attribute.Active;
		// The event is raised with a null sender; handlers must read the attribute name from the
		// event arguments.
		CameraAttributeChanged?.Invoke(null, new Ralralin.Application_Forms.CameraAttributeChangedEventArgs(attribute.TagName));
	}
	private void StrobeEnableMenuItem_Click(object sender, EventArgs e)
	{
		// The strobe values set below depend on the current strobe mode; other modes leave timing
		// unchanged.
		genICamera.StrobeEnable = ((ToolStripMenuItem)sender).Checked;
		switch (genICamera.StrobeMode)
		{
			case StrobeModes.ExposureMode:
			{
				// Exposure time is in microseconds, so dividing by 1000 gives milliseconds: 20000
				// us becomes 20.0.
				genICamera.StrobeDuration = genICamera.ExposureTimeUs/1000.0;
				break;
			}
			case StrobeModes.FixedDelay:
			{
				genICamera.StrobeDelay = 0.0;
				break;
			}
			case StrobeModes.FixedAbsoluteTime:
			{
				uint delay = 50;
				uint duration = 1000000;
				genICamera.StrobeTime = new GenICamStrobeTime(duration, delay);
				break;
			}
		}
	}
	private void UpdateStrobeItems() {
	}
	private void StrobeDurationMenuItem_Click(object sender, EventArgs e)
	{
		// The Tag stores tenths, so a Tag of 25 gives a duration of 2.5.
		genICamera.StrobeDuration = Convert.ToInt32(((ToolStripMenuItem)(sender)).Tag)/10.0;
	}
	private void GainAutoMenuItem_Click(object sender, EventArgs e)
	{
		genICamera.GainAutoMode = (GainAutoModes)CheckAlone(sender);
	}
	private void WhiteBalanceAutoMenuItem_Click(object sender, EventArgs e)
	{
		genICamera.WhiteBalanceMode = (WhiteBalanceModes)CheckAlone(sender);
	}
	private void UserWhiteBalance_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e) {
		// The control value is in tenths: 15 gives 1.5.
		genICamera.UserDefinedWhiteBalance = Convert.ToInt32(e.Value)/10.0;
	}
	private void ToggleMenuItem_Click(object sender, System.EventArgs e)
	{
	}
	private void GainAutoMax_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e)
	{
	}
	private void BuildWhiteBalanceMethodMenu(System.Windows.Forms.ToolStripDropDownItem menu)
	{
		var methods = genICamera.GetWhiteBalanceMethods();
		int index = 0;
		foreach (var method in methods)
		{
			WhiteBalanceMethodMenuItem methodItem = new Ralralin.WhiteBalanceMethodMenuItem(method, genICamera);
			methodItem.Tag = index;
			methodItem.Text = method.Text;
			menu.DropDownItems.Add(methodItem);
			index++;
		}
	}
	private void CriticalCommunicationsMenuItem_Click(object sender, System.EventArgs e) {
	}
	private void ReloadMinicontrolMenuItem_Click(object sender, System.EventArgs e) {
		// The device is closed before the reload so the reload starts from a closed connection.
		genICamPanel.BUDevice.CloseDevice();
		// The reload touches controls, so it is marshalled to the host control's thread when
		// called from another thread.
		if ((genICamPanel.HostControl!=null) && (genICamPanel.HostControl.InvokeRequired))
		{
			genICamPanel.HostControl.Invoke(new MethodInvoker(delegate() { genICamPanel.ReloadPersistedMinicontrol(); }));
		}
		else
		{
			genICamPanel.ReloadPersistedMinicontrol();
		}
	}
	private void CctAdaptSpeed_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e)
	{
		// Both adaptation values arrive in tenths: 35 gives 3.5.
		genICamera.CCTAdaptAutoSpeed = Convert.ToDouble(e.Value)/10.0;
	}
	private void CctAdaptMaxGain_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e)
	{
		genICamera.CCTAdaptMaxGainDb = Convert.ToDouble(e.Value)/10.0;
	}
	private void CctAdaptationMenuItem_Click(object sender, System.EventArgs e)
	{
		genICamera.CCTAdaptSetPoint = genICamera.GainAE;
	}
	private void CctSetPointFromGainMenuItem_Click(object sender, System.EventArgs e)
	{
		genICamera.CCTAdaptSetPoint = genICamera.GainAE;
	}
	private void SaveCameraSettingsMenuItem_Click(object sender, System.EventArgs e) {
	}
	private void CannedWhiteBalanceMenuItem_Click(object sender, System.EventArgs e)
	{
		Ralralin.CannedWhiteBalanceMethod cannedMethod = new CannedWhiteBalanceMethod();
		genICamera.WbMethod = cannedMethod;
		WhiteBalanceMenuItem menuItem = (WhiteBalanceMenuItem)(sender);
		menuItem.Checked = true;
	}
	private void Lift_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e)
	{
		// Maps 0..1000 to lift +0.4..-0.4, inverted: 0 gives +0.4, 500 gives 0.0, 1000 gives -0.4.
		genICamera.Lift = -0.4+0.8*(1000-Convert.ToInt32(e.Value))/1000.0;
	}
	private void Gamma_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e)
	{
		// Gamma is 2 at value 1000 and changes tenfold every 800 steps: 1800 gives 20, 200 gives
		// 0.2.
		genICamera.Gamma = Math.Sqrt(4)*Math.Pow(10, (Convert.ToInt32(e.Value)-1000)/800.0);
	}
	protected void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
	{
		bool show = false;
		// The exact type is compared, so a subclass such as this menu itself does not count as a
		// plain strip.
		if (sender.GetType()==typeof(System.Windows.Forms.ContextMenuStrip))
		{
			show = true;
		}
		else if ((sender.GetType()==typeof(System.Windows.Forms.ToolStripMenuItem)) && (((System.Windows.Forms.ToolStripMenuItem)sender).Name=="showMenu"))
		{
			show = true;
		}
		if (!show)
		{
			e.Cancel = true;
		}
	}
	protected void GenICamSubMenu_Opening(object sender, EventArgs e)
	{
	}
	private void CctAdaptationMargin_ValueChanged(object sender, System.EventArgs e)
	{
	}
	/// <summary>
	/// Closes the camera, opens it again and restarts its live image.
	/// </summary>
	private void ReloadCameraMenuItem_Click(object sender, System.EventArgs e) {
		genICamera.CloseAndCreateAgain();
		genICamera.StartLiveCapture();
	}
	private void CctSetPoint_ValueChanged(object sender, Ralralin.UserControls.ValueEventArgs e)
	{
		// The set point value is in tenths.
		genICamera.CCTAdaptSetPoint = Convert.ToDouble(e.Value)/10.0;
	}
	public void UpdateExposureMenu() {
	}
	private void StatusMenuItem_Click(object sender, System.EventArgs e) {
	}
	private void ConnectDeviceMenuItem_Click(object sender, System.EventArgs e) {
		// This item toggles: an open device is closed, otherwise it is opened through the camera
		// when one exists.
		if (genICamPanel.BUDevice.DeviceOpened)
		{
			genICamPanel.BUDevice.CloseDevice();
		}
		else if (genICamPanel.GenICamera!=null)
		{
			genICamPanel.GenICamera.OpenBUDevice(true, true);
		}
	}
	private void UpdateStatusItems() {
	}
	private void ShowMenuItem_Click(object sender, System.EventArgs e) {
	}
	/// <summary>
	/// Only enabled, available, non-command attributes are listed, but the index still advances for
	/// each skipped one so Tags match the full list.
	/// </summary>
	private void PopulateCameraAttributes(ToolStripMenuItem attributesMenu)
	{
		int index = 0;
		if (genICamera!=null)
		{
			foreach (Ralralin.Application_Forms.CameraAttribute attribute in genICamera.GetCameraAttributes())
			{
				if ((attribute.Enabled) && (!attribute.IsCommand) && (attribute.IsAvailable))
				{
					ToolStripMenuItem attributeItem = new System.Windows.Forms.ToolStripMenuItem();
					attributeItem.ToolTipText = "Select or Unselect this Camera Attribute";
					attributeItem.Text = attribute.Description;
					attributeItem.Checked = attribute.Active;
					attributeItem.ForeColor = Color.White;
					attributeItem.BackColor = Color.Black;
					attributeItem.Tag = index;
					attributeItem.ShowShortcutKeys = false;
					attributesMenu.DropDownItems.Add(attributeItem);
					attributeItem.Click+= new System.EventHandler(CameraAttributeMenuItem_Click);
				}
				index++;
			}
		}
		// Building the attribute list also removes the reload-minicontrol item from the top menu.
		Items.Remove(reloadMinicontrolMenuItem);
	}
	private void AssignMenuTag(System.Windows.Forms.ToolStripMenuItem menuItem, ref bool value)
	{
		menuItem.Tag = value;
	}
	/// <summary>
	/// The camera, its state and its settings, as text in the Clipboard.
	/// </summary>
	private void CopyContextDataMenuItem_Click(object sender, System.EventArgs e) {
		CameraInfo info = genICamera.CameraInformation;
		string data = string.Format("Camera {0} ({1}, serial {2})\r\nVideo {3}, opened {4}, capturing {5}\r\nAOI {6}, frame rate {7} (resulting {8}), exposure {9} ms\r\nGain auto {10}, white balance {11}, blobs finder {12} (threshold {13}, {14} blobs)",
			info?.FriendlyName, info?.Model, info?.SerialNumber, genICamPanel.VideoIndex, genICamera.CameraOpened, genICamera.CaptureInProgress,
			genICamera.AOI, genICamera.FrameRate, genICamera.ResultingFrameRate, genICamera.Exposure, genICamera.GainAutoMode, genICamera.WhiteBalanceMode,
			genICamera.BlobsFinderEnabled, genICamera.BlobFinderThreshold, genICamera.BlobsCount);
		Clipboard.SetText(data);
	}
	/// <summary>
	/// Restarts the live capture, for a new image.
	/// </summary>
	private void TestAcquisitionMenuItem_Click(object sender, System.EventArgs e) {
		genICamera.StopCapture(true);
		genICamera.StartLiveCapture();
	}
	private void StopCaptureMenuItem_Click(object sender, System.EventArgs e) {
		genICamera.StopCapture(true);
	}
	private void AddCalibrationSampleMenuItem_Click(object sender, System.EventArgs e) {
		AddCalibFrame?.Invoke(this, EventArgs.Empty);
	}
	private void ComputeCalibrationMenuItem_Click(object sender, System.EventArgs e) {
		Calibrate?.Invoke(this, EventArgs.Empty);
	}
	private void TakePhotoMenuItem_Click(object sender, System.EventArgs e) {
	}
	private void ResetCalibrationMenuItem_Click(object sender, System.EventArgs e) {
		RazCalibrator?.Invoke(this, EventArgs.Empty);
	}
	private void CameraNotInitializedMenuItem_Click(object sender, System.EventArgs e) {
	}
	private void NoCameraMenuItem_Click(object sender, System.EventArgs e) {
	}
	private void InitializationStatusMenuItem_Click(object sender, System.EventArgs e) {
	}
}
}
