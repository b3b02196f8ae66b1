using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Plan_classes;


namespace Ralralin.Document_Forms.PlanDefForms
{
	/// <summary>
	/// Base class for all plan editor forms.
	/// Classes that derive from this base class must:
	///	- override the constructor to call <code>InitComponent</code>
	///	- override the method <code>InitFormWithPlan</code> to fill the form according the type of plan.
	///	- override the method <code>EndEdit</code> to fill the plan being edited using the content of the form.
	/// </summary>
	public class PlanEditor : Form, IDocumentForm2
	{
    #region Variables
    // Windows.Forms Designer obligatory var
    private System.Windows.Forms.Label label1;
    protected internal System.Windows.Forms.Button OkButton;

    // controls
    private System.Windows.Forms.TextBox planNameTextBox;

    /// <summary>
    /// The document that contains the plan being edited
    /// </summary>
    protected CDocument thisDoc = null;

    /// <summary>
    /// The plan being edited (or a copy of one).
    /// </summary>
    protected CPlan	oldPlan = null;

    /// <summary>
    /// Copy of <code>oldPlan</code> that is modified by all controls according to actions of the user.
    /// </summary>
    protected CPlan		editPlan = null;

    /// <summary>
    /// Becomes true if the user don't create/edit the plan.
    /// </summary>
    protected bool canceled = false;

    /// <summary>
    /// Becomes true if the plan being edited is a plan created by the user.
    /// </summary>
    protected bool newPlan = false;

    private System.Windows.Forms.Label readingsLabel;
    private System.Windows.Forms.Label label2;
    protected internal System.Windows.Forms.Button CancelBut;

    private System.ComponentModel.Container components = null;
    #endregion

    #region Constructors & destructor
    /// <summary>
    /// Inits the components of the form.
    /// </summary>
    public PlanEditor()
		{
      this.InitComponent();
    }
    /// <summary>
    /// Fill the controls of the form with the informations correspondig to the type of plan. Because each kind of plan has specific parameters, the derived classes muste override this function.
    /// </summary>
    /// <param name="aPlan">the plan corresponding to the type of form</param>
    /// <param name="planIsNew">true if the plan being edited is a plan created by the user.</param>
    public virtual void InitFormWithPlan(CPlan aPlan, bool planIsNew)
    {
      // The controls edit a copy, which OK writes into the plan.
      oldPlan = aPlan;
      editPlan = aPlan.Copy(false);
      newPlan = planIsNew;
      planNameTextBox.Text = aPlan.Name;
    }

    /// <summary>
    /// Registers to the document that contains the plan being edited.
    /// </summary>
    /// <param name="aDoc">the document that contains the plan</param>
    public void RegisterDoc(CDocument aDoc)
		{
			// The document is needed by derived editors to fill their combo boxes; it is also what
			// Document returns.
			thisDoc = aDoc;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			// The components container is disposed only when a document has been registered, so a
			// form that never got RegisterDoc keeps its container undisposed here.
			if (disposing && thisDoc != null)
				if (components != null)
				  components.Dispose();

			base.Dispose( disposing );
		}
    #endregion

    #region Properties
    public IDocument Document
    {
        get
        {
            // Returns null until RegisterDoc has been called.
            return thisDoc;
        }
    }
    #endregion

    #region Private & Protected methods

    /// <summary>
    /// Inits the components of the form.
    /// </summary>
    private void InitComponent()
		{
			// The editor starts in the canceled state; only the hidden cancel button's Click
			// handler or OkButton_Click clear it, so closing the window any other way counts as a
			// cancel.
			canceled = true;
			this.Cursor = Cursors.Arrow;

			// This button is sized 0x0 and hidden, yet its Click is wired to ValidateButton_Click
			// rather than CancelBut_Click, so clicking it commits editPlan into oldPlan.
			CancelBut = new Button();
			CancelBut.Name = "CancelButton";
			CancelBut.Size = new Size(0, 0);
			CancelBut.TabIndex = 1000;
			CancelBut.Hide();

			this.Controls.AddRange(new Control[] {
												  CancelBut
											  });
			// ValidateButton_Click copies editPlan into oldPlan only when both are set, then
			// clears the canceled flag.
			CancelBut.Click += new EventHandler(this.ValidateButton_Click);

			// The plan's name, and OK, which the editors of each kind place under their fields.
			label1 = new Label();
			label1.Location = new Point(8, 8);
			label1.Size = new Size(90, 21);
			label1.Text = "Name";
			planNameTextBox = new TextBox();
			planNameTextBox.Location = new Point(100, 8);
			planNameTextBox.Name = "planNameTextBox";
			planNameTextBox.Size = new Size(160, 21);
			OkButton = new Button();
			OkButton.DialogResult = DialogResult.OK;
			OkButton.Name = "OkButton";
			OkButton.Size = new Size(75, 23);
			OkButton.Text = "OK";
			OkButton.Click += new EventHandler(this.OkButton_Click);
			this.AcceptButton = OkButton;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Controls.AddRange(new Control[] { label1, planNameTextBox, OkButton });
		}

