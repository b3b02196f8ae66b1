using System.Collections;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Plan_classes;

namespace Ralralin.Document_Forms.PlanDefForms
{
	/// <summary>
	/// The document's plans; Edit opens the plan's editor (reference plan, trajectory and axis).
	/// </summary>
	public class PlanDefinition : DocElementsForm
	{
		private readonly Button editButton = new Button { Text = "Edit...", Dock = DockStyle.Bottom };

		public PlanDefinition()
		{
			Text = "Plans";
			editButton.Click += (s, e) =>
			{
				CPlan plan = elementsListBox.SelectedItem as CPlan;
				PlanEditor editor = plan is CRefPlanPlan ? new PRefPlanEditor() : plan is CTrajAndAxisPlan ? (PlanEditor)new PTrajAxisEditor() : null;
				if (editor == null)
					return;
				editor.RegisterDoc(thisDoc);
				editor.InitFormWithPlan(plan, false);
				if (editor.ShowDialog(this) == DialogResult.OK)
					OnElementChanged(plan);
			};
			Controls.Add(editButton);
		}

		protected override IEnumerable GetElements() => thisDoc.Plans;

		protected override void RemoveElement(object element)
		{
			thisDoc.Plans.Remove((CPlan)element);
		}
	}
}
