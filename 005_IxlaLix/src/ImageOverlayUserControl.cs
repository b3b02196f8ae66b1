/*
 * A WinForms panel for editing an image overlay: a mode list, a position picker, a size-ratio list
 * and a read-only file box with a browse button. Changing the mode enables or disables the other
 * controls. The public properties map list indices straight onto the PictureSource and
 * PictureSizeRatio enums. The file box shows only the file name, while its tooltip holds the full
 * path that FileName reads back.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace IxlaLix
{
    public class ImageOverlayUserControl : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label imageModelabel;
        private System.Windows.Forms.ComboBox imageModeComboBox;
        private System.Windows.Forms.Label imageSizeRatioLabel;
        private PositionLRTB_UserControl imagePositionLRTB_Control;
        private System.Windows.Forms.ComboBox imageSizeRatioComboBox;
        private System.Windows.Forms.Button selectImageButton;
        private System.Windows.Forms.TextBox imageFileTextBox;
        private System.Windows.Forms.Label imageFileLabel;
        /// <summary>
        /// Stores the full image path as the file box's tooltip text, so it acts as the value
        /// behind FileName.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTip1;


        public ImageOverlayUserControl()
        {
            InitializeComponent();
        }


        /// <summary>
        /// With the four mode items, index 0 disables everything, indices 1 and 2 enable only
        /// position and size ratio, and index 3 also enables file selection.
        /// </summary>
        private void imageModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool bEnable = imageModeComboBox.SelectedIndex != 0;
            imagePositionLRTB_Control.Enabled   = bEnable;
            imageSizeRatioLabel      .Enabled =
            imageSizeRatioComboBox   .Enabled = bEnable;
            imageFileLabel           .Enabled =
            imageFileTextBox         .Enabled =
            selectImageButton        .Enabled = imageModeComboBox.SelectedIndex == imageModeComboBox.Items.Count - 1;
        }


        public Position Position
        {
            get { return(imagePositionLRTB_Control.Position); }
            set { try { imagePositionLRTB_Control.Position = value; } catch {} }
        }

        public PictureSource Source
        {
            // The cast assumes the item order matches the enum order; with no selection it yields
            // -1.
            get { return((PictureSource)imageModeComboBox.SelectedIndex); }
            // The exception is swallowed, so an out-of-range value leaves the previous selection
            // in place.
            set { try { imageModeComboBox.SelectedIndex = (int)value; } catch {} }
        }

        public PictureSizeRatio SizeRatio
        {
            get { return((PictureSizeRatio)imageSizeRatioComboBox.SelectedIndex); }
            set { try { imageSizeRatioComboBox.SelectedIndex = (int)value; } catch {} }
        }

        public string FileName
        {
            get { return(toolTip1.GetToolTip(imageFileTextBox)); }
            set { try { imageFileTextBox.Text = Path.GetFileName(value); toolTip1.SetToolTip(imageFileTextBox, value); } catch {} }
        }


        private void selectImageButton_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "All images files (*.bmp,*.gif,*.jpg,*.jpeg,*.png,*.ico,*.emf,*.wmf)|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.ico;*.emf;*.wmf|Classic image files (*.bmp,*.gif,*.jpg,*.jpeg,*.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png|Metafiles (*.emf,*wmf)|*.emf;*wmf";
            dlg.RestoreDirectory = true;
            // Opens the dialog in the current file's folder; when there is no usable path, the
            // failure is ignored and the default folder is used.
            try { dlg.InitialDirectory = Path.GetDirectoryName(toolTip1.GetToolTip(imageFileTextBox)); } catch {}
            if( dlg.ShowDialog() == DialogResult.OK )
            {
                FileName = dlg.FileName;
            }
            dlg.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }


        /// <summary>
        /// The list item texts come from resources, and their count and order fix the indices that
        /// the properties and the mode handler depend on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageOverlayUserControl));
            this.imageModelabel = new System.Windows.Forms.Label();
            this.imageModeComboBox = new System.Windows.Forms.ComboBox();
            this.imageSizeRatioLabel = new System.Windows.Forms.Label();
            this.imagePositionLRTB_Control = new PositionLRTB_UserControl();
            this.imageSizeRatioComboBox = new System.Windows.Forms.ComboBox();
            this.selectImageButton = new System.Windows.Forms.Button();
            this.imageFileTextBox = new System.Windows.Forms.TextBox();
            this.imageFileLabel = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // imageModelabel
            // 
            resources.ApplyResources(this.imageModelabel, "imageModelabel");
            this.imageModelabel.Location = new System.Drawing.Point(3, 6);
            this.imageModelabel.Size = new System.Drawing.Size(70, 17);
            this.imageModelabel.Name = "imageModelabel";
            // 
            // imageModeComboBox
            // 
            this.imageModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageModeComboBox.FormattingEnabled = true;
            this.imageModeComboBox.Items.AddRange(new object[] {
            resources.GetString("imageModeComboBox.Items"),
            resources.GetString("imageModeComboBox.Items1"),
            resources.GetString("imageModeComboBox.Items2"),
            resources.GetString("imageModeComboBox.Items3")});
            resources.ApplyResources(this.imageModeComboBox, "imageModeComboBox");
            this.imageModeComboBox.Location = new System.Drawing.Point(80, 3);
            this.imageModeComboBox.Size = new System.Drawing.Size(150, 21);
            this.imageModeComboBox.Name = "imageModeComboBox";
            this.imageModeComboBox.SelectedIndexChanged += new System.EventHandler(this.imageModeComboBox_SelectedIndexChanged);
            // 
            // imageSizeRatioLabel
            // 
            resources.ApplyResources(this.imageSizeRatioLabel, "imageSizeRatioLabel");
            this.imageSizeRatioLabel.Location = new System.Drawing.Point(130, 36);
            this.imageSizeRatioLabel.Size = new System.Drawing.Size(45, 17);
            this.imageSizeRatioLabel.Name = "imageSizeRatioLabel";
            // 
            // imagePositionLRTB_Control
            // 
            resources.ApplyResources(this.imagePositionLRTB_Control, "imagePositionLRTB_Control");
            this.imagePositionLRTB_Control.Location = new System.Drawing.Point(3, 30);
            this.imagePositionLRTB_Control.Size = new System.Drawing.Size(120, 60);
            this.imagePositionLRTB_Control.Name = "imagePositionLRTB_Control";
            this.imagePositionLRTB_Control.Position = IxlaLix.Position.topLeft;
            // 
            // imageSizeRatioComboBox
            // 
            this.imageSizeRatioComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.imageSizeRatioComboBox.FormattingEnabled = true;
            this.imageSizeRatioComboBox.Items.AddRange(new object[] {
            resources.GetString("imageSizeRatioComboBox.Items"),
            resources.GetString("imageSizeRatioComboBox.Items1"),
            resources.GetString("imageSizeRatioComboBox.Items2"),
            resources.GetString("imageSizeRatioComboBox.Items3"),
            resources.GetString("imageSizeRatioComboBox.Items4"),
            resources.GetString("imageSizeRatioComboBox.Items5")});
            resources.ApplyResources(this.imageSizeRatioComboBox, "imageSizeRatioComboBox");
            this.imageSizeRatioComboBox.Location = new System.Drawing.Point(180, 33);
            this.imageSizeRatioComboBox.Size = new System.Drawing.Size(60, 21);
            this.imageSizeRatioComboBox.Name = "imageSizeRatioComboBox";
            // 
            // selectImageButton
            // 
            resources.ApplyResources(this.selectImageButton, "selectImageButton");
            this.selectImageButton.Location = new System.Drawing.Point(235, 96);
            this.selectImageButton.Size = new System.Drawing.Size(30, 23);
            this.selectImageButton.Name = "selectImageButton";
            this.selectImageButton.UseVisualStyleBackColor = true;
            this.selectImageButton.Click += new System.EventHandler(this.selectImageButton_Click);
            // 
            // imageFileTextBox
            // 
            resources.ApplyResources(this.imageFileTextBox, "imageFileTextBox");
            this.imageFileTextBox.Location = new System.Drawing.Point(50, 97);
            this.imageFileTextBox.Size = new System.Drawing.Size(180, 21);
            this.imageFileTextBox.Name = "imageFileTextBox";
            this.imageFileTextBox.ReadOnly = true;
            // 
            // imageFileLabel
            // 
            resources.ApplyResources(this.imageFileLabel, "imageFileLabel");
            this.imageFileLabel.Location = new System.Drawing.Point(3, 100);
            this.imageFileLabel.Size = new System.Drawing.Size(45, 17);
            this.imageFileLabel.Name = "imageFileLabel";
            // 
            // ImageOverlayUserControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.imageModelabel);
            this.Controls.Add(this.imageModeComboBox);
            this.Controls.Add(this.imageSizeRatioLabel);
            this.Controls.Add(this.imagePositionLRTB_Control);
            this.Controls.Add(this.imageSizeRatioComboBox);
            this.Controls.Add(this.selectImageButton);
            this.Controls.Add(this.imageFileTextBox);
            this.Controls.Add(this.imageFileLabel);
            this.Name = "ImageOverlayUserControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
