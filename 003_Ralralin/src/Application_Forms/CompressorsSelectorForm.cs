/*
 * Dialog that edits a compressor and a quality for each grid row, given either as compressor names
 * or as Bayer compressor types, with a constructor and a GetValues for each form. A constructor
 * fills the combo column's items and adds one grid row per name and quality pair. The check box
 * then decides whether the grid can be edited and how tall the window may grow, and cell
 * validation locks or unlocks each row's quality cell to match its compressor. After the dialog
 * closes, the caller reads the results through the matching GetValues, which overwrites the ref
 * arguments and refills the caller's lists from the rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BioGenICam;

namespace Ralralin.Application_Forms
{
	public class CompressorsSelectorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Private copy of the incoming names; only the name-based constructor sets it, so it stays
		/// null after the Bayer-type constructor.
		/// </summary>
		private List<string> compressorsNames;
		/// <summary>
		/// Names whose Bayer type is None; in the name-based constructor these are the only items
		/// the compressor column offers.
		/// </summary>
		private List<string> SupportedPixelTypeCompressorNames = new List<string>();
		private List<string> bayerCompressorNames;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.CheckBox mjpegCompatibilityCheckBox;
		private System.Windows.Forms.DataGridView compressorsGrid;
		private System.Windows.Forms.ComboBox compressorComboBox;
		private System.Windows.Forms.NumericUpDown compressionQualityNumericUpDown;
		private System.Windows.Forms.Label compressionQualityLabel;
		private System.Windows.Forms.DataGridViewTextBoxColumn cameraColumn;
		private System.Windows.Forms.DataGridViewComboBoxColumn compressorColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn qualityColumn;
		private System.Windows.Forms.CheckBox sameCompressorCheckBox;

		public CompressorsSelectorForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Name-based setup. Rows are added only when both lists have the same length; otherwise
		/// the grid stays empty and GetValues then fails on Rows[0].
		/// </summary>
		public CompressorsSelectorForm(bool sameCompressorForAllCameras, string compressorName, int compressionQuality, List<string> compressorsNames, List<int> compressionsQualities, bool mjpegCompatibility)
		{
			InitializeComponent();
			sameCompressorCheckBox.Checked = sameCompressorForAllCameras;
			mjpegCompatibilityCheckBox.Checked = mjpegCompatibility;
			compressionQualityNumericUpDown.Value = compressionQuality;

			this.compressorsNames = new List<string>(compressorsNames);
			// Once a DataError handler is attached the grid shows no default error dialog, which
			// matters because a row may hold a name that is not among the column's items.
			compressorsGrid.DataError += compressorsGrid_DataError;
			
			foreach (String name in compressorsNames)
			{
                // For example, names A (Bayer type None) and B (a Bayer type) give items [A]; B
                // can still sit in a row but cannot be picked from the list.
                if (Compressor.GetBayerCompressorType(name) == BayerCompressors.None)
                    SupportedPixelTypeCompressorNames.Add(name);
            }

            compressorColumn.Items.AddRange(SupportedPixelTypeCompressorNames.ToArray());

            if (compressorsNames.Count == compressionsQualities.Count)
			{
				for (int i = 0; i < compressorsNames.Count; i++)
				{
					compressorsGrid.Rows.Add(1);
					compressorsGrid.Rows[i].Cells[0].Value = compressorsNames[i];
					compressorsGrid.Rows[i].Cells[1].Value = compressionsQualities[i];
				}
			}

    // Any CheckedChanged raised by setting the check box above ran before rows existed, so the
    // flags are set here: compressor cells lock when the box is clear, and quality cells unlock
    // only when it is checked and the row's compressor is non-Bayer.
    for(int i=0;i <compressorsGrid.Rows.Count;i++)
		 {
				compressorsGrid.Rows[i].Cells[0].ReadOnly = !sameCompressorCheckBox.Checked;
		    compressorsGrid.Rows[i].Cells[1].ReadOnly=!(sameCompressorCheckBox.Checked && Compressor.GetBayerCompressorType((string)compressorsGrid.Rows[i].Cells[0].Value) == BayerCompressors.None);
		 }
		}

    /// <summary>
    /// Handling the event is enough to suppress the grid's default dialog; Cancel stays false.
    /// </summary>
    private void compressorsGrid_DataError(object sender, DataGridViewDataErrorEventArgs e)
    {
				e.Cancel = false;
    }

		/// <summary>
		/// Bayer-type setup: the items are the names of every BayerCompressors value except
		/// Unknown, and rows are filled only when both lists match in length. Unlike the name-based
		/// constructor it sets no read-only flags and attaches no DataError handler.
		/// </summary>
		public CompressorsSelectorForm(bool sameCompressorForAllCameras, BayerCompressors compressorType, int compressionQuality, List<BayerCompressors> compressorsTypes, List<int> compressionsQualities, bool mjpegCompatibility)
		{
			InitializeComponent();
			sameCompressorCheckBox.Checked = sameCompressorForAllCameras;
			mjpegCompatibilityCheckBox.Checked = mjpegCompatibility;
			compressionQualityNumericUpDown.Value = compressionQuality;

			foreach (BayerCompressors type in Enum.GetValues(typeof(BayerCompressors)))
				if (type != BayerCompressors.Unknown)
					compressorColumn.Items.Add(Compressor.GetCompressorName(type));

			if (compressorsTypes.Count == compressionsQualities.Count)
			{
				for (int i = 0; i < compressorsTypes.Count; i++)
				{
					compressorsGrid.Rows.Add(1);
					compressorsGrid.Rows[i].Cells[0].Value = Compressor.GetCompressorName(compressorsTypes[i]);
					compressorsGrid.Rows[i].Cells[1].Value = compressionsQualities[i];
				}
			}

		}


		/// <summary>
		/// A checked box enables the grid. Row 0's quality cell stays editable whatever its
		/// compressor, while later rows unlock theirs only for non-Bayer compressors.
		/// </summary>
		private void sameCompressorCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			compressorsGrid.Enabled = sameCompressorCheckBox.Checked;
    // Re-applies the height limit for the new check state; the handler ignores its arguments, so
    // passing nulls works.
    CompressorsSelectorForm_SizeChanged(null, null);

			for (int i = 0; i < compressorsGrid.Rows.Count; i++)
			{
     compressorsGrid.Rows[i].Cells[0].ReadOnly= !sameCompressorCheckBox.Checked;
				compressorsGrid.Rows[i].Cells[1].ReadOnly = !(sameCompressorCheckBox.Checked && ( i==0 || Compressor.GetBayerCompressorType((string)compressorsGrid.Rows[i].Cells[0].Value) == BayerCompressors.None));
			}
		}
		
		/// <summary>
		/// When checked, the form may grow to the primary screen's working-area height. When clear,
		/// its maximum height is the grid's Top, so the window cannot be stretched far enough to
		/// show the grid. Width is capped at the current width in both cases.
		/// </summary>
		private void CompressorsSelectorForm_SizeChanged(object sender, EventArgs e)
		{
				if (sameCompressorCheckBox.Checked)
        {
          MaximumSize = new Size(this.Width, Screen.PrimaryScreen.WorkingArea.Height);
        }
        else
        {
          MaximumSize = new Size(Width, compressorsGrid.Top);
        }
		}

		/// <summary>
		/// Only re-applies the size limit; the MJPEG flag itself is read in GetValues.
		/// </summary>
		private void mjpegCompatibilityCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			CompressorsSelectorForm_SizeChanged(null, null);
		}

		/// <summary>
		/// For the compressor column, stores the Bayer type name of the cell's current value (for
		/// example None for a non-Bayer compressor) in the cell's ValueMember.
		/// </summary>
		private void compressorsGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			if (e.ColumnIndex == 0)
			{
				DataGridViewComboBoxCell cell = (DataGridViewComboBoxCell)(compressorsGrid.Rows[e.RowIndex].Cells[0]);
				cell.ValueMember = Compressor.GetBayerCompressorType((string)cell.Value).ToString();
			}
		}

		/// <summary>
		/// Acts only on rows after the first, and only while the combo editor is still attached;
		/// row 0 keeps the rule from CheckedChanged. The quality lock is worked out from the
		/// editor's text before its selected item is written into the cell.
		/// </summary>
		private void compressorsGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
		{
			if (e.ColumnIndex == 0 && e.RowIndex > 0 && compressorsGrid.EditingControl != null)
		  {
					compressorsGrid.Rows[e.RowIndex].Cells[1].ReadOnly = !( sameCompressorCheckBox.Checked && Compressor.GetBayerCompressorType((string)((ComboBox)(compressorsGrid.EditingControl)).Text) == BayerCompressors.None);
		    compressorsGrid.Rows[e.RowIndex].Cells[0].Value = ((ComboBox)(compressorsGrid.EditingControl)).SelectedItem;
	    }

		}

		/// <summary>
		/// Returns row 0's compressor as compressorName; if row 0 is empty, the passed
		/// compressorName is written into it and left unchanged. The caller's list objects are
		/// cleared and refilled in row order. The grid needs at least one row, and every quality
		/// cell must hold an int, or the casts throw.
		/// </summary>
		public void GetValues(ref bool sameCompressorForAllCameras, ref string compressorName, ref int compressionQuality, ref List<string> compressorsNames, ref List<int> compressionsQualities, ref bool mjpegCompatibility)
		{
			sameCompressorForAllCameras = sameCompressorCheckBox.Checked;
			mjpegCompatibility = mjpegCompatibilityCheckBox.Checked;
			if (compressorsGrid.Rows[0].Cells[0].Value == null)
				compressorsGrid.Rows[0].Cells[0].Value = compressorName;
			else
				compressorName = (string) compressorsGrid.Rows[0].Cells[0].Value;
			compressionQuality = (int) compressionQualityNumericUpDown.Value;
			compressorsNames.Clear();
			compressionsQualities.Clear();
			for (int i = 0; i < compressorsGrid.Rows.Count; i++)
			{
				compressorsNames.Add((string) compressorsGrid.Rows[i].Cells[0].Value);
				compressionsQualities.Add((int) compressorsGrid.Rows[i].Cells[1].Value);
			}
		}

		/// <summary>
		/// Same steps as the name-based version, except that each row's name is mapped back to its
		/// Bayer type.
		/// </summary>
		public void GetValues(ref bool sameCompressorForAllCameras, ref BayerCompressors compressorType, ref int compressionQuality, ref List<BayerCompressors> compressorsTypes, ref List<int> compressionsQualities, ref bool mjpegCompatibility)
		{
			sameCompressorForAllCameras = sameCompressorCheckBox.Checked;
			mjpegCompatibility = mjpegCompatibilityCheckBox.Checked;
			if (compressorsGrid.Rows[0].Cells[0].Value == null)
				compressorsGrid.Rows[0].Cells[0].Value = Compressor.GetCompressorName(compressorType);
			else
				compressorType = Compressor.GetBayerCompressorType((string)compressorsGrid.Rows[0].Cells[0].Value);
			compressionQuality = (int)compressionQualityNumericUpDown.Value;
			compressorsTypes.Clear();
			compressionsQualities.Clear();
			for (int i = 0; i < compressorsGrid.Rows.Count; i++)
			{
				compressorsTypes.Add(Compressor.GetBayerCompressorType((string)compressorsGrid.Rows[i].Cells[0].Value));
				compressionsQualities.Add((int)compressorsGrid.Rows[i].Cells[1].Value);
			}
		}

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		#region Windows Form Designer generated code

		/// <summary>
		/// The grid's column order here fixes the cell indices used above: 0 is the compressor
		/// combo, 1 is the quality as int, 2 is the camera text. AllowUserToAddRows is off, so
		/// Rows.Count equals the number of added rows, with no blank new-row entry.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.mjpegCompatibilityCheckBox = new System.Windows.Forms.CheckBox();
			this.compressorsGrid = new System.Windows.Forms.DataGridView();
			this.compressorComboBox = new System.Windows.Forms.ComboBox();
			this.compressionQualityNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.compressionQualityLabel = new System.Windows.Forms.Label();
			this.cameraColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.compressorColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.qualityColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.sameCompressorCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.compressorsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.compressionQualityNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			// 
			// mjpegCompatibilityCheckBox
			// 
			this.mjpegCompatibilityCheckBox.Name = "mjpegCompatibilityCheckBox";
			this.mjpegCompatibilityCheckBox.CheckedChanged += new System.EventHandler(this.mjpegCompatibilityCheckBox_CheckedChanged);
			// 
			// compressorColumn
			// 
			this.compressorColumn.Name = "compressorColumn";
			// 
			// qualityColumn
			// 
			this.qualityColumn.Name = "qualityColumn";
			this.qualityColumn.ValueType = typeof(int);
			// 
			// cameraColumn
			// 
			this.cameraColumn.Name = "cameraColumn";
			// 
			// compressorsGrid
			// 
			this.compressorsGrid.AllowUserToAddRows = false;
			this.compressorsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.compressorColumn,
            this.qualityColumn,
            this.cameraColumn});
			this.compressorsGrid.Name = "compressorsGrid";
			this.compressorsGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.compressorsGrid_CellValidating);
			this.compressorsGrid.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.compressorsGrid_CellValidated);
			// 
			// compressorComboBox
			// 
			this.compressorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.compressorComboBox.Name = "compressorComboBox";
			// 
			// compressionQualityNumericUpDown
			// 
			this.compressionQualityNumericUpDown.Name = "compressionQualityNumericUpDown";
			// 
			// compressionQualityLabel
			// 
			this.compressionQualityLabel.AutoSize = true;
			this.compressionQualityLabel.Name = "compressionQualityLabel";
			// 
			// sameCompressorCheckBox
			// 
			this.sameCompressorCheckBox.Name = "sameCompressorCheckBox";
			this.sameCompressorCheckBox.CheckedChanged += new System.EventHandler(this.sameCompressorCheckBox_CheckedChanged);
			// 
			// CompressorsSelectorForm
			// 
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.Controls.Add(this.sameCompressorCheckBox);
			this.Controls.Add(this.compressionQualityLabel);
			this.Controls.Add(this.compressionQualityNumericUpDown);
			this.Controls.Add(this.compressorComboBox);
			this.Controls.Add(this.compressorsGrid);
			this.Controls.Add(this.mjpegCompatibilityCheckBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Name = "CompressorsSelectorForm";
			this.SizeChanged += new System.EventHandler(this.CompressorsSelectorForm_SizeChanged);
			((System.ComponentModel.ISupportInitialize)(this.compressorsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.compressionQualityNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
  }
}
