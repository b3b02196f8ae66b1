/*
 * Edits an analog variable bound to one of the document's channels. The user picks the channel,
 * then the name: the channel's own, one from a names list read from a text file, a muscle picked
 * on the tool strip, or the name field. The unit is either the channel's or a typed one.
 * InitFormWithVariable fills the controls with the updating flag set, so the events they raise are
 * ignored, then UpdateControls derives VarName and the unit text from the choices. Each later user
 * change goes through OnControlChanged, which reruns UpdateControls and reports the change, and
 * EndEdit writes the choices back through the virtual DoEndEdit.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;
using IxlaLix;

namespace Ralralin.Document_Forms.VarDefForms
{
	public class VAnalogEditor : VariableEditor
	{
		private IContainer components;

		protected TextBox unitTextBox;

		private Label unitLabel;

		protected CheckBox SameUnitAsChannelCheckBox;

		protected ComboBox NameListComboBox;

		protected RadioButton SelectedNameRadioBut;

		protected RadioButton SameAsChannelRadioBut;

		protected RadioButton NameFieldRadioBut;

		protected ComboBox ChannelComboBox;

		protected Label ChannelLabel;

		private MuscleSelectorToolStrip muscleSelectorToolStrip;

		/// <summary>
		/// Set while InitFormWithVariable loads the variable into the controls, so the events this
		/// raises neither rewrite the name and unit nor report an edit.
		/// </summary>
		private bool updating;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				components?.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Lays the controls out as rows from 3 to 129 down. Every choice control's change event
		/// funnels into OnControlChanged; the unit text and the muscle strip have handlers of their
		/// own.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			this.ChannelLabel = new Label();
			this.ChannelComboBox = new ComboBox();
			this.SameAsChannelRadioBut = new RadioButton();
			this.SelectedNameRadioBut = new RadioButton();
			this.NameListComboBox = new ComboBox();
			this.muscleSelectorToolStrip = new MuscleSelectorToolStrip();
			this.NameFieldRadioBut = new RadioButton();
			this.SameUnitAsChannelCheckBox = new CheckBox();
			this.unitLabel = new Label();
			this.unitTextBox = new TextBox();
			this.SuspendLayout();
			this.ChannelLabel.Location = new System.Drawing.Point(3, 3);
			this.ChannelLabel.Name = "ChannelLabel";
			this.ChannelLabel.Size = new System.Drawing.Size(100, 21);
			this.ChannelLabel.Text = "Channel";
			this.ChannelComboBox.Location = new System.Drawing.Point(110, 3);
			this.ChannelComboBox.Name = "ChannelComboBox";
			this.ChannelComboBox.Size = new System.Drawing.Size(155, 21);
			this.ChannelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.ChannelComboBox.DisplayMember = "Name";
			this.ChannelComboBox.SelectedIndexChanged += new EventHandler(this.ChannelComboBox_SelectedIndexChanged);
			this.SameAsChannelRadioBut.Location = new System.Drawing.Point(3, 30);
			this.SameAsChannelRadioBut.Name = "SameAsChannelRadioBut";
			this.SameAsChannelRadioBut.Size = new System.Drawing.Size(200, 21);
			this.SameAsChannelRadioBut.Text = "Name of the channel";
			this.SameAsChannelRadioBut.CheckedChanged += new EventHandler(this.SameAsChannelRadioBut_CheckedChanged);
			this.SelectedNameRadioBut.Location = new System.Drawing.Point(3, 54);
			this.SelectedNameRadioBut.Name = "SelectedNameRadioBut";
			this.SelectedNameRadioBut.Size = new System.Drawing.Size(104, 21);
			this.SelectedNameRadioBut.Text = "List name";
			this.SelectedNameRadioBut.CheckedChanged += new EventHandler(this.SelectedNameRadioBut_CheckedChanged);
			this.NameListComboBox.Location = new System.Drawing.Point(110, 54);
			this.NameListComboBox.Name = "NameListComboBox";
			this.NameListComboBox.Size = new System.Drawing.Size(155, 21);
			this.NameListComboBox.SelectedIndexChanged += new EventHandler(this.NameListComboBox_SelectedIndexChanged);
			this.muscleSelectorToolStrip.AutoSize = false;
			this.muscleSelectorToolStrip.Location = new System.Drawing.Point(268, 48);
			this.muscleSelectorToolStrip.Name = "muscleSelectorToolStrip";
			this.muscleSelectorToolStrip.Size = new System.Drawing.Size(40, 36);
			this.muscleSelectorToolStrip.ElementHitted += new ElementHittedEventHandler(this.MuscleSelector_ElementHitted);
			this.NameFieldRadioBut.Location = new System.Drawing.Point(3, 78);
			this.NameFieldRadioBut.Name = "NameFieldRadioBut";
			this.NameFieldRadioBut.Size = new System.Drawing.Size(200, 21);
			this.NameFieldRadioBut.Text = "Name field";
			this.NameFieldRadioBut.CheckedChanged += new EventHandler(this.NameFieldRadioBut_CheckedChanged);
			this.SameUnitAsChannelCheckBox.Location = new System.Drawing.Point(3, 105);
			this.SameUnitAsChannelCheckBox.Name = "SameUnitAsChannelCheckBox";
			this.SameUnitAsChannelCheckBox.Size = new System.Drawing.Size(200, 21);
			this.SameUnitAsChannelCheckBox.Text = "Unit of the channel";
			this.SameUnitAsChannelCheckBox.CheckedChanged += new EventHandler(this.SameUnitAsChannelCheckBox_CheckedChanged);
			this.unitLabel.Location = new System.Drawing.Point(3, 129);
			this.unitLabel.Name = "unitLabel";
			this.unitLabel.Size = new System.Drawing.Size(100, 21);
			this.unitLabel.Text = "Unit";
			this.unitTextBox.Location = new System.Drawing.Point(110, 129);
			this.unitTextBox.Name = "unitTextBox";
			this.unitTextBox.Size = new System.Drawing.Size(155, 21);
			this.unitTextBox.TextChanged += new EventHandler(this.UnitTextBox_TextChanged);
			this.Controls.AddRange(new Control[] { this.ChannelLabel, this.ChannelComboBox, this.SameAsChannelRadioBut, this.SelectedNameRadioBut,
				this.NameListComboBox, this.muscleSelectorToolStrip, this.NameFieldRadioBut, this.SameUnitAsChannelCheckBox, this.unitLabel, this.unitTextBox });
			this.Name = "VAnalogEditor";
			this.Size = new System.Drawing.Size(320, 156);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public VAnalogEditor()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Runs after loading, on each user change and before saving, so the name and unit match
		/// the choices when DoEndEdit writes the variable.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateControls()
		{
			// The name follows the naming chosen, and the unit the channel unless a unit of its own
			// is typed.
			NameListComboBox.Enabled = SelectedNameRadioBut.Checked;
			unitTextBox.Enabled = !SameUnitAsChannelCheckBox.Checked;
			CADChannel channel = ChannelComboBox.SelectedItem as CADChannel;
			// With the channel naming but no channel selected, or the list naming with an empty
			// text, VarName keeps its value; the name field choice never changes it here.
			if (SameAsChannelRadioBut.Checked && channel != null)
				VarName = channel.Name;
			else if (SelectedNameRadioBut.Checked && NameListComboBox.Text != "")
				VarName = NameListComboBox.Text;
			// When the unit is not the channel's, the typed text is left untouched.
			if (SameUnitAsChannelCheckBox.Checked && channel != null)
				unitTextBox.Text = channel.Unit;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string[] GetVarNameList()
		{
			return UTGeneral.ReadTextFileToListOfStrings(VarNamesListFileName).ToArray();
		}

		public static string VarNamesListFileName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void InitFormWithVariable(CVariable aVariable, bool varIsNew)
		{
			// The document is taken from the variable when none was set, since the channel list
			// below is built from it.
			if (document == null)
				document = aVariable?.Document as CDocument;
			base.InitFormWithVariable(aVariable, varIsNew);
			// Subclasses can override this cast to hand over a variable of their own type.
			CADDataVar theVariable = DoInitFormWithVariable_1(aVariable);
			// Until updating is cleared, the events fired by filling the controls do not call
			// UpdateControls or NotifyFormChange, so opening the editor reports no change.
			updating = true;
			DoInitChannelComboBox(theVariable);
			NameListComboBox.Items.Clear();
			NameListComboBox.Items.AddRange(GetVarNameList());
			// A variable not named after its channel reopens with the name field chosen; the list
			// naming is not set from the variable.
			SameAsChannelRadioBut.Checked = theVariable.SameNameAsChannel;
			NameFieldRadioBut.Checked = !theVariable.SameNameAsChannel;
			SameUnitAsChannelCheckBox.Checked = theVariable.SameUnitAsChannel;
			// When the unit follows the channel, the text shows the selected channel's unit, or
			// nothing if no channel is selected; otherwise it shows the variable's own unit.
			unitTextBox.Text = theVariable.SameUnitAsChannel ? (ChannelComboBox.SelectedItem as CADChannel)?.Unit : theVariable.Unit;
			updating = false;
			// Run once the events are unblocked, so the name and unit match the loaded choices.
			UpdateControls();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual CADDataVar DoInitFormWithVariable_1(CVariable aVariable)
		{
			// A variable that is not a CADDataVar makes this cast throw InvalidCastException.
			return (CADDataVar)aVariable;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void DoInitChannelComboBox(CADDataVar theVariable)
		{
			// The document's channels; a variable without one starts on the first.
			ChannelComboBox.Items.Clear();
			if (document != null)
				foreach (CADChannel channel in document.ChanelTab)
					ChannelComboBox.Items.Add(channel);
			// The items were just cleared, so a channel that is not in the list leaves no
			// selection and the next line falls back to the first channel; with no document the
			// list stays empty and nothing is selected.
			ChannelComboBox.SelectedItem = theVariable.GetChannel();
			if (ChannelComboBox.SelectedIndex < 0 && ChannelComboBox.Items.Count > 0)
				ChannelComboBox.SelectedIndex = 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void EndEdit()
		{
			// The variable's channel, naming and unit are set before the base editor's end of edit
			// runs.
			DoEndEdit();
			base.EndEdit();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void DoEndEdit()
		{
			CADDataVar theVariable = (CADDataVar)variable;
			// Refreshes VarName and the channel's unit text before they are stored.
			UpdateControls();
			if (ChannelComboBox.SelectedItem is CADChannel channel)
				theVariable.ChannelNumber = (short)channel.ChannelNum;
			theVariable.SameNameAsChannel = SameAsChannelRadioBut.Checked;
			theVariable.SameUnitAsChannel = SameUnitAsChannelCheckBox.Checked;
			// A unit that follows the channel is not written into the variable's Unit, which keeps
			// its earlier value.
			if (!theVariable.SameUnitAsChannel)
				theVariable.Unit = unitTextBox.Text;
		}

		/// <summary>
		/// A control changed by the user: the name and unit follow it, and the change is told.
		/// </summary>
		private void OnControlChanged()
		{
			// Events raised while the variable is being loaded are ignored.
			if (updating)
				return;
			UpdateControls();
			NotifyFormChange();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SameUnitAsChannelCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			OnControlChanged();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NameListComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnControlChanged();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SelectedNameRadioBut_CheckedChanged(object sender, EventArgs e)
		{
			OnControlChanged();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SameAsChannelRadioBut_CheckedChanged(object sender, EventArgs e)
		{
			OnControlChanged();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void NameFieldRadioBut_CheckedChanged(object sender, EventArgs e)
		{
			OnControlChanged();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ChannelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			OnControlChanged();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UnitTextBox_TextChanged(object sender, EventArgs e)
		{
			// Typing a unit affects no other control, so the change is only reported.
			if (!updating)
				NotifyFormChange();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void MuscleSelector_ElementHitted(object sender, ElementHittedEventArgs e)
		{
			// The muscle clicked names the variable, as a name of the list.
			NameListComboBox.Text = e.ElementHitted.Name;
			// Checking the list naming fires CheckedChanged, which runs UpdateControls and copies
			// the list text into VarName; the assignment below also covers a button that was
			// already checked, where no event fires.
			SelectedNameRadioBut.Checked = true;
			VarName = e.ElementHitted.Name;
			NotifyFormChange();
		}
	}
}
