/*
 * Post-processes the 3D trajectories of the markers chosen in the list and writes the results back
 * into the document's 3D data. On Process, the options are first stored in static fields, so the
 * next form of this kind opens with them. ProcessMarkers then reads each marker's x, y and z over
 * all images, with unseen images as NaN. It passes each coordinate through gap filling, low-pass
 * filtering and moving-average smoothing, as ticked. FilterStretches applies a filter to each run
 * of seen samples only. PostSetSample is the callback through which the filters read samples.
 * Finally, the document is told that all its data changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.MathLib1;
using Ralralin.Utility_classes;
using System.Resources;

namespace Ralralin.Document_Forms.MarkersForm
{
    public class PostProcess3DForm : DocDependantForm
    {
        private int CurrentRowHeader=-1;
        private Marker CurrentRow;
        /// <summary>
        /// Set once the list is filled; until then, selection changes do not update the controls.
        /// </summary>
        private bool tableLoadCompleted = false;

        private IContainer components;
        private Button OkButton;
        private Button CancelBtn;
        private TabControl MainTabControl;
        private TabPage CutSmoothTabPage;
        private TabPage CoordSystemTabPage;
        private TabPage ProcessingTabPage;
        private Button ProcessButton;
        private ProgressBar ProcessProgressBar;
        private CheckBox FilteringYesNoCheckbox;
        private CheckBox MedianFilterYesNoCheckbox;
        private ListBox MarkersListBox;
        private Label label1;
        private IxlaLix.IntegerTextBox MedianSizeTextBox;
        private Label label2;
        private IxlaLix.IntegerTextBox MedianOrderTextBox;
        private Label label3;
        private IxlaLix.IntegerTextBox MaxSmoothingTextBox;
        private Label label4;
        private ComboBox InterpolMethodComboBox;
        private Label label5;
        private NumericUpDown PruneThresholdUpDown;
        private ComboBox MarkerLabelComboBox;
        private Label label6;
        private DataGridView CalibratedCoordsTable;
        private CheckBox PruneYesNoCheckbox;
        private CheckBox InterpolYesNoCheckbox;
        private CheckBox NanYesNoCheckbox;
        private CheckBox SmoothYesNoCheckbox;
        private Label label7;
        private NumericUpDown SmoothingDimUpDown;
        private Label label8;
        private Label label9;
        private Label label10;
        private NumericUpDown MedianDimUpDown;
        private CheckBox ValidatingYesNoCheckbox;
        private ComboBox OperationCombobox;
        private Label label11;
        private NumericUpDown ValidatingThresholdUpDown;
        private Label label12;

        #region Static members
        /// <summary>
        /// Static, so the options outlive the form. SaveFilterSettings writes them on Process, and
        /// LoadFilterSettings shows them when the next form loads. By default, filtering and
        /// smoothing are on and interpolation is off.
        /// </summary>
        static bool FilteringYesNoCheckboxVal = true;
        static bool MedianFilterYesNoCheckboxVal;
        static bool PruneYesNoCheckboxVal = true;
        static bool InterpolYesNoCheckboxVal;
        static bool NanYesNoCheckboxVal;
        static bool SmoothYesNoCheckboxVal = true;
        static bool ValidatingYesNoCheckboxVal;
        /// <summary>
        /// The low-pass filter used for every processing; its sample rate is set from the document
        /// each time.
        /// </summary>
        static FilterSpecs FilterMethod = CMkFilter.GetDefaultFilter();
        /// <summary>
        /// Half-width n of the moving average, which spans 2 x n + 1 images.
        /// </summary>
        static int SmoothingFilterDim = 1;
        static int MedianFilterDim = 1;
        public static string XmlSettingsCategoryName
        {
            get { return null; }
        }

        public static void LoadSettings(XmlReader reader)
        {
        }
        public static void SaveSettings(XmlWriter writer)
        {
        }
        #endregion
        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        #region Constructor 
        public PostProcess3DForm()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Redefined functions from CDocDependantForm
        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            Text = "3D post-processing of " + aDoc.Name;
            LoadMarkersTable();
        }
        #endregion
        #region Private functions
        /// <summary>
        /// The document's markers, all selected.
        /// </summary>
        private void LoadMarkersTable()
        {
            MarkersListBox.Items.Clear();
            foreach (Marker marker in thisDoc.MarkersDef)
                MarkersListBox.Items.Add(marker);
            // Every marker starts selected.
            for (int i = 0; i < MarkersListBox.Items.Count; i++)
                MarkersListBox.SetSelected(i, true);
            tableLoadCompleted = true;
        }

        private void UpdateControlsState()
        {
            // Process needs 3D data in the document and at least one selected marker. The
            // smoothing width is editable only while smoothing is ticked.
            ProcessButton.Enabled = thisDoc?.Data3DPath != null && MarkersListBox.SelectedItems.Count > 0;
            SmoothingDimUpDown.Enabled = SmoothYesNoCheckbox.Checked;
        }

        /// <summary>
        /// The options of the last processing are those shown.
        /// </summary>
        private void LoadFilterSettings()
        {
            FilteringYesNoCheckbox.Checked = FilteringYesNoCheckboxVal;
            InterpolYesNoCheckbox.Checked = InterpolYesNoCheckboxVal;
            SmoothYesNoCheckbox.Checked = SmoothYesNoCheckboxVal;
            SmoothingDimUpDown.Value = SmoothingFilterDim;
        }

        private void SaveFilterSettings()
        {
            FilteringYesNoCheckboxVal = FilteringYesNoCheckbox.Checked;
            InterpolYesNoCheckboxVal = InterpolYesNoCheckbox.Checked;
            SmoothYesNoCheckboxVal = SmoothYesNoCheckbox.Checked;
            // The up-down holds a decimal; its range of 1 to 50 fits an int.
            SmoothingFilterDim = (int)SmoothingDimUpDown.Value;
        }

        /// <summary>
        /// The low-pass filter the filtering applies is named beside its box.
        /// </summary>
        private void InitFilterControls()
        {
            // Describes the stored filter, e.g. "Low-pass <id>, 6 Hz, order 2".
            label7.Text = "Low-pass " + FilterMethod.filterID + ", " + FilterMethod.hzC + " Hz, order " + FilterMethod.order;
        }

        /// <summary>
        /// Fills filter with the stored specs, then sets their sample rate to the document's video
        /// frame rate.
        /// </summary>
        private void GetFilterSpecs(ref FilterSpecs filter)
        {
            filter = FilterMethod;
            filter.sampleRate = thisDoc.VideoFrameRate;
        }

        /// <summary>
        /// Each coordinate of the markers selected, in this order: its gaps between two seen
        /// positions filled linearly, each stretch where it is seen low-pass filtered, then
        /// smoothed by a moving average over 2 x dim + 1 images.
        /// </summary>
        private void ProcessMarkers()
        {
            CData3DAccess data = thisDoc.Data3DPath;
            int nbImages = data.NbImages;
            FilterSpecs specs = default(FilterSpecs);
            GetFilterSpecs(ref specs);
            int dim = (int)SmoothingDimUpDown.Value;
            // The moving average has 2 x dim + 1 equal coefficients, so dim 1 gives three
            // coefficients of 1/3.
            FIRfilter average = new FIRfilter { Coefficients = Enumerable.Repeat(1.0 / (2 * dim + 1), 2 * dim + 1).ToArray() };
            List<Marker> markers = MarkersListBox.SelectedItems.Cast<Marker>().ToList();
            // Progress counts markers, one step each.
            ProcessProgressBar.Maximum = markers.Count;
            ProcessProgressBar.Value = 0;
            foreach (Marker marker in markers)
            {
                // Three arrays, for x, y and z, each holding one value per image.
                var track = new double[3][];
                for (int axis = 0; axis < 3; axis++)
                    track[axis] = new double[nbImages];
                for (int im = 0; im < nbImages; im++)
                {
                    // An image where the marker is not seen gives NaN on all three axes, which
                    // marks the gaps for the steps below.
                    bool seen = data.Get3DCoordinatesAtIm(im, marker.Index, out SPoint3D p);
                    for (int axis = 0; axis < 3; axis++)
                        track[axis][im] = seen ? (axis == 0 ? p.x : axis == 1 ? p.y : p.z) : double.NaN;
                }
                // The steps run per axis in this order, so with interpolation on, filtering and
                // smoothing see the gaps already filled.
                foreach (double[] samples in track)
                {
                    if (InterpolYesNoCheckbox.Checked)
                        FillGaps(samples);
                    if (FilteringYesNoCheckbox.Checked)
                        FilterStretches(samples, (first, last) =>
                        {
                            FilterSpecs stretch = specs;
                            // The window covers the stretch plus one and is centred on its middle:
                            // images 10 to 19 give a window of 11 centred at (10 + 19) / 2 = 14.
                            stretch.windowLength = last - first + 2;
                            // A new filter is built per stretch and reads the samples through
                            // PostSetSample, with the samples array passed as its state. The
                            // values it returns replace the stretch's values.
                            return new CMkFilter(stretch).DoFiltrAround((first + last) / 2, PostSetSample, samples);
                        });
                    if (SmoothYesNoCheckbox.Checked)
                        FilterStretches(samples, (first, last) => Enumerable.Range(first, last - first + 1)
                            .Select(q => average.DoFiltrAround(q, PostSetSample, samples).First(b => b.idx == q)).ToArray());
                }
                for (int im = 0; im < nbImages; im++)
                    data.Set3DCoordinatesAtIm(im, marker.Index, double.IsNaN(track[0][im]) ? SPoint3D.BadMarker : new SPoint3D(track[0][im], track[1][im], track[2][im]));
                ProcessProgressBar.Value++;
            }
            // Reports the new data with AllDataChanged, which makes forms such as the dynamic
            // measures editor rebuild.
            thisDoc.ConfirmNewData(kDocChgReasons.AllDataChanged);
        }

        /// <summary>
        /// A gap between two seen positions takes the values on the line joining them.
        /// </summary>
        private static void FillGaps(double[] samples)
        {
            // Index of the last seen sample. Leading NaNs stay NaN because nothing precedes them,
            // and trailing NaNs stay because nothing follows.
            int last = -1;
            for (int i = 0; i < samples.Length; i++)
                if (!double.IsNaN(samples[i]))
                {
                    for (int j = last + 1; last >= 0 && j < i; j++)
                        samples[j] = samples[last] + (samples[i] - samples[last]) * (j - last) / (i - last);
                    last = i;
                }
        }

        /// <summary>
        /// Each stretch of seen positions (first..last) gets the values its filtering gives.
        /// </summary>
        private static void FilterStretches(double[] samples, Func<int, int, FilterBtnB0[]> filter)
        {
            // Walks the runs of non-NaN samples; gaps are skipped and keep NaN.
            for (int first = 0; first < samples.Length; first++)
            {
                if (double.IsNaN(samples[first]))
                    continue;
                int last = first;
                while (last + 1 < samples.Length && !double.IsNaN(samples[last + 1]))
                    last++;
                // The filter returns index and value pairs; only the indices it returns are
                // written.
                foreach (FilterBtnB0 filtered in filter(first, last))
                    samples[filtered.idx] = filtered.nav;
                // Resumes after the run, as the loop's increment steps past last.
                first = last;
            }
        }
        #endregion
        #region Event Handlers
        private void MarkerLabelComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private void OperationCombobox_SelectedValueChanged(object sender, EventArgs e)
        {
        }

        private void ValidatingYesNoCheckbox_CheckedChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region
        /// <summary>
        /// The window opens with the options of the last processing.
        /// </summary>
        private void ProcessData_Load(object sender, EventArgs e)
        {
            // Filter label, stored options and enabled states are set in that order, so the
            // enabling sees the restored check boxes.
            InitFilterControls();
            LoadFilterSettings();
            UpdateControlsState();
        }

        private void ProcessButton_Click(object sender, EventArgs e)
        {
            // Options are stored first, so the next form opens with the ones used here.
            SaveFilterSettings();
            ProcessMarkers();
        }
        #endregion
        #region private or protected methods
        private bool ValidData()
        {
            return true;
        }

        private void AddMarkerMask(List<Image3D> sf, int voffset, int markerV, int markerCount, SPoint3D[] currSys, CMkFilter mask)
        {
        }

        private void DoGlobalSmoothing(List<Image3D> sf, int voffset, int markerV, int markerCount, SPoint3D[] currSys, CMkFilter mask)
        {
        }

        private void DoSegmSmoothing(List<Image3D> sf, int voffset, int markerV, int markerCount, SPoint3D[] currSys, FIRfilter mask)
        {
        }

        /// <summary>
        /// Each SetSample callback takes a sample index and a value by ref, so it can rewrite the
        /// value in place, plus an untyped state object and the marker count; its bool result is
        /// the caller's cue.
        /// </summary>
        /// <summary>
        /// Sample q of the trajectory pv, false where the marker is not seen or past its ends.
        /// </summary>
        private bool PostSetSample(int q, ref double d, object pv, int markerCount)
        {
            // pv must be the trajectory's double[]; any other type throws InvalidCastException.
            double[] samples = (double[])pv;
            // An index before the start or at Length or beyond, or an unseen sample, leaves d as
            // given and returns false.
            if (q < 0 || q >= samples.Length || double.IsNaN(samples[q]))
                return false;
            d = samples[q];
            return true;
        }

        private bool GlobalSmootingSetSample(int q, ref double d, object pv, int markerCount)
        {
            return true;
        }

        private bool SegmSmootingSetSample(int q, ref double d, object pv, int markerCount)
        {
            return true;
        }

        private void ComputeCenterOfMass()
        {
        }

        private void DynamicScalingsChangeHandler()
        {
        }
        #endregion
        #region To remove

        private MarkerParam? GetMarkerParamRow(int rowIndex)
        {
            // The parameters table has one row a marker parameter, in the order of MarkerParam.
            return (MarkerParam)rowIndex;
        }

        private void RefreshTable()
        {
        }

        private void testToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
        }

        private void newTable_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
        }

        private void newTable_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void newTable_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void UpdateMarkersList()
        {
        }

        private void UpdateGlobalSystemTablesChangeHandler(object sender, BindingListChangeEventArgs e)
        {
        }

        private void ClearTable()
        {
        }
        #endregion

        public override void DoOnClosing()
        {
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // Closes without processing; options already stored by an earlier Process remain.
            Close();
        }

        /// <summary>
        /// Places the multi-select marker list on the left and the options, progress bar and
        /// buttons on the right. Changes to the smoothing box and the list selection re-run
        /// UpdateControlsState.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.label1 = new Label { Text = "Markers", AutoSize = true, Location = new System.Drawing.Point(8, 8) };
            this.MarkersListBox = new ListBox { Name = "MarkersListBox", SelectionMode = SelectionMode.MultiExtended, Location = new System.Drawing.Point(8, 28), Size = new System.Drawing.Size(150, 186) };
            this.MarkersListBox.SelectedIndexChanged += (s, e) => { if (tableLoadCompleted) UpdateControlsState(); };
            this.InterpolYesNoCheckbox = new CheckBox { Name = "InterpolYesNoCheckbox", Text = "Interpolate the gaps", AutoSize = true, Location = new System.Drawing.Point(170, 28) };
            this.FilteringYesNoCheckbox = new CheckBox { Name = "FilteringYesNoCheckbox", Text = "Filter", AutoSize = true, Location = new System.Drawing.Point(170, 56) };
            this.label7 = new Label { AutoSize = true, Location = new System.Drawing.Point(188, 78) };
            this.SmoothYesNoCheckbox = new CheckBox { Name = "SmoothYesNoCheckbox", Text = "Smooth over 2 x n + 1 images, n:", AutoSize = true, Location = new System.Drawing.Point(170, 104) };
            this.SmoothYesNoCheckbox.CheckedChanged += (s, e) => UpdateControlsState();
            this.SmoothingDimUpDown = new NumericUpDown { Name = "SmoothingDimUpDown", Minimum = 1, Maximum = 50, Location = new System.Drawing.Point(188, 128), Width = 60 };
            this.ProcessProgressBar = new ProgressBar { Location = new System.Drawing.Point(170, 160), Size = new System.Drawing.Size(230, 16) };
            this.ProcessButton = new Button { Name = "ProcessButton", Text = "Process", Location = new System.Drawing.Point(170, 190) };
            this.ProcessButton.Click += new EventHandler(this.ProcessButton_Click);
            this.CancelBtn = new Button { Name = "CancelBtn", Text = "Close", Location = new System.Drawing.Point(325, 190) };
            this.CancelBtn.Click += new EventHandler(this.CancelBtn_Click);
            this.Controls.AddRange(new Control[] { this.label1, this.MarkersListBox, this.InterpolYesNoCheckbox, this.FilteringYesNoCheckbox, this.label7,
                this.SmoothYesNoCheckbox, this.SmoothingDimUpDown, this.ProcessProgressBar, this.ProcessButton, this.CancelBtn });
            this.ClientSize = new System.Drawing.Size(410, 224);
            this.Name = "PostProcess3DForm";
            this.Load += new EventHandler(this.ProcessData_Load);
            this.Text = "3D post-processing";
        }
    }
}
