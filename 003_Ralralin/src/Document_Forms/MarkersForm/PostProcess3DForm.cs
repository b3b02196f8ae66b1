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
    /// <summary>
    /// Post-processing window for 3D marker trajectories; it can filter, median filter, prune,
    /// interpolate, handle gaps, smooth and validate.
    /// </summary>
    public class PostProcess3DForm : DocDependantForm
    {
        /// <summary>
        /// Starts at -1, meaning no row header is selected yet.
        /// </summary>
        private int CurrentRowHeader=-1;
        private Marker CurrentRow;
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
        /// These options are static, so they persist from one opening of the window to the next and
        /// are shared by all instances; LoadSettings and SaveSettings read and write them as XML.
        /// </summary>
        static bool FilteringYesNoCheckboxVal = true;
        static bool MedianFilterYesNoCheckboxVal;
        static bool PruneYesNoCheckboxVal = true;
        static bool InterpolYesNoCheckboxVal;
        static bool NanYesNoCheckboxVal;
        static bool SmoothYesNoCheckboxVal = true;
        static bool ValidatingYesNoCheckboxVal;
        /// <summary>
        /// The default filter comes from CMkFilter once, when the class is first initialised, and
        /// not each time the form opens.
        /// </summary>
        static FilterSpecs FilterMethod = CMkFilter.GetDefaultFilter();
        /// <summary>
        /// Both filter dimensions start at 1.
        /// </summary>
        static int SmoothingFilterDim = 1;
        static int MedianFilterDim = 1;
        public static string XmlSettingsCategoryName
        {
            get { return null; }
        }

        /// <summary>
        /// Static, so settings can be restored from XML before any window exists; the matching
        /// writer is SaveSettings.
        /// </summary>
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
        }
        #endregion
        #region Private functions
        private void LoadMarkersTable()
        {
        }

        private void UpdateControlsState()
        {
        }

        private void LoadFilterSettings()
        {
        }

        private void SaveFilterSettings()
        {
        }

        private void InitFilterControls()
        {
        }

        /// <summary>
        /// Passed by ref, so the caller's filter variable can be changed or replaced in place.
        /// </summary>
        private void GetFilterSpecs(ref FilterSpecs filter)
        {
        }

        private void ProcessMarkers()
        {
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
        private void ProcessData_Load(object sender, EventArgs e)
        {
        }

        private void ProcessButton_Click(object sender, EventArgs e)
        {
        }
        #endregion
        #region private or protected methods
        /// <summary>
        /// Currently accepts any input, since it always returns true.
        /// </summary>
        private bool ValidData()
        {
            return true;
        }

        /// <summary>
        /// The three trajectory passes take the same frame list, vertical offset, marker index,
        /// marker count and coordinate system, so they can be called with the same arguments;
        /// segment smoothing takes an FIR filter as its mask in place of a CMkFilter.
        /// </summary>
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
        private bool PostSetSample(int q, ref double d, object pv, int markerCount)
        {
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
        }

        private void InitializeComponent()
        {
        }
    }
}