    /// <summary>
    /// Destroys the editable plan object created to handle the plan being edited.
    /// </summary>
    protected void EndDialog()
		{
			 // if "CANCEL" clicked
			if (canceled && editPlan != null)
			{
				// The edit copy is destroyed only on cancel; after a successful validate it is
				// left to the caller, since oldPlan may still reference its contents.
				editPlan.DestroyPlan();
			}
		}
		
    /// <summary>
    /// This function is overriden by derived classes to update the plan being edited with the values from the form.
    /// </summary>
		protected virtual void EndEdit()
		{
			editPlan.Name = planNameTextBox.Text;
		}

    /// <summary>
    /// Validates the editor: the plan being edited is updated with the edited plan.
    /// </summary>
    private void ValidateButton_Click(object sender, EventArgs e)
		{
			// With either plan null nothing is copied, but canceled is still cleared, so EndDialog
			// will not destroy editPlan.
			if (oldPlan != null && editPlan != null)
				oldPlan.UpdatePlanWithAnEditedPlan(editPlan); // update the plan being edited
      
			canceled = false; // defaults to save
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			canceled = false;

			// The form's fields go into the edited copy, and the copy into the plan.
			this.EndEdit();
			this.ValidateButton_Click(sender, e);
			this.EndDialog();
		}

		private void CancelBut_Click(object sender, EventArgs e)
		{
			canceled = true;

			this.EndDialog();
		}

		private void PlanEditor_Closing(object sender, CancelEventArgs e)
		{
		}
    #endregion
  }

  /// <summary>
  /// This class inherits from PlanEditor. This class provides a dialog to edit perpendicular plans from a designated axis.
  /// </summary>
  public class PPerpendToAxisEditor : PlanEditor
  {
    #region Designer variables
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.ComboBox AnglecomboBox;
    private System.Windows.Forms.ComboBox PulleymComboBox;
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    #region Constructor & Initialization
    public PPerpendToAxisEditor()
		{
			// Calls this class's own private InitComponent; the base constructor has already added
			// the hidden cancel button before this runs.
			this.InitComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			}
			base.Dispose( disposing );
		}

    #endregion

    #region Methods to fill the form and update the plan

    /// <summary>
    /// Fill the controls of the form with the informations corresponding to the type of plan.
    /// </summary>
    /// <param name="aPlan">the plan corresponding to the type of form</param>
    /// <param name="planIsNew">true if the plan being edited is a plan created by the user.</param>
		public override void InitFormWithPlan(CPlan aPlan, bool planIsNew)
		{
		}

