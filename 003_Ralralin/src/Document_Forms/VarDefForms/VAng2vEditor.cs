/*
 * Extends the angle editor with a second segment from Marker3 to Marker4. Loading fills both lists
 * from the document's markers and selects the variable's named ones. Ending the edit stores the
 * selected names after the base editor has stored the first segment, the unit and the plan.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	public class VAng2vEditor : VAngleEditor
	{
		private IContainer components;

		protected ComboBox Marker3ComboBox;

		protected ComboBox Marker4ComboBox;

		private Label marker3Label;

		private Label marker4Label;

		protected Label Segment2Label;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAng2vEditor()
		{
			InitializeComponent();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			// The base call comes first: it sets the document when none was set, before these
			// lists are filled.
			base.InitFormWithVariable(aVariable, varIsNew);
			CAng2vVar angle = (CAng2vVar)aVariable;
			FillMarkersComboBox(Marker3ComboBox);
			FillMarkersComboBox(Marker4ComboBox);
			SetMarkerComboBox(Marker3ComboBox, angle.Marker3Name);
			SetMarkerComboBox(Marker4ComboBox, angle.Marker4Name);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
			base.EndEdit();
			CAng2vVar angle = (CAng2vVar)variable;
			// With no marker selected, a null name is passed.
			angle.SetMarker3Name((Marker3ComboBox.SelectedItem as Marker)?.Name);
			angle.SetMarker4Name((Marker4ComboBox.SelectedItem as Marker)?.Name);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Rows start at 138, the height of the base editor, so they sit below its controls;
		/// Marker4 is shown above Marker3.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.marker4Label = new Label();
			this.Marker4ComboBox = new ComboBox();
			this.marker3Label = new Label();
			this.Marker3ComboBox = new ComboBox();
			this.Segment2Label = new Label();
			this.SuspendLayout();
			// The second segment, Marker3 to Marker4, as the first one above.
			this.marker4Label.Location = new System.Drawing.Point(3, 138);
			this.marker4Label.Name = "marker4Label";
			this.marker4Label.Size = new System.Drawing.Size(100, 21);
			this.marker4Label.Text = "Marker4";
			this.marker4Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Marker4ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Marker4ComboBox.Location = new System.Drawing.Point(110, 138);
			this.Marker4ComboBox.Name = "Marker4ComboBox";
			this.Marker4ComboBox.Size = new System.Drawing.Size(155, 21);
			this.marker3Label.Location = new System.Drawing.Point(3, 165);
			this.marker3Label.Name = "marker3Label";
			this.marker3Label.Size = new System.Drawing.Size(100, 21);
			this.marker3Label.Text = "Marker3";
			this.marker3Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Marker3ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Marker3ComboBox.Location = new System.Drawing.Point(110, 165);
			this.Marker3ComboBox.Name = "Marker3ComboBox";
			this.Marker3ComboBox.Size = new System.Drawing.Size(155, 21);
			this.Segment2Label.Location = new System.Drawing.Point(3, 192);
			this.Segment2Label.Name = "Segment2Label";
			this.Segment2Label.Size = new System.Drawing.Size(100, 21);
			this.Segment2Label.Text = "Segment2";
			this.Segment2Label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Controls.Add(this.marker4Label);
			this.Controls.Add(this.Marker4ComboBox);
			this.Controls.Add(this.marker3Label);
			this.Controls.Add(this.Marker3ComboBox);
			this.Controls.Add(this.Segment2Label);
			this.Name = "VAng2vEditor";
			this.Size = new System.Drawing.Size(290, 219);
			this.ResumeLayout(false);
		}
	}
}
