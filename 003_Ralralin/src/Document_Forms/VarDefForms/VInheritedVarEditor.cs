/*
 * Edits a CInheritedVar, whose values come from another variable chosen in a list. The list holds
 * BindingSourceItem entries that pair a name with its variable. A binding-list handler keeps the
 * list in step with the variables by adding, removing or rebuilding entries. EndEdit stores the
 * chosen variable and its name on the edited variable.
 */
using Ralralin.DocClasses.Variable_Classes;
using System;
using System.Linq;

namespace Ralralin.Document_Forms.VarDefForms
{
    public partial class VInheritedVarEditor : VariableEditor
    {
        /// <summary>
        /// Set from the optional constructor argument; null when none is given.
        /// </summary>
        private CVariable referenceToInheritedVar;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox VarComboBox;
        private System.Windows.Forms.Label VarLabel;

        public VInheritedVarEditor(CVariable inheritedVar = null)
        {
            InitializeComponent();
            referenceToInheritedVar = inheritedVar;
        }

        public override void InitFormWithVariable(CVariable variable, bool varIsNew)
        {
            base.InitFormWithVariable(variable, varIsNew);
            // The list is filled after the base step, and then the stored base variable is
            // selected.
            FillVariablesComboBox(VarComboBox);
            SetVarComboBox(VarComboBox, (variable as CInheritedVar).BaseVar);
        }

        private void MainContainer_BindingListChanged(object sender, Utility_classes.BindingListChangeEventArgs e)
        {
            try
            {
                CVariable var = e.AffectedObject as CVariable;
                // An added variable is appended at the end, showing its name at that moment.
                if (e.ChangeType == Utility_classes.BindingListChangeType.ItemAdded)
                    VarComboBox.Items.Add(new Utility_classes.BindingSourceItem<CVariable>
                        (var.VarName, var));
                else if (e.ChangeType == Utility_classes.BindingListChangeType.ItemRemoved)
                    for (int i = 0; i < VarComboBox.Items.Count; ++i)
                    {
                        Utility_classes.BindingSourceItem<CVariable> item =
                            VarComboBox.Items[i] as Utility_classes.BindingSourceItem<CVariable>;
                        // Entries are matched by reference, and only the first match is removed.
                        if (item.Item == var)
                        {
                            VarComboBox.Items.RemoveAt(i);
                            break;
                        }
                    }
                else //ItemChanged
                {
                    // The selection is kept as the variable itself, not as its position, so it can
                    // be found again after the list is rebuilt.
                    Utility_classes.BindingSourceItem<CVariable> bsVarItem =
                        VarComboBox.SelectedItem is Utility_classes.BindingSourceItem<CVariable> ?
                        (VarComboBox.SelectedItem as Utility_classes.BindingSourceItem<CVariable>) :
                        null;
                    VarComboBox.Items.Clear();
                    FillVariablesComboBox(VarComboBox);
                    SetVarComboBox(VarComboBox, bsVarItem?.Item);
                }
            }
            catch (Exception exc)
            {
                // Any exception in the handler is shown in a message box and not passed on.
                System.Windows.Forms.MessageBox.Show(exc.Message, "Message", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        protected override void EndEdit()
        {
            // With no selection, both BaseVar and BaseVarName become null.
            base.EndEdit();
            (this.EditedVariable as CInheritedVar).BaseVar = ((VarComboBox.SelectedItem as Utility_classes.BindingSourceItem<CVariable>)?.Item);
            (this.EditedVariable as CInheritedVar).BaseVarName = (this.EditedVariable as CInheritedVar).BaseVar?.VarName;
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
