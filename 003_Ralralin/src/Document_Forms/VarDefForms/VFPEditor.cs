using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VFPEditor : VariableEditor
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox ApplyOriginalCheckBox;
        protected System.Windows.Forms.ComboBox FPNumComboBox;
        private System.Windows.Forms.Label FPNumLabel;
        private System.Windows.Forms.ImageList forcePlateImageList;

        /// <summary>
        /// Base for force-plate editors: plate number and device channel.
        /// </summary>
        public VFPEditor()
        {
            InitializeComponent();
        }

        public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
        {
            base.InitFormWithVariable(aVariable, varIsNew);

            if (varIsNew)
            {
                // A new variable starts on the next free force plate.
                SetForcePlateNumCB(GetNextForcePlateToUse());
                DataRowView row = GetRowFromSuitableTableRow(null);
                SetDeviceComboBox(DeviceComboBox, row == null ? null : GetDevice(row["Reference"].ToString()));
                SetChannelComboBox((CBioDevice)DeviceComboBox.SelectedItem, ChannelComboBox, row == null ? null : new CSystemAndSensorDevChan(DbCon.CreateChannelSetFromMATDBString(row["Reference"].ToString(), DataChannelKind.Unknown), DbCon).GetDev());
                // The apply-original option is hidden for new variables.
                ApplyOriginalCheckBox.Visible = false;
            }
            else
            {
                SetDeviceComboBox(DeviceComboBox, GetDevice((aVariable as CFPVar).ReferencedMATDBExpression));
                SetChannelComboBox((CBioDevice)DeviceComboBox.SelectedItem, ChannelComboBox,
                    (aVariable as CFPVar).Device);

                // The combo is zero-based and FPNum one-based, so plate 1 is index 0; EndEdit adds
                // the 1 back.
                FPNumComboBox.SelectedIndex = (aVariable as CFPVar).FPNum - 1;
                // Custom drawing is attached only when editing an existing variable.
                FPNumComboBox.DrawItem += FPNumComboBox_DrawItem;
            }
        }

        protected override void EndEdit()
        {
            base.EndEdit();

            (this.EditedVariable as CFPVar).FPNum = FPNumComboBox.SelectedIndex + 1;
            (this.EditedVariable as CFPVar).Device = ((ChannelComboBox.SelectedItem as BindingSourceItem<CSystemAndSensorDevChan>)?.Item as CSystemAndSensorDevChan)?.GetDev();
        }

        private void FPNumComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Brush brush;
            // The check takes the one-based plate number; a plate in use is drawn black on white,
            // a free one white on red.
            if (cuaTableEntryDetails1.IsForceplateInUse(e.Index + 1))
            {
                e.Graphics.FillRectangle(Brushes.White, e.Bounds);
                brush = Brushes.Black;
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.Red, e.Bounds);
                brush = Brushes.White;
            }
            // Prints the one-based plate number, so index 2 shows "3".
            e.Graphics.DrawString((e.Index + 1).ToString(), new Font("Microsoft Sans Serif", 8.25f), brush, e.Bounds.X, e.Bounds.Y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