    /// <summary>
    /// Updates the plan being edited with the values from the form.
    /// </summary>
    protected override void EndEdit()
    {
    }
    private void InitComponent()
		{
    }
    #endregion
  }

  /// <summary>
  /// This class inherits from PlanEditor. This class provides a dialog to edit a reference plan.
  /// </summary>
  public class PRefPlanEditor : PlanEditor
  {
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.ComboBox controlPerpComboBox;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public PRefPlanEditor()
		{
			this.InitComponent();
    }
    
     private void InitComponent()
		{
			// The laboratory plane, indexed by the plan's refPlan.
			label4 = new Label();
			label4.Location = new Point(8, 35);
			label4.Size = new Size(90, 21);
			label4.Text = "Plane";
			controlPerpComboBox = new ComboBox();
			controlPerpComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			controlPerpComboBox.Location = new Point(100, 35);
			controlPerpComboBox.Name = "controlPerpComboBox";
			controlPerpComboBox.Size = new Size(160, 21);
			controlPerpComboBox.Items.AddRange(new object[] { "Sagittal (X, Z)", "Frontal (Y, Z)", "Transverse (X, Y)" });
			OkButton.Location = new Point(185, 66);
			this.ClientSize = new Size(270, 97);
			this.Text = "Reference plan";
			this.Controls.AddRange(new Control[] { label4, controlPerpComboBox });
    }
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			}
			base.Dispose( disposing );
		}
    /// <summary>
    /// When initializes the form, fill the axis combo box.
      /// This function overides the generic interface of editors.
    /// </summary>
		public override void InitFormWithPlan(CPlan aPlan, bool planIsNew)
		{
			base.InitFormWithPlan(aPlan, planIsNew);
			controlPerpComboBox.SelectedIndex = Math.Min(2, ((CRefPlanPlan)editPlan).GetRefPlan());
		}

		protected override void EndEdit()
		{
			base.EndEdit();
			((CRefPlanPlan)editPlan).SetRefPlan(Math.Max(0, controlPerpComboBox.SelectedIndex));
    }
  }

  /// <summary>
  /// This class inherits from PlanEditor. This class provides a dialog to edit the trajectography plan.
  /// </summary>
  public class PTrajAxisEditor : PlanEditor
  {
    private System.Windows.Forms.ComboBox planeComboBox;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox controlPerpComboBox;
    private System.Windows.Forms.Label label3;

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    public PTrajAxisEditor()
		{
			// The base constructor runs first, so the hidden cancel button is already in Controls
			// when this form's controls are created.
			this.InitComponent();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
			}
			base.Dispose( disposing );
		}
    
		private void InitComponent()
		{
			// The marker whose trajectory gives the first vector, and the laboratory axis the second.
			label2 = new Label();
			label2.Location = new Point(8, 35);
			label2.Size = new Size(90, 21);
			label2.Text = "Marker";
			planeComboBox = new ComboBox();
			planeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			planeComboBox.Location = new Point(100, 35);
			planeComboBox.Name = "planeComboBox";
			planeComboBox.Size = new Size(160, 21);
			label3 = new Label();
			label3.Location = new Point(8, 62);
			label3.Size = new Size(90, 21);
			label3.Text = "Axis";
			controlPerpComboBox = new ComboBox();
			controlPerpComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			controlPerpComboBox.Location = new Point(100, 62);
			controlPerpComboBox.Name = "controlPerpComboBox";
			controlPerpComboBox.Size = new Size(160, 21);
			controlPerpComboBox.Items.AddRange(new object[] { "X", "Y", "Z" });
			OkButton.Location = new Point(185, 93);
			this.ClientSize = new Size(270, 124);
			this.Text = "Trajectory and axis plan";
			this.Controls.AddRange(new Control[] { label2, planeComboBox, label3, controlPerpComboBox });
    }
		/// <summary>
    /// When initializes the form, fill the plane combo box.
      /// This function overides the generic interface of editors.
    /// </summary>
		public override void InitFormWithPlan(CPlan aPlan, bool planIsNew)
		{
			base.InitFormWithPlan(aPlan, planIsNew);
			CTrajAndAxisPlan plan = (CTrajAndAxisPlan)editPlan;
			planeComboBox.Items.Clear();
			foreach (DocClasses.Markers_Classes.Marker m in thisDoc.MarkersDef)
			{
				planeComboBox.Items.Add(m);
				if (m.Name == plan.MarkerName)
					planeComboBox.SelectedItem = m;
			}
			// Axis 1, 2, 3: X, Y, Z; a new plan stands on the vertical.
			controlPerpComboBox.SelectedIndex = plan.Axis >= 1 && plan.Axis <= 3 ? plan.Axis - 1 : 2;
		}

		protected override void EndEdit()
		{
			base.EndEdit();
			CTrajAndAxisPlan plan = (CTrajAndAxisPlan)editPlan;
			plan.MarkerName = (planeComboBox.SelectedItem as DocClasses.Markers_Classes.Marker)?.Name;
			plan.Axis = (short)(controlPerpComboBox.SelectedIndex + 1);
			plan.Document = thisDoc;
			plan.InitPlan();
		}
  }
}
