/*
 * Opens the one-marker variable editor on a Y coordinate of marker M1 registered in a fixture
 * document. It checks that the marker list shows M1, then picks the fourth entry. The edited
 * variable must then be a coordinate of M4 whose value at image 2 is 5, to six decimals.
 */
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.VarDefForms;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class MarkerEditorTests
	{
		[Fact]
		public void TheOneMarkerEditorMakesACoordinateOfTheChosenMarker()
		{
			CDocument doc = DocumentFixture.Build();
			var y = new CCoor3DVar { VarName = "y", MarkerName = "M1", Axis = 1 };
			doc.RegisterOrReplaceVariable(y);
			using (var editor = new VOneMarkerEditor { Document = doc })
			{
				editor.InitFormWithVariable(y, true);
				var combo = (ComboBox)editor.Controls["MarkerComboBox"];
				Assert.Equal("M1", combo.SelectedItem.ToString());
				combo.SelectedIndex = 3;

				var edited = (CCoor3DVar)editor.EditedVariable;
				edited.InitVar();
				Assert.Equal("M4", edited.MarkerName);
				Assert.True(edited.Calvar(2, out double value));
				Assert.Equal(5.0, value, 6);
			}
		}
	}
}
