/*
 * Creates plans through Definitions > Plans... and then an angle variable that uses each one,
 * checking the angle's value at one image of the fixture document. NewPlan chooses the plan's
 * kind, presses New and fills the editor that opens; NewVariable, from VariablesDefinitionTests,
 * does the same for a variable. Each test opens its own main window and closes it in finally.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.Application_Forms;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.Document_Forms.PlanDefForms;
using Xunit;
using static Ralralin.Tests.Database.DatabaseWindows;
using static Ralralin.Tests.Forms.VariablesDefinitionTests;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class PlanDefinitionTests
    {
        /// <summary>
        /// Definitions > Plans..., New of a kind: its editor is filled by fill and OK pressed.
        /// </summary>
        static void NewPlan(DocumentForm documentForm, string kind, Action<PlanEditor> fill)
        {
            Item(documentForm.MainMenuStrip, "plansMenuItem").PerformClick();
            Find<ComboBox>(documentForm.PlanDefinitionForm, "kindComboBox").SelectedItem = kind;
            // The New button opens the editor, and Answer hands it to the callback, which fills it
            // and presses OK.
            Answer<PlanEditor>(() => Find<Button>(documentForm.PlanDefinitionForm, "newButton").PerformClick(), editor =>
            {
                fill(editor);
                Find<Button>(editor, "OkButton").PerformClick();
            });
        }

        [Fact]
        public void ANewReferencePlanIsTheOneAnAngleIsProjectedOn()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(Document.DocumentFixture.Build());
                NewPlan(documentForm, CRefPlanPlan.XmlElem_CRefPlanPlan, editor =>
                {
                    Find<TextBox>(editor, "planNameTextBox").Text = "floor";
                    Find<ComboBox>(editor, "controlPerpComboBox").SelectedItem = "Transverse (X, Y)";
                });
                // The plan is found by the name typed into its editor.
                CRefPlanPlan floor = Assert.IsType<CRefPlanPlan>(documentForm.Document.Plans.GetPlanByName("floor"));
                // The Transverse (X, Y) choice is stored as reference plan 2.
                Assert.Equal(2, floor.GetRefPlan());

                // M1 -> M2 (3, 4, 0) in the floor, to its first vector X around its normal Z.
                CVariable angle = NewVariable(documentForm, VariableTypes.kANG1P, "in floor", editor =>
                {
                    // The option box is checked so the angle is projected on a plan, with the
                    // floor as its reference.
                    Find<CheckBox>(editor, "optionCheckBox").Checked = true;
                    Find<ComboBox>(editor, "referenceComboBox").SelectedItem = floor;
                    Find<ComboBox>(editor, "refPlanComboBox").SelectedIndex = 1;
                });
                Assert.Equal("floor", ((CAngleVar)angle).GetProjPlanName());
                Assert.True(angle.Calvar(1, out double value));
                // atan2(4, 3) is about 53.13 degrees, so the expected angle is about -53.13,
                // checked to 4 decimals.
                Assert.Equal(-Math.Atan2(4, 3) * 180 / Math.PI, value, 4);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }

        [Fact]
        public void ANewPlanOfATrajectoryAndAnAxisGivesTheAngleOfASegmentToIt()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(Document.DocumentFixture.Build());
                NewPlan(documentForm, CTrajAndAxisPlan.XmlElem_CTrajAndAxisPlan, editor =>
                {
                    Find<ComboBox>(editor, "planeComboBox").SelectedIndex = 1;
                    Find<ComboBox>(editor, "controlPerpComboBox").SelectedItem = "Z";
                });
                CTrajAndAxisPlan plan = Assert.IsType<CTrajAndAxisPlan>(documentForm.Document.Plans.Single());
                // Plane choice 1 takes its trajectory from M2, and the Z choice is axis 3.
                Assert.Equal("M2", plan.MarkerName);
                Assert.Equal(3, plan.Axis);

                // M2 moves along X: the plan is X, Z; M1 -> M4 (0, 5, 2) leaves it at asin(5 / sqrt(29)).
                CVariable angle = NewVariable(documentForm, VariableTypes.kANGP2, "out of plan", editor =>
                {
                    // Index 3 chooses M4.
                    Find<ComboBox>(editor, "Marker2ComboBox").SelectedIndex = 3;
                    Find<ComboBox>(editor, "planComboBox").SelectedItem = plan;
                });
                Assert.True(angle.Calvar(2, out double value));
                // 5 / sqrt(29) is about 0.928, about 68.2 degrees; only its size is checked, not
                // its sign.
                Assert.Equal(Math.Asin(5 / Math.Sqrt(29)) * 180 / Math.PI, Math.Abs(value), 4);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
