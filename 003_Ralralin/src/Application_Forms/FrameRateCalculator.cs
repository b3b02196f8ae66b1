/*
 * Dialog that checks an AOI height against a frame-rate value. Both spin boxes and the camera-type
 * combo call Calculate, which converts the height through a 12-bit stride calculation and shows a
 * red label when the result is above or below the frame rate. A constructor clamps the starting
 * values into the controls' ranges and fills the camera list; the three-argument one also converts
 * the height minimum and hides the camera controls. Callers read the limits through the Max
 * properties and read ApplyOnClosing, which only the OK button sets.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using BioGenICam;

namespace Ralralin.Application_Forms
{
	public class FrameRateCalculator : Form
	{
		int _MAX_FRAMERATE = 500;
		int _MAX_AOIHEIGHT = 2048;
		/// <summary>
		/// Also decides which camera models InitializeDisplay lists: at 70000 only the group
		/// needing at least 19500 qualifies.
		/// </summary>
		float MAX_EXPOSURETIME = 70000;

        /// <summary>
        /// True only after OK is clicked; Cancel or any other way of closing leaves it false.
        /// </summary>
        private bool _applyOnClosing;
		bool _fixedAOISize;
		bool _updatingValues;

		private CameraModels[] _gigeCameraModels;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox cameraTypeComboBox;
		private System.Windows.Forms.Label maxExposureLabel;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.NumericUpDown frameRateNumericUpDown;
		private System.Windows.Forms.NumericUpDown exposureNumericUpDown;
		private System.Windows.Forms.Label aoiTooHighLabel;
		private System.Windows.Forms.Label aoiTooLowLabel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label cameraTypeLabel;
		private System.Windows.Forms.Label frameRateLabel;
		private System.Windows.Forms.Label exposureLabel;
		private System.Windows.Forms.NumericUpDown aoiHeightNumericUpDown;

		public FrameRateCalculator(int frameRate, int height)
		{
			InitializeComponent();

			InitializeDisplay(frameRate, height, MaxAOIWidth);
		}

		/// <summary>
		/// The height minimum goes through the same stride conversion as the width, so the spin
		/// box's lower bound is in converted units.
		/// </summary>
		public FrameRateCalculator(int frameRate, int height, int width)
		{
			InitializeComponent();
            aoiHeightNumericUpDown.Minimum = GetPixelWidth((int)aoiHeightNumericUpDown.Minimum);

            InitializeDisplay(frameRate, height, GetPixelWidth(width));

			cameraTypeComboBox.Visible = false;
			maxExposureLabel.Visible = false;
            _fixedAOISize = true;
		}

		void InitializeDisplay(int frameRate, int height, int width)
		{
			//
			// Frame Rate
			//
			if (frameRate < 0)
            {
				// A negative frame rate only blanks the displayed text and leaves Value as it was.
				// Any other value is clamped to the control's range, so 800 becomes 500 and 0
				// becomes 1, and the height is clamped the same way. Each assignment raises
				// ValueChanged and so runs Calculate.
				frameRateNumericUpDown.ResetText();
            }
			else
				frameRateNumericUpDown.Value = Math.Min(frameRateNumericUpDown.Maximum, Math.Max(frameRateNumericUpDown.Minimum, frameRate));
			//
			// Height
			//
            aoiHeightNumericUpDown.Value = Math.Min(aoiHeightNumericUpDown.Maximum, Math.Max(aoiHeightNumericUpDown.Minimum, height));

            // Models are added to the combo and to the array in the same order; any slot left
            // unfilled keeps the enum's default value.
            _gigeCameraModels = new CameraModels[5];
            int i = 0;
            foreach (CameraModels model in Enum.GetValues(typeof(CameraModels)))
            {
                if ((model == CameraModels.Acq450_26gm || model == CameraModels.Acq450_26gc || model == CameraModels.Acq180_45gm || model == CameraModels.Acq180_45gc) &&
                    MAX_EXPOSURETIME >= 19500.0f)
                {
                    cameraTypeComboBox.Items.Add(model);
                    _gigeCameraModels[i++] = model;
                }
                else if ((model == CameraModels.Acq90_75gm || model == CameraModels.Acq90_75gc) && MAX_EXPOSURETIME >= 9500.0f && MAX_EXPOSURETIME < 19500.0f)
				{
					cameraTypeComboBox.Items.Add(model);
                    _gigeCameraModels[i++] = model;
				}
			}
			
			// Going through -1 makes setting 0 raise SelectedIndexChanged even if 0 was already
			// selected, so Calculate runs. Setting 0 would throw if no model had been added.
			cameraTypeComboBox.SelectedIndex = -1;
			cameraTypeComboBox.SelectedIndex = 0;
		}

		private void cameraTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			Calculate(sender, e);
		}

		private void Calculate(object sender, EventArgs e)
		{
            // The height is converted like a width before being compared with the frame-rate
            // value; when the two are equal, neither warning label shows.
            Int64 lines = GetPixelWidth(Convert.ToInt32(aoiHeightNumericUpDown.Value));

            aoiTooHighLabel.Visible = lines > frameRateNumericUpDown.Value;
            aoiTooLowLabel.Visible = lines < frameRateNumericUpDown.Value;
		}

		int GetHeight(int exposureTime)
		{
            return _fixedAOISize ? (int)aoiHeightNumericUpDown.Value : Math.Min(_MAX_AOIHEIGHT, Math.Max(32, ((((Math.Min((int)MAX_EXPOSURETIME, Math.Max(0, exposureTime)) >> 3) + (_MAX_AOIHEIGHT >> 5)) + 16) / (_MAX_AOIHEIGHT >> 4)) * (_MAX_AOIHEIGHT >> 4)));
		}

		float GetExposureTime(int height)
		{
			Int64 h = _fixedAOISize ? height : Math.Min(_MAX_AOIHEIGHT, Math.Max(32, ((Math.Min(_MAX_AOIHEIGHT, Math.Max(32, height)) + (_MAX_AOIHEIGHT >> 5)) / (_MAX_AOIHEIGHT >> 4)) * (_MAX_AOIHEIGHT >> 4)));
			return 0;
		}

		private void aoiHeightNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			Calculate(sender, e);
		}

		private void frameRateNumericUpDown_ValueChanged(object sender, EventArgs e)
		{
			Calculate(sender, e);
		}

		/// <summary>
		/// Multiplying before dividing means integer truncation happens only once: a stride of 3072
		/// bytes gives 3072 * 8 / 12 = 2048.
		/// </summary>
		int GetPixelWidth(int width)
		{
			// The byte stride of 12-bit pixels is scaled by 8/12 to give a pixel count.
			return CGAS_2340_2340.GenerateStride(width, 12) * 8 / 12;
		}
        
		public int MaxFrameRate
		{
			get { return _MAX_FRAMERATE; }
		}

		public int MaxAOIheight
		{
			get { return _MAX_AOIHEIGHT; }
		}

        /// <summary>
        /// Recomputed on every read from a fixed width of 2448 through GetPixelWidth.
        /// </summary>
        public int MaxAOIWidth
        {
            get { return GetPixelWidth(2448); }
        }

        public float MaxExposureTime
		{
			get { return MAX_EXPOSURETIME; }
		}

		public bool ApplyOnClosing
		{
			get { return _applyOnClosing; }
		}

		/// <summary>
		/// The flag is set before Close, so it is already true when the caller checks
		/// ApplyOnClosing after the form closes.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			_applyOnClosing = true;
			Close();
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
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

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrameRateCalculator));
			this.cameraTypeComboBox = new System.Windows.Forms.ComboBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.frameRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.exposureNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.maxExposureLabel = new System.Windows.Forms.Label();
			this.aoiTooHighLabel = new System.Windows.Forms.Label();
			this.aoiTooLowLabel = new System.Windows.Forms.Label();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.cameraTypeLabel = new System.Windows.Forms.Label();
			this.frameRateLabel = new System.Windows.Forms.Label();
			this.aoiHeightNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.exposureLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.frameRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.exposureNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.aoiHeightNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// cameraTypeComboBox
			// 
			this.cameraTypeComboBox.BackColor = System.Drawing.SystemColors.Window;
			this.cameraTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cameraTypeComboBox.FormattingEnabled = true;
			this.cameraTypeComboBox.Location = new System.Drawing.Point(153, 14);
			this.cameraTypeComboBox.Name = "cameraTypeComboBox";
			this.cameraTypeComboBox.Size = new System.Drawing.Size(121, 21);
			this.cameraTypeComboBox.TabIndex = 0;
			this.toolTip.SetToolTip(this.cameraTypeComboBox, resources.GetString("dW8iBxn0dTQ.ToolTip"));
			this.cameraTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.cameraTypeComboBox_SelectedIndexChanged);
			// 
			// frameRateNumericUpDown
			// 
			this.frameRateNumericUpDown.Location = new System.Drawing.Point(236, 69);
			this.frameRateNumericUpDown.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.frameRateNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.frameRateNumericUpDown.Name = "frameRateNumericUpDown";
			this.frameRateNumericUpDown.Size = new System.Drawing.Size(102, 20);
			this.frameRateNumericUpDown.TabIndex = 1;
			this.toolTip.SetToolTip(this.frameRateNumericUpDown, resources.GetString("pVriBEYOHwp.ToolTip"));
			this.frameRateNumericUpDown.Value = new decimal(new int[] {
            500,
            0,
            0,
            0});
			this.frameRateNumericUpDown.ValueChanged += new System.EventHandler(this.frameRateNumericUpDown_ValueChanged);
			// 
			// exposureNumericUpDown
			// 
			this.exposureNumericUpDown.Enabled = false;
			this.exposureNumericUpDown.Location = new System.Drawing.Point(153, 101);
			this.exposureNumericUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			this.exposureNumericUpDown.Minimum = new decimal(new int[] {
            64,
            0,
            0,
            0});
			this.exposureNumericUpDown.Name = "exposureNumericUpDown";
			this.exposureNumericUpDown.Size = new System.Drawing.Size(120, 20);
			this.exposureNumericUpDown.TabIndex = 2;
			this.toolTip.SetToolTip(this.exposureNumericUpDown, resources.GetString("oRAiB9lT7yc.ToolTip"));
			this.exposureNumericUpDown.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
			// 
			// maxExposureLabel
			// 
			this.maxExposureLabel.AutoSize = true;
			this.maxExposureLabel.Location = new System.Drawing.Point(43, 37);
			this.maxExposureLabel.Name = "maxExposureLabel";
			this.maxExposureLabel.Size = new System.Drawing.Size(72, 13);
			this.maxExposureLabel.TabIndex = 3;
			this.maxExposureLabel.Text = "Max. Exp [µs]";
			// 
			// aoiTooHighLabel
			// 
			this.aoiTooHighLabel.AutoSize = true;
			this.aoiTooHighLabel.ForeColor = System.Drawing.Color.Red;
			this.aoiTooHighLabel.Location = new System.Drawing.Point(47, 137);
			this.aoiTooHighLabel.Name = "aoiTooHighLabel";
			this.aoiTooHighLabel.Size = new System.Drawing.Size(171, 13);
			this.aoiTooHighLabel.TabIndex = 4;
			this.aoiTooHighLabel.Text = "AOI Height xicam camera is too high";
			this.aoiTooHighLabel.Visible = false;
			// 
			// aoiTooLowLabel
			// 
			this.aoiTooLowLabel.AutoSize = true;
			this.aoiTooLowLabel.ForeColor = System.Drawing.Color.Red;
			this.aoiTooLowLabel.Location = new System.Drawing.Point(134, 163);
			this.aoiTooLowLabel.Name = "aoiTooLowLabel";
			this.aoiTooLowLabel.Size = new System.Drawing.Size(123, 13);
			this.aoiTooLowLabel.TabIndex = 5;
			this.aoiTooLowLabel.Text = "AOI Height is too low";
			this.aoiTooLowLabel.Visible = false;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(15, 195);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 7;
			this.okButton.Text = "OK";
			this.okButton.Visible = false;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(211, 194);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 8;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Visible = false;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// cameraTypeLabel
			// 
			this.cameraTypeLabel.AutoSize = true;
			this.cameraTypeLabel.Location = new System.Drawing.Point(84, 17);
			this.cameraTypeLabel.Name = "cameraTypeLabel";
			this.cameraTypeLabel.Size = new System.Drawing.Size(67, 13);
			this.cameraTypeLabel.TabIndex = 9;
			this.cameraTypeLabel.Text = "Camera type";
			// 
			// frameRateLabel
			// 
			this.frameRateLabel.AutoSize = true;
			this.frameRateLabel.Location = new System.Drawing.Point(74, 69);
			this.frameRateLabel.Name = "frameRateLabel";
			this.frameRateLabel.Size = new System.Drawing.Size(64, 26);
			this.frameRateLabel.TabIndex = 10;
			this.frameRateLabel.Text = "Achieved \r\nFrame Rate";
			// 
			// aoiHeightNumericUpDown
			// 
			this.aoiHeightNumericUpDown.Increment = new decimal(new int[] {
            4,
            0,
            0,
            0});
			this.aoiHeightNumericUpDown.Location = new System.Drawing.Point(153, 69);
			this.aoiHeightNumericUpDown.Maximum = new decimal(new int[] {
            2048,
            0,
            0,
            0});
			this.aoiHeightNumericUpDown.Minimum = new decimal(new int[] {
            32,
            0,
            0,
            0});
			this.aoiHeightNumericUpDown.Name = "aoiHeightNumericUpDown";
			this.aoiHeightNumericUpDown.Size = new System.Drawing.Size(58, 20);
			this.aoiHeightNumericUpDown.TabIndex = 11;
			this.toolTip.SetToolTip(this.aoiHeightNumericUpDown, resources.GetString("gkLiBLIKQHn.ToolTip"));
			this.aoiHeightNumericUpDown.Value = new decimal(new int[] {
            2048,
            0,
            0,
            0});
			this.aoiHeightNumericUpDown.ValueChanged += new System.EventHandler(this.aoiHeightNumericUpDown_ValueChanged);
			// 
			// exposureLabel
			// 
			this.exposureLabel.AutoSize = true;
			this.exposureLabel.Location = new System.Drawing.Point(81, 101);
			this.exposureLabel.Name = "exposureLabel";
			this.exposureLabel.Size = new System.Drawing.Size(65, 13);
			this.exposureLabel.TabIndex = 12;
			this.exposureLabel.Text = "Exposure [µs]";
			// 
			// FrameRateCalculator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.ClientSize = new System.Drawing.Size(298, 185);
			this.Controls.Add(this.exposureLabel);
			this.Controls.Add(this.aoiHeightNumericUpDown);
			this.Controls.Add(this.frameRateLabel);
			this.Controls.Add(this.cameraTypeLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.aoiTooLowLabel);
			this.Controls.Add(this.aoiTooHighLabel);
			this.Controls.Add(this.maxExposureLabel);
			this.Controls.Add(this.exposureNumericUpDown);
			this.Controls.Add(this.frameRateNumericUpDown);
			this.Controls.Add(this.cameraTypeComboBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrameRateCalculator";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Frame Rate Calculator";
			((System.ComponentModel.ISupportInitialize)(this.frameRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.exposureNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.aoiHeightNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
