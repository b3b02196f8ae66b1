using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// Editor for a variable that combines two variables with an operator
	/// </summary>
	public class VTwoVarCombiEditor : VariableEditor
	{
		private System.ComponentModel.IContainer components;
		protected ComboBox OperatorComboBox;
        private ComboBox FirstVariableComboBox;
		private ComboBox SecondVariableComboBox;
		private Label EqualLabel;
        private EventHandler<BindingListChangeEventArgs> firstVariableChangedHandler;

		//---workaround constructor for pocket pc form designer
		public VTwoVarCombiEditor() :	base ()	{ InitializeComponent(); }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
            this.OperatorComboBox = new System.Windows.Forms.ComboBox();
            this.FirstVariableComboBox = new System.Windows.Forms.ComboBox();
            this.SecondVariableComboBox = new System.Windows.Forms.ComboBox();
            this.EqualLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // OperatorComboBox
            // 
            this.OperatorComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.OperatorComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OperatorComboBox.Location = new System.Drawing.Point(8, 53);
            this.OperatorComboBox.Name = "OperatorComboBox";
            this.OperatorComboBox.Size = new System.Drawing.Size(570, 21);
            this.OperatorComboBox.Sorted = true;
            this.OperatorComboBox.TabIndex = 3;
            // 
            // FirstVariableComboBox
            // 
            this.FirstVariableComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.FirstVariableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstVariableComboBox.Location = new System.Drawing.Point(10, 12);
            this.FirstVariableComboBox.Name = "FirstVariableComboBox";
            this.FirstVariableComboBox.Size = new System.Drawing.Size(568, 21);
            this.FirstVariableComboBox.Sorted = true;
            this.FirstVariableComboBox.TabIndex = 2;
            this.firstVariableChangedHandler = new System.EventHandler<BindingListChangeEventArgs>(this.FirstVariableComboBox_SelectedIndexChanged);
            this.FirstVariableComboBox.SelectedIndexChanged += (sender, e) => this.firstVariableChangedHandler?.Invoke(sender, null);
            // 
            // SecondVariableComboBox
            // 
            this.SecondVariableComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SecondVariableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondVariableComboBox.Location = new System.Drawing.Point(8, 93);
            this.SecondVariableComboBox.Name = "SecondVariableComboBox";
            this.SecondVariableComboBox.Size = new System.Drawing.Size(570, 21);
            this.SecondVariableComboBox.Sorted = true;
            this.SecondVariableComboBox.TabIndex = 4;
            // 
            // EqualLabel
            // 
            this.EqualLabel.AutoSize = true;
            this.EqualLabel.Location = new System.Drawing.Point(584, 65);
            this.EqualLabel.Name = "EqualLabel";
            this.EqualLabel.Size = new System.Drawing.Size(13, 13);
            this.EqualLabel.TabIndex = 9;
            this.EqualLabel.Text = "=";
            // 
            // VTwoVarCombiEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.EqualLabel);
            this.Controls.Add(this.SecondVariableComboBox);
            this.Controls.Add(this.OperatorComboBox);
            this.Controls.Add(this.FirstVariableComboBox);
            this.Name = "VTwoVarCombiEditor";
            this.Size = new System.Drawing.Size(590, 131);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing ){

				if(components != null){
					components.Dispose();
				}
                this.firstVariableChangedHandler = null;
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Fills the operator and both variable lists from the document; a new variable first gets
		/// a unique default name.
		/// </summary>
		public override  void InitFormWithVariable(CVariable aVariable, bool varIsNew)
	{
		if (varIsNew)
		{
			aVariable.VarName = "combi var";
			this.document.Variables.ValidVarName(aVariable);
			//--we only need to set the new var name the first time the var is added
		}
		// The base call needs the document, so the document checks below come after it.
		base.InitFormWithVariable(aVariable, varIsNew);

		// Two variables are needed to combine; with fewer, the dialog result is set to Cancel and
		// nothing else is filled.
		if (this.document.Variables.Count <2)
		{
			Form form = this.FindForm();
			if (form != null)
				form.DialogResult = DialogResult.Cancel;
            return;
		}
		CTwoVarCombiVar cVarVar = aVariable as CTwoVarCombiVar;
        OperatorComboBox.Items.Clear();
        OperatorComboBox.Items.AddRange(Enum.GetNames(typeof(kInterVarOp)));
		// Falls back to the first operator when the variable's operator text matches no item.
		int opId = 0;
		for (int id = 0; id<OperatorComboBox.Items.Count; id++)
		{
			string item = (string)OperatorComboBox.Items[id];
            if (cVarVar.GetOperand().ToString() == item)
			{
                opId = id;
				break;
			}

		}
		this.OperatorComboBox.SelectedIndex = opId;
        FirstVariableComboBox.Items.Clear();
		IEnumerable<CVariable> varlist = this.document.Variables;
		foreach (CVariable tempVar in varlist)
		{
            FirstVariableComboBox.Items.Add(tempVar);
		}
		// The second list can only be filtered once the first variable is known; it holds only
		// variables with the same data type as the first.
		if (!string.IsNullOrEmpty(cVarVar.VarName1))
		{
			CVariable var1 = this.document.Variables.GetVarByName(cVarVar.VarName1);
            this.FirstVariableComboBox.SelectedItem = var1;
			//---cannot select the second combo box before the first one is known and the var combo box is filled
			SecondVariableComboBox.Items.Clear();
			foreach (CVariable tempVar in FirstVariableComboBox.Items)
			{
				if (tempVar.GetUnitBaseName() == var1.GetUnitBaseName())
					SecondVariableComboBox.Items.Add(tempVar);
			}
		}
		else
			this.FirstVariableComboBox.SelectedIndex = 0;
		// An empty second name selects index 0, so the second list must not be empty at this
		// point.
		if (!string.IsNullOrEmpty(cVarVar.VarName2))
		{
			CVariable var2 = this.document.Variables.GetVarByName(cVarVar.VarName2);
			this.SecondVariableComboBox.SelectedItem = var2;
		}
		else
			this.SecondVariableComboBox.SelectedIndex = 0;
	}

		/// <summary>
		/// Refills the second list with variables whose data type matches the newly chosen first
		/// variable, then selects the first match if any.
		/// </summary>
		void FirstVariableComboBox_SelectedIndexChanged(object sender, BindingListChangeEventArgs e)
	{
		CVariable var1 = (CVariable)this.FirstVariableComboBox.SelectedItem;
		SecondVariableComboBox.Items.Clear();
		foreach (CVariable var in this.FirstVariableComboBox.Items)
		{
            string type = var.GetUnitBaseName();
			if (type == var1.GetUnitBaseName())
				SecondVariableComboBox.Items.Add(var);
		}
		if (this.SecondVariableComboBox.Items.Count >0)
			this.SecondVariableComboBox.SelectedIndex = 0;
	}

		/// <summary>
		/// Reads the operator back from its display text, so the combo items must equal the enum
		/// names exactly.
		/// </summary>
		protected override void EndEdit()
		{
			CVariable var1 = (CVariable)this.FirstVariableComboBox.SelectedItem;
			CVariable var2 = (CVariable)this.SecondVariableComboBox.SelectedItem;
			//---initialize an operator string
            kInterVarOp theOp = 
                (kInterVarOp) Enum.Parse(typeof(kInterVarOp),(string)this.OperatorComboBox.SelectedItem);
            CTwoVarCombiVar combiVar = (CTwoVarCombiVar)this.variable;
            combiVar.VarName1 = var1.name;
            combiVar.VarName2 = var2.name;
            combiVar.Variable1 = var1;
            combiVar.Variable2 = var2;
            combiVar.SetOperand(theOp);
				base.EndEdit();

		}

	}
}
