/*
 * Lets the user edit the shared list of camera views, each a short text and a description, in a
 * grid, and stores that list as XML. On load the form copies CameraAttribute.Attributes into a
 * working list and binds the grid to it. Texts must be non-empty and unique, and are checked when
 * a cell is left, before a view is added and on OK. OK replaces the shared list's contents with
 * the working list; Cancel drops the copy. CameraAttribute also keeps the static list and reads
 * and writes it under a CameraAttributes element, and the event args carry what a change event
 * reports.
 */
using Ralralin.B3D;
using Ralralin.Utility_classes;
using VELDENOR;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Ralralin.Application_Forms
{
    /// <summary>
    /// Shows a set of dialog boxes to customize settings
    /// </summary>
    public class CameraAttributesForm : Form
    {
        /// <summary>
        /// Rows are added and removed through this source rather than the list, so the grid redraws
        /// to match.
        /// </summary>
        private BindingSource bindingSource;
        /// <summary>
        /// Working copy edited by the grid; the shared list is untouched until OK.
        /// </summary>
        private List<CameraAttribute> tempAttribs;
        private IContainer components;
        private DataGridView dataGridView1;
        private Button btnCancel;
        private Button Add;
        private Button Delete;
        private Button btnOK;
        private ToolTip toolTip1;

        public CameraAttributesForm()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // New objects, so grid edits don't reach the shared list's items. Only Text and
            // Description are copied: the copies take the default Active, Enabled, IsAvailable and
            // IsCommand, and OK puts them in the shared list that way.
            tempAttribs = CameraAttribute.Attributes.Select(a => new CameraAttribute(a.Text, a.Description)).ToList();
            // The designer-added columns, at indexes 0 and 1, are bound before the list is given:
            // binding generates no other column.
            dataGridView1.AutoGenerateColumns = false;
            // The view text is editable; the designer limits it to 5 characters.
            dataGridView1.Columns[0].ReadOnly = false;
            dataGridView1.Columns[0].DataPropertyName = "Text";
            dataGridView1.Columns[1].DataPropertyName = "Description";
            dataGridView1.DataSource = bindingSource = new BindingSource(tempAttribs, null);

        }

        private void Ok(object sender, EventArgs e)
        {
            if (!CheckTexts())
                return;
            // Cleared and refilled in place rather than reassigned, so code holding this list
            // object sees the new views.
            CameraAttribute.Attributes.Clear();
            CameraAttribute.Attributes.AddRange(tempAttribs);
            // Shown modeless: the dialog result alone doesn't close it.
            Close();
        }

        /// <summary>
        /// Rows at or past the list's count aren't checked; the grid's blank row for new entries is
        /// one of them.
        /// </summary>
        private void CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Before the list is bound (tempAttribs null), there is nothing to check.
            if (e.ColumnIndex == 0 && e.RowIndex < (tempAttribs?.Count ?? 0))
                e.Cancel = !CheckText(e.RowIndex, e.FormattedValue as string);
        }

        /// <summary>
        /// A view's text must be given, and differ from the other views': the row tells what is wrong.
        /// </summary>
        private bool CheckText(int row, string text)
        {
            // == is ordinal and case-sensitive. With texts FRONT and TOP, typing FRONT in row 1
            // skips row 1 itself, matches row 0, and gives the duplicate error; typing front
            // passes.
            string error = string.IsNullOrWhiteSpace(text) ? "A view needs a text."
                : tempAttribs.Where((a, i) => i != row).Any(a => a.Text == text) ? "Another view has this text." : "";
            // An empty string clears any error the row showed before.
            dataGridView1.Rows[row].ErrorText = error;
            return error == "";
        }

        /// <summary>
        /// Commits the text being edited, then checks every view's.
        /// </summary>
        private bool CheckTexts() => dataGridView1.EndEdit() && Enumerable.Range(0, tempAttribs.Count).All(row => CheckText(row, tempAttribs[row].Text));

        private void NewAttribute(object sender, EventArgs e)
        {
            // The new view's text is given at once: another is added only once every text is valid.
            if (!CheckTexts())
                return;
            // The new view starts with an empty text, which fails CheckText, so the user must type
            // one before leaving the cell.
            bindingSource.Add(new CameraAttribute(""));
            // After the add, the new view is the list's last item, at index Count - 1.
            dataGridView1.CurrentCell = dataGridView1.Rows[tempAttribs.Count - 1].Cells[0];
            dataGridView1.BeginEdit(true);
        }

        private void DeleteAttribute(object sender, EventArgs e)
        {
            if (dataGridView1.CurrentRow == null)
                return;
            // Every view with the current row's text is taken, so duplicate texts go together.
            List<int> positions = FindCurrentAttributePositions();
            // The grid leaves the view's cell, whatever its text, before the view goes.
            dataGridView1.CellValidating -= CellValidating;
            dataGridView1.CurrentCell = null;
            dataGridView1.CellValidating += CellValidating;
            // Highest position first, so each removal leaves the lower positions in place. For
            // positions 1 and 3, removing 3 first keeps 1 pointing at the same view.
            foreach (int position in positions.OrderByDescending(p => p))
                bindingSource.RemoveAt(position);
        }

        private List<int> FindCurrentAttributePositions()
        {
            // Read from the grid cell, so the text is whatever the row shows at the time of the
            // delete.
            string text = dataGridView1.CurrentRow.Cells[0].Value.ToString();
            return tempAttribs.FindAllPositions(attrib => attrib.Text == text);
        }

        private void Cancel(object sender, EventArgs e)
        {
            // The working list is dropped, so the shared list keeps its views.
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewTextBoxColumn colText = new DataGridViewTextBoxColumn();
            DataGridViewTextBoxColumn colDescription = new DataGridViewTextBoxColumn();
            dataGridView1 = new DataGridView();
            btnCancel = new Button();
            Add = new Button();
            Delete = new Button();
            btnOK = new Button();
            toolTip1 = new ToolTip(components);

            colText.ReadOnly = false;
            colText.FillWeight = 101F;
            colText.Width = 60;
            colText.MinimumWidth = 20;
            DataGridViewCellStyle textCellStyle = new DataGridViewCellStyle();
            textCellStyle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            colText.DefaultCellStyle = textCellStyle;
            colText.HeaderText = MessageUtilities.GetString("View");
            colText.MaxInputLength = 5;
            colText.Name = "colText";

            colDescription.ReadOnly = false;
            colDescription.FillWeight = 101F;
            colDescription.Width = 300;
            colDescription.MinimumWidth = 50;
            DataGridViewCellStyle descriptionCellStyle = new DataGridViewCellStyle();
            descriptionCellStyle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            colDescription.DefaultCellStyle = descriptionCellStyle;
            colDescription.HeaderText = MessageUtilities.GetString("EGF2ncbedcZpgDUKIjAV");
            colDescription.Name = "colDescription";

            dataGridView1.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            dataGridView1.BorderStyle = BorderStyle.Fixed3D;
            dataGridView1.CellBorderStyle = DataGridViewCellBorderStyle.Single;
            dataGridView1.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridView1.ColumnHeadersHeight = 50;
            dataGridView1.Columns.Add(colText);
            dataGridView1.Columns.Add(colDescription);
            dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGridView1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridView1.Location = new Point(9, 10);
            dataGridView1.Margin = new Padding(6, 5, 6, 5);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.RowTemplate.Height = 30;
            dataGridView1.Size = new Size(537, 363);
            dataGridView1.TabIndex = 6;
            dataGridView1.CellValidating += CellValidating;

            btnCancel.Anchor = AnchorStyles.Bottom;
            btnCancel.Location = new Point(56, 389);
            btnCancel.Margin = new Padding(6, 5, 6, 5);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 44);
            btnCancel.TabIndex = 7;
            btnCancel.Text = MessageUtilities.GetString("Cancel");
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += Cancel;

            Add.Anchor = AnchorStyles.Bottom;
            Add.Location = new Point(265, 389);
            Add.Margin = new Padding(6, 5, 6, 5);
            Add.Name = "newAttribute";
            Add.Size = new Size(110, 44);
            Add.TabIndex = 8;
            Add.Text = MessageUtilities.GetString("NewAttribute");
            Add.UseVisualStyleBackColor = true;
            Add.Click += NewAttribute;

            Delete.Anchor = AnchorStyles.Bottom;
            Delete.Location = new Point(378, 389);
            Delete.Margin = new Padding(6, 5, 6, 5);
            Delete.Name = "deleteAttribute";
            Delete.Size = new Size(106, 44);
            Delete.TabIndex = 9;
            Delete.Text = MessageUtilities.GetString("DeleteAttribute");
            Delete.UseVisualStyleBackColor = true;
            Delete.Click += DeleteAttribute;

            btnOK.Anchor = AnchorStyles.Bottom;
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new Point(174, 389);
            btnOK.Margin = new Padding(6, 5, 6, 5);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(80, 44);
            btnOK.TabIndex = 16;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            btnOK.Click += Ok;

            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(543, 442);
            Controls.Add(btnOK);
            Controls.Add(Delete);
            Controls.Add(Add);
            Controls.Add(btnCancel);
            Controls.Add(dataGridView1);
            Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Margin = new Padding(6, 5, 6, 5);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = MessageUtilities.GetString("ViewsSetup(AddEdit)");
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = MessageUtilities.GetString("ViewSettings");
        }

        #endregion
    }

    /// <summary>
    /// Maintains the camera attributes. By default there are four
    /// views (front, profile, top, and bottom) that can have
    /// their attributes updated for different clients
    /// </summary>
    public class CameraAttribute
    {
        private string text;
        private string description;
        /// <summary>
        /// Four default views whose texts and descriptions come from MessageUtilities. The list is
        /// shared by every user of Attributes until LoadSettings replaces it.
        /// </summary>
        private static List<CameraAttribute> attributes = new List<CameraAttribute>()
        {
            new CameraAttribute(MessageUtilities.GetString("FRONT"), MessageUtilities.GetString("FRONTDesc")),
            new CameraAttribute(MessageUtilities.GetString("PROFILE"), MessageUtilities.GetString("PROFILEDesc")),
            new CameraAttribute(MessageUtilities.GetString("TOP"), MessageUtilities.GetString("TOPDesc")),
            new CameraAttribute(MessageUtilities.GetString("BOTTOM"), MessageUtilities.GetString("BOTTOMDesc"))
        };

        /// <summary>
        /// With no arguments the text is "View from" and the description is null, which PutTo then
        /// leaves out.
        /// </summary>
        public CameraAttribute(string text = "View from", string description = null)
        {
            Text = text;
            Description = description;
        }

        /// <summary>
        /// Text and TagName read the same field, so renaming a view changes its tag name too.
        /// </summary>
        public string Text { get { return text; } set { text = value; } }
        public string Description { get { return description; } set { description = value; } }
        /// <summary>
        /// The name the attribute is known by when it changes.
        /// </summary>
        public string TagName => text;
        /// <summary>
        /// Selected by the user for the camera.
        /// </summary>
        public bool Active { get; set; }
        /// <summary>
        /// Enabled and IsAvailable start true, while Active and IsCommand start false.
        /// </summary>
        public bool Enabled { get; set; } = true;
        public bool IsAvailable { get; set; } = true;
        /// <summary>
        /// A command runs an action instead of holding a value.
        /// </summary>
        public bool IsCommand { get; set; }

        /// <summary>
        /// The camera's gain mode and white balance mode, as attributes whose changes are told.
        /// </summary>
        public static readonly CameraAttribute GainMode = new CameraAttribute("GainMode");
        public static readonly CameraAttribute WhiteBalanceMode = new CameraAttribute("WhiteBalanceMode");
        public static List<CameraAttribute> Attributes {
            get { return attributes; }
            // Only LoadSettings swaps the list object; the form changes its contents in place.
            private set { attributes = value; }
        }

        /// <summary>
        /// ID of the camera attribute XML element
        /// </summary>
        public const string XmlElm_CameraAttribute = "CameraAttribute";
        #region Load and Save Settings

        public static void CompleteDictionary(XmlDictionary dictionary)
        {
        }

        /// <summary>
        /// Writes one empty element, such as CameraAttribute with a Text of TOP and a Description.
        /// A null Description gives no attribute, and GetFrom reads it back as null.
        /// </summary>
        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElm_CameraAttribute);
            writer.WriteAttributeString("Text", Text);
            if (Description != null)
                writer.WriteAttributeString("Description", Description);
            writer.WriteEndElement();
        }

        public static CameraAttribute GetFrom(XmlReader reader)
        {
            // Reads the attribute and moves past its element. Any other element returns null.
            if (reader.IsStartElement(XmlElm_CameraAttribute))
            {
                // GetAttribute gives null for a missing attribute, so an absent Text or
                // Description stays null.
                CameraAttribute cameraAttribute = new CameraAttribute(reader.GetAttribute("Text"), reader.GetAttribute("Description"));
                // Skip moves past the whole element, including any children, to the next sibling.
                reader.Skip();
                return cameraAttribute;
            }
            return null;
        }

        /// <summary>
        /// XML setttings category name
        /// </summary>
        public static string XmlSettingsCategoryName {
            get { return "CameraAttributes"; }
        }

        /// <summary>
        /// Replaces the list by the one of the settings' category element the reader is on.
        /// </summary>
        public static void LoadSettings(XmlReader reader)
        {
            // The flag is read first. ReadStartElement consumes an empty element whole, so no
            // entries and no end tag follow it.
            bool empty = reader.IsEmptyElement;
            reader.ReadStartElement(XmlSettingsCategoryName);
            List<CameraAttribute> attributes = new List<CameraAttribute>();
            // The loop ends at the first node that isn't a CameraAttribute element, normally the
            // category's end tag.
            for (CameraAttribute attribute; !empty && (attribute = GetFrom(reader)) != null;)
                attributes.Add(attribute);
            if (!empty)
                reader.ReadEndElement();
            // A new list object is assigned. References taken earlier to the old list keep the old
            // views.
            Attributes = attributes;
        }

        public static void SaveSettings(XmlWriter writer)
        {
            // Writes the views in list order inside one category element, the form LoadSettings
            // reads back.
            writer.WriteStartElement(XmlSettingsCategoryName);
            foreach (CameraAttribute attribute in Attributes)
                attribute.PutTo(writer);
            writer.WriteEndElement();
        }
        #endregion
    }

    /// <summary>
    /// Args for camera attribute changed events
    /// </summary>
    public class CameraAttributeChangedEventArgs : EventArgs {
        public int CameraNum;
        public CameraAttribute CameraAttribute;
        public string TagName;
        public float Value;
        /// <summary>
        /// TagName stays null and Value stays 0 here.
        /// </summary>
        public CameraAttributeChangedEventArgs(int cameraNum, CameraAttribute cameraAttribute) {
            CameraNum = cameraNum;
            CameraAttribute = cameraAttribute;
        }           
        /// <summary>
        /// Only the tag name is set; the attribute stays null and CameraNum and Value stay 0.
        /// </summary>
        public CameraAttributeChangedEventArgs(string tagName) {
            TagName = tagName;
        }
        public CameraAttributeChangedEventArgs(CameraAttribute cameraAttribute, float value) {
            CameraAttribute = cameraAttribute;
            // The tag name is copied once, so a later rename of the attribute doesn't change these
            // args.
            TagName = cameraAttribute.TagName;
            Value = value;
        }
    }
}
