using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.AcquisitionForms
{
	public partial class SagaCamPropForm
	{
		/// <summary>
		/// Designer variable.
		/// </summary>
		private IContainer components = null;
		private DataGridView dataGridView;
		private DataGridViewTextBoxColumn colIDSerial;
		private DataGridViewTextBoxColumn colMaxFrameRate;
		private DataGridViewTextBoxColumn colRecommendedFrameRate;
		private DataGridViewTextBoxColumn colNativeWidth;
		private DataGridViewTextBoxColumn colNativeHeight;
		private DataGridViewTextBoxColumn colSharpnessdll;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.dataGridView = new System.Windows.Forms.DataGridView();
			this.colIDSerial = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colMaxFrameRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colRecommendedFrameRate = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colNativeWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colNativeHeight = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colSharpnessdll = new System.Windows.Forms.DataGridViewTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
			this.SuspendLayout();
			//
			// Configure cell style
			//
			DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
			{
				cellStyle.BackColor = Color.FromArgb(152, 219, 254);
				cellStyle.Format = "N0";
			}
			cellStyle.NullValue = null;
			//
			// dataGridView
			//
			this.dataGridView.AutoGenerateColumns = false;
			this.dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.dataGridView.ColumnHeadersHeight = 2 * this.dataGridView.ColumnHeadersHeight;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.AllowUserToResizeRows = false;
			this.dataGridView.RowHeadersVisible = false;
			this.dataGridView.AllowUserToAddRows = false;
			this.dataGridView.AllowUserToDeleteRows = false;
			this.dataGridView.AllowUserToResizeColumns = false;
			this.dataGridView.AllowUserToOrderColumns = false;
			this.dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridView.ColumnHeadersHeight = 2 * this.dataGridView.ColumnHeadersHeight;
			this.dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			this.dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
			this.dataGridView.TopLeftHeaderCell.Style.WrapMode = DataGridViewTriState.True;
			this.dataGridView.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			this.dataGridView.MultiSelect = false;
			this.dataGridView.ReadOnly = true;
			this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colIDSerial,
			this.colMaxFrameRate,
			this.colRecommendedFrameRate,
			this.colNativeWidth,
			this.colNativeHeight,
			this.colSharpnessdll});
			this.dataGridView.DefaultCellStyle = cellStyle;
			this.dataGridView.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
				| AnchorStyles.Left)
				| AnchorStyles.Right);
			this.dataGridView.Location = new System.Drawing.Point(0, 0);
			this.dataGridView.Name = "dataGridView";
			this.dataGridView.Size = new System.Drawing.Size(887, 176);
			this.dataGridView.TabIndex = 0;
			//
			// colIDSerial
			//
			this.colIDSerial.HeaderText = "Serial";
			this.colIDSerial.Name = "colIDSerial";
			//
			// colMaxFrameRate
			//
			this.colMaxFrameRate.HeaderText = "Max Frame rate (fps)";
			this.colMaxFrameRate.Name = "colMaxFrameRate";
			//
			// colRecommendedFrameRate
			//
			this.colRecommendedFrameRate.HeaderText = "Recommended Frame rate (fps)";
			this.colRecommendedFrameRate.Name = "colRecommendedFrameRate";
			//
			// colNativeWidth
			//
			this.colNativeWidth.HeaderText = "Native Width (pixels)";
			this.colNativeWidth.Name = "colNativeWidth";
			//
			// colNativeHeight
			//
			this.colNativeHeight.HeaderText = "Native Height (pixels)";
			this.colNativeHeight.Name = "colNativeHeight";
			//
			// colSharpnessdll
			//
			this.colSharpnessdll.HeaderText = "Sharpness dll";
			this.colSharpnessdll.Name = "colSharpnessdll";
			//
			// SagaCamPropForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(887, 220);
			this.Controls.Add(this.dataGridView);
			this.Name = "SagaCamPropForm";
			this.Opacity = 1D;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sync cards properties";
			((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
