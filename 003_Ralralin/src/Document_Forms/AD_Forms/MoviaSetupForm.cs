/* APP_SPECIFIC */

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Xml;
using System.Linq;

using Ralralin.Application_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Document_Forms;
using IxlaLix;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.AD_Forms
{
    public partial class ADSetupForm : DocDependantTBForm
    {
        #region Private Variables
        /// <summary>
        /// Number of axes with a lag control; axis_lag has one slot more so axes 1..7 index it
        /// directly.
        /// </summary>
        private const int NB_MARKERS = 7;
        /// <summary>
        /// Extensions of the setup files this form works with.
        /// </summary>
        private string[] Applicable_file_extensions;
        private NumericUpDown[] axis_lag;
        /// <summary>
        /// The copy of the document's channels that the grid edits; it reaches the document only on
        /// OK.
        /// </summary>
        private CChannelArray channel_array;

		//last known check states of channel checkboxes
		private int myCheckedState_e, myCheckedState_i, myCheckedState_m, myCheckedState_j;
        private bool doNotPaint;
        private bool cur_trix_flag = false;

        /// <summary>
        /// Set while the form fills the grid or the sync controls itself, so the change handlers do
        /// not write those values back as edits.
        /// </summary>
        private bool internalClicked = false;

        private List<string> syncSignals;

        /// <summary>
        /// Static: shared by every instance and by the static properties, changed only when OK is
        /// pressed, and read by each new form as its starting synchronisation.
        /// </summary>
        private static TriggerAndScanMode TriggerInSource_ = TriggerAndScanMode.intern, ScanInSource_ = TriggerAndScanMode.intern;

        /// <summary>
        /// The synchronisation chosen in this form, kept apart from the static values until OK.
        /// </summary>
        private TriggerAndScanMode cur_trigger_source, cur_scan_source;
        /// <summary>
        /// These initialisers read the static lines, so a new form starts on the lines last
        /// accepted; both start at 5.
        /// </summary>
        private int cur_trigger_line = TriggerInline_, cur_scan_line = ScanInLine_;

        private static int TriggerInline_ = 5, ScanInLine_ = 5;

        /// <summary>
        /// Target rates, initialised to 1000 and 200.
        /// </summary>
        private int targetAnalogSampleRate = 1000;
        private int targetVideoRate = 200;

        /// <summary>
        /// Relative path of the setup file.
        /// </summary>
        private string[] settingFileNames;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox sync_group_box;
        private System.Windows.Forms.Label internal_channel_label;
        private System.Windows.Forms.ComboBox internal_channel_combox;
        private System.Windows.Forms.CheckBox inter_trix_box;
        private System.Windows.Forms.GroupBox lag_group_box;
        private System.Windows.Forms.NumericUpDown axis1_lag;
        private System.Windows.Forms.NumericUpDown axis2_lag;
        private System.Windows.Forms.Label lag_label1;
        private System.Windows.Forms.Label lag_label2;
        private System.Windows.Forms.Label lag_label3;
        private System.Windows.Forms.Label lag_label4;
        private System.Windows.Forms.ComboBox line_sync_channel_combox;
        private System.Windows.Forms.ComboBox source_sync_channel_combox;
        private System.Windows.Forms.DataGridView doc_editor;
        private System.Windows.Forms.GroupBox axis_group_box;
        private System.Windows.Forms.NumericUpDown axis3_lag;
        private System.Windows.Forms.NumericUpDown axis4_lag;
        private System.Windows.Forms.NumericUpDown axis5_lag;
        private System.Windows.Forms.NumericUpDown axis6_lag;
        private System.Windows.Forms.NumericUpDown axis7_lag;
        private System.Windows.Forms.Label axis_label1;
        private System.Windows.Forms.NumericUpDown offset_updown;
        private System.Windows.Forms.Label axis_label2;
        private System.Windows.Forms.Label axis_label3;
        private System.Windows.Forms.Label axis_label4;
        private System.Windows.Forms.Label axis_label5;
        private System.Windows.Forms.Label axis_label6;
        private System.Windows.Forms.GroupBox info_group_box;
        private System.Windows.Forms.Label info_label1;
        private System.Windows.Forms.Label info_label2;
        private System.Windows.Forms.Label info_label3;
        private System.Windows.Forms.Label info_label4;
        private System.Windows.Forms.Label info_label5;
        private System.Windows.Forms.Label info_label6;
        private System.Windows.Forms.Button action_button1;
        private System.Windows.Forms.Button action_button2;
        protected System.Windows.Forms.ToolStrip toolStrip2;
        protected System.Windows.Forms.ToolStripButton cutToolStripButton;
        protected System.Windows.Forms.ToolStripButton clearToolStripButton;
        private System.Windows.Forms.ToolStripSplitButton sendToToolStripSplitButton;
        private System.Windows.Forms.ContextMenuStrip channelContextMenuStrip;
        private System.Windows.Forms.ToolStripButton optionToolStripButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private MuscleSelector muscle_selector;

        #endregion

        #region Public Properties

        public static TriggerAndScanConfig TriggerAndScanConfiguration { get; }

        /// <summary>
        /// Gives true, whatever sources were chosen.
        /// </summary>
        public static bool TriggerOrScanExtern
        {
            get { return true; }
        }

        public static TriggerAndScanMode TriggerInSource
        {
            get
            {
                // Changed only by CopyGUIToDoc, that is, when OK is pressed in some instance.
                return TriggerInSource_;
            }
        }

        public static TriggerAndScanMode ScanInSource
        {
            get
            {
                return ScanInSource_;
            }
        }

        public static int TriggerInLine
        {
            get
            {
                // Gives 0 here, not the stored line.
                return 0;
            }
        }

        public static int ScanInLine
        {
            get
            {
                return 0;
            }
        }
        #endregion

        #region Application Specific Methods

        #region Form Constructor and Behaviour Methods

        public ADSetupForm()
        {
            InitializeComponent();

            // Slot 0 is left null so an axis number of 1..7 is also its index.
            this.axis_lag = new NumericUpDown[NB_MARKERS + 1];
            this.axis_lag[0] = null;
            this.axis_lag[1] = this.axis1_lag;
            this.axis_lag[2] = this.axis2_lag;
            this.axis_lag[3] = this.axis3_lag;
            this.axis_lag[4] = this.axis4_lag;
            this.axis_lag[5] = this.axis5_lag;
            this.axis_lag[6] = this.axis6_lag;
            this.axis_lag[7] = this.axis7_lag;

            this.doNotPaint = false;

            // Starts from the sources accepted last, through the static properties.
            this.cur_trigger_source = ADSetupForm.TriggerInSource;
            this.cur_scan_source = ADSetupForm.ScanInSource;

            // The file extensions the form works with, without dots.
            this.Applicable_file_extensions = new[] { "ads", "mvsd" };

            this.settingFileNames = new string[] {
                "config/myosetup.xml" };

            // These handlers are attached here, after InitializeComponent, so the controls'
            // initial setup does not run them.
            this.internal_channel_combox.SelectedIndexChanged += new System.EventHandler(this.ICh_sel_change);
            this.line_sync_channel_combox.SelectedIndexChanged += new System.EventHandler(this.MCh_sel_change);
            this.source_sync_channel_combox.SelectedIndexChanged += new System.EventHandler(this.SCh_sel_change);
            this.inter_trix_box.CheckedChanged += new System.EventHandler(this.OninterExtToggle);
        }

        private void UpdateLayout(bool visible)
        {
        }

        /// <summary>
        /// The acquisition device the channels are on (none when no board is present).
        /// </summary>
        private static CAD_Device Device => BioConfig.gAD_Device;

        /// <summary>
        /// A copy of the document's channels is edited (the channels of the device when it has none yet); OK
        /// gives the edits to the document.
        /// </summary>
        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            // The grid edits a copy, so Cancel leaves the document's channels as they were.
            channel_array = aDoc.ChanelTab.Copy();
            if (channel_array.Count == 0 && Device != null)
                channel_array.AddUpTo(Device.GetNbChannels());
            BindParamsToScreen();
        }

        /// <summary>
        /// One row a channel: acquired or not, its input on the device, name, unit, sensitivity, frequency and
        /// voltage range (those of the device to choose from).
        /// </summary>
        private void BindParamsToScreen()
        {
            // Shows the device's name, channel count and converter resolution, or a notice when
            // there is no device.
            info_label1.Text = Device == null ? "No acquisition device" : Device.GetDeviceName() + ": " + Device.GetNbChannels() + " channels, " + Device.ConverterResolution + " bits";
            // Adding rows raises CellValueChanged; the flag keeps those values from being written
            // back into the channels.
            internalClicked = true;
            doc_editor.Rows.Clear();
            // The columns are rebuilt each time, and their Name values are the keys
            // DocEditor_CellValueChanged switches on, so a name change here must be made there
            // too.
            doc_editor.Columns.Clear();
            doc_editor.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Acquire", HeaderText = "Acquire" });
            doc_editor.Columns.Add(new DataGridViewTextBoxColumn { Name = "Physical", HeaderText = "Input", ReadOnly = true });
            doc_editor.Columns.Add(new DataGridViewTextBoxColumn { Name = "ChannelName", HeaderText = "Name" });
            doc_editor.Columns.Add(new DataGridViewTextBoxColumn { Name = "Unit", HeaderText = "Unit" });
            // A ValueType of double or int makes the grid parse typed text, and text that does not
            // parse goes to DocEditor_DataError.
            doc_editor.Columns.Add(new DataGridViewTextBoxColumn { Name = "Sensitivity", HeaderText = "Sensitivity", ValueType = typeof(double) });
            doc_editor.Columns.Add(new DataGridViewTextBoxColumn { Name = "Frequency", HeaderText = "Frequency", ValueType = typeof(int) });
            DataGridViewComboBoxColumn ranges = new DataGridViewComboBoxColumn { Name = "Range", HeaderText = "Range" };
            // The range list joins the device's ranges with those the channels already use, so
            // each channel's current range is an item of the combo box cell; Union also drops
            // duplicates: device ranges A and B with a channel on C give A, B, C.
            ranges.Items.AddRange((Device?.GetVoltageRanges() ?? new string[0]).Union(channel_array.Select(c => c.VoltageRange)).ToArray());
            doc_editor.Columns.Add(ranges);
            // Row i holds channel i, and the edit handler relies on that order; the values follow
            // the column order.
            foreach (CADChannel channel in channel_array)
                doc_editor.Rows.Add(channel.Acquire, Device != null && channel.channel < Device.GetNbChannels() ? Device.GetAIPhysicalChannel(channel.channel) : channel.PhysicalName,
                    channel.Name, channel.Unit, channel.Sensitivity, channel.Frequency, channel.VoltageRange);
            internalClicked = false;
            SetSpecificParamsToScreen();
        }

        public override void DoOnClosing()
        {
        }

        #endregion

        #region Form events

        private void ChannelArray_BindingListChange(object sender, BindingListChangeEventArgs e)
        {

        }

        private void BindBindableElementsToScreen()
        {

        }

        /// <summary>
        /// An edited cell goes to its channel.
        /// </summary>
        private void DocEditor_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Ignores edits made by the form itself and rows that are not channels.
            if (internalClicked || e.RowIndex < 0 || e.RowIndex >= channel_array.Count)
                return;
            CADChannel channel = channel_array[e.RowIndex];
            object value = doc_editor[e.ColumnIndex, e.RowIndex].Value;
            switch (doc_editor.Columns[e.ColumnIndex].Name)
            {
                // Anything but a checked box, null included, leaves the channel not acquired.
                case "Acquire": channel.Acquire = value is bool acquire && acquire; break;
                // An emptied name or unit cell gives an empty string, not null.
                case "ChannelName": channel.Name = value as string ?? ""; break;
                case "Unit": channel.Unit = value as string ?? ""; break;
                // Convert turns a null cell into 0, so clearing the sensitivity or frequency
                // stores 0.
                case "Sensitivity": channel.Sensitivity = Convert.ToDouble(value); break;
                case "Frequency": channel.Frequency = Convert.ToInt32(value); break;
                // A null range keeps the one the channel had; the read-only input column is never
                // written back.
                case "Range": channel.VoltageRange = value as string ?? channel.VoltageRange; break;
            }
        }

        private void UnBindParamsFromScreen()
        {

        }

        private void MuscleSelector_ElementHitted(object sender, ElementHittedEventArgs e)
        {

        }

        private void SyncChannels_BindingListChange(object sender, BindingListChangeEventArgs e)
        {

        }

        /// <summary>
        /// The synchronisation: an external trigger on one of the device's lines, the scan clock's source and line.
        /// </summary>
        private void SetSpecificParamsToScreen()
        {
            // Setting SelectedIndex and Checked below raises the handlers; the flag keeps them
            // from overwriting the cur_ fields being shown.
            internalClicked = true;
            // The line lists must be filled before their SelectedIndex is set; an index outside
            // 0..15 would throw.
            RefreshSyncChannels();
            line_sync_channel_combox.SelectedIndex = cur_trigger_line;
            internal_channel_combox.SelectedIndex = cur_scan_line;
            source_sync_channel_combox.Items.Clear();
            source_sync_channel_combox.Items.AddRange(Enum.GetNames(typeof(TriggerAndScanMode)));
            // The source list is the enum's names in order of value, so the cast index matches
            // only while the values run 0, 1, 2… with no gaps.
            source_sync_channel_combox.SelectedIndex = (int)cur_scan_source;
            // Any trigger source other than intern is shown as an external trigger.
            inter_trix_box.Checked = cur_trigger_source != TriggerAndScanMode.intern;
            // Called directly because OninterExtToggle returns while the flag is set.
            EnableSyncControls(inter_trix_box.Checked);
            internalClicked = false;
        }

        private void EnableSyncControls(bool enabled)
        {
            // Only the trigger line depends on the external trigger; the scan controls stay
            // enabled.
            line_sync_channel_combox.Enabled = enabled;
        }

        private void RefreshScreen()
        {

        }

        /// <summary>
        /// A value that is no number is refused, the cell keeps editing.
        /// </summary>
        private void DocEditor_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // No exception is thrown out of the grid for an unparsable value.
            e.ThrowException = false;
            e.Cancel = true;
        }

        #region Master tab Event Handlers

        private void ICh_sel_change(object sender, EventArgs e)
        {
            // The scan line is kept in the form until OK copies it to the static field.
            if (!internalClicked)
                cur_scan_line = internal_channel_combox.SelectedIndex;
        }

        private void MCh_sel_change(object sender, EventArgs e)
        {
            // Same for the trigger line.
            if (!internalClicked)
                cur_trigger_line = line_sync_channel_combox.SelectedIndex;
        }

        private void SCh_sel_change(object sender, EventArgs e)
        {
            // The index is cast back to the enum, under the same ordering as in
            // SetSpecificParamsToScreen.
            if (!internalClicked)
                cur_scan_source = (TriggerAndScanMode)source_sync_channel_combox.SelectedIndex;
        }

        /// <summary>
        /// The device's lines a trigger or the scan clock can come on.
        /// </summary>
        private void RefreshSyncChannels()
        {
            // Sixteen lines, "PFI0" to "PFI15"; the index in each list is the line number, so
            // index 5 is "PFI5".
            syncSignals = Enumerable.Range(0, 16).Select(i => "PFI" + i).ToList();
            // Both combo boxes get the same list, so the trigger line and scan line share one
            // numbering.
            foreach (ComboBox combo in new[] { line_sync_channel_combox, internal_channel_combox })
            {
                combo.Items.Clear();
                combo.Items.AddRange(syncSignals.ToArray());
            }
        }

        private void OninterExtToggle(object sender, System.EventArgs e)
        {
            // Skips the Checked value set from SetSpecificParamsToScreen.
            if (internalClicked)
                return;
            // Checked means a trigger on the rising edge of an external line, unchecked an
            // internal trigger.
            cur_trigger_source = inter_trix_box.Checked ? TriggerAndScanMode.externRisingEdge : TriggerAndScanMode.intern;
            EnableSyncControls(inter_trix_box.Checked);
        }

        private void UpdateAxisLag(int axis)
        {
        }

        private bool IsAxisLagValid(int axis)
        {
            return true;
        }

        private void SetAxisLag(int axis, decimal lag)
        {
        }

        private void ValidateAxisLags()
        {
        }

        private void AxisLag1_Validating(object sender, CancelEventArgs e)
        {
        }

        private void AxisLag1_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void AxisLag2_Validating(object sender, CancelEventArgs e)
        {
        }

        private void AxisLag2_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void AxisLag3_Validating(object sender, CancelEventArgs e)
        {
        }

        private void AxisLag3_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void AxisLag4_Validating(object sender, CancelEventArgs e)
        {
        }

        private void AxisLag4_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void AxisLag5_Validating(object sender, CancelEventArgs e)
        {
        }

        private void AxisLag5_ValueChanged(object sender, System.EventArgs e)
        {
        }

        private void ResetAxisLags()
        {
        }

        private void CutToolStripButton_Click(object sender, System.EventArgs e)
        {
        }

        private void ClearToolStripButton_Click(object sender, System.EventArgs e)
        {
        }

        private void SendToToolStripSplitButton_ButtonClick(object sender, System.EventArgs e)
        {
        }

        private void OptionToolStripButton_Click(object sender, System.EventArgs e)
        {
        }

        private void TriggerSource_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        private void ScanSource_CheckedChanged(object sender, System.EventArgs e)
        {

        }

        #endregion

        #endregion

        #region Document Handling

        protected override void DoPreview()
        {
        }

        protected override void DoSendTo()
        {
        }

        #endregion

        #region print methods

        public override int GetNbPages()
        {
            return 0;
        }

        public override void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {

        }

        private int PrintTableRow(Graphics g, string text, Font font, Int32[] columns, int y)
        {
            return 0;
        }

        private void InitPrintLayout()
        {
        }

        private void NewToolStripButton_Click(object sender, System.EventArgs e)
        {

        }

        private void OpenToolStripButton_Click(object sender, System.EventArgs e)
        {

        }

        private void SaveToolStripButton_Click(object sender, System.EventArgs e)
        {

        }

        private void LoadSettingFiles()
        {

        }

        private void ChannelMenuItem_Click(object sender, System.EventArgs e)
        {

        }

        private void MaskChannelMenuItem_Click(object sender, System.EventArgs e)
        {

        }

        private void UnmaskChannelMenuItem_Click(object sender, System.EventArgs e)
        {

        }

        private void BuildChannelContextMenu()
        {

        }

        /// <summary>
        /// The document's channels take the settings edited (channels added keep their place after them), and the
        /// synchronisation chosen becomes the one of the acquisitions.
        /// </summary>
        private void CopyGUIToDoc()
        {
            // Commits a cell still being edited, so its CellValueChanged runs and the channel
            // holds that value before it is copied.
            doc_editor.EndEdit();
            // The document's channel objects are updated in place, so anything holding them sees
            // the new settings.
            CChannelArray channels = thisDoc.ChanelTab;
            for (int i = 0; i < channel_array.Count; i++)
            {
                CADChannel edited = channel_array[i];
                // Channels past the end of the document's table are added as copies: with 4
                // channels in the document and 6 in the editor, 0–3 are updated and 4 and 5
                // appended; document channels past the editor's count are left as they are.
                if (i >= channels.Count)
                {
                    channels.Add(edited.Copy());
                    continue;
                }
                channels[i].Acquire = edited.Acquire;
                channels[i].Name = edited.Name;
                channels[i].Unit = edited.Unit;
                channels[i].Sensitivity = edited.Sensitivity;
                channels[i].Frequency = edited.Frequency;
                channels[i].VoltageRange = edited.VoltageRange;
            }
            // The static sources and lines change only here, so the static properties and every
            // form opened later start from them.
            TriggerInSource_ = cur_trigger_source;
            ScanInSource_ = cur_scan_source;
            TriggerInline_ = cur_trigger_line;
            ScanInLine_ = cur_scan_line;
            // Listeners are told once all channels and the synchronisation are set.
            thisDoc.BroadcastDocChanged(kDocChgReasons.ChannelTabChanged, channels);
        }

        private void ActionButton1_Click(object sender, EventArgs e)
        {
            // The document and the static synchronisation take the edits before the form closes.
            CopyGUIToDoc();
            Close();
        }

        private void ActionButton2_Click(object sender, EventArgs e)
        {
            // The copy is dropped with the form; the document and the static synchronisation stay
            // as they were.
            Close();
        }

        #endregion

        #region config methods

        public static string CategoryName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Method called to Load the settings from the setup file
        /// </summary>
        /// <param name="reader">An opened XML file reader already positioned on the Doc tag of the 
        /// form settings file</param>
        public static void LoadSettings(XmlReader reader)
        {
        }

        /// <summary>
        /// Method called to save the settings of the form to the setup file
        /// </summary>
        /// <param name="writer">An opened XML file writer</param>
        public static void SaveSettings(XmlWriter writer)
        {
        }

        #endregion

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose(), not from a finaliser.
            if (disposing)
                ReleaseComponents();
            base.Dispose(disposing);
        }

        private void ReleaseComponents()
        {
            components?.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// A menu item that carries a channel number, so one click handler can serve the items of
    /// several channels.
    /// </summary>
    public class ChannelStripMenuItem : ToolStripMenuItem
    {
        protected int channelNumber;

        /// <summary>
        /// Built with no image; the number is set afterwards through ChannelNumber.
        /// </summary>
        public ChannelStripMenuItem(string text, System.EventHandler onClick)
            : base(text, null, onClick)
        {
        }

        public int ChannelNumber
        {
            get
            {
                return this.channelNumber;
            }
            set
            {
                this.channelNumber = value;
            }
        }
    }
}
