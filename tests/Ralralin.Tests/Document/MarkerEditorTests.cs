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
			var doc = new CDocument("walk") { VideoFrameRate = 100.0 };
			doc.MarkersDef.Add(new Marker(1, "M1") { Index = 0 });
			doc.MarkersDef.Add(new Marker(2, "M2") { Index = 1 });
			var data = new CData3DAccess(doc, 3, 2, 0);
			for (int i = 0; i < 3; i++)
			{
				data.Set3DCoordinatesAtIm(i, 0, new SPoint3D(i, 0, 0));
				data.Set3DCoordinatesAtIm(i, 1, new SPoint3D(i, 5, 2));
			}
			doc.SetData3D(data, 2, 0);
			var y = new CCoor3DVar { VarName = "y", MarkerName = "M1", Axis = 1 };
			doc.RegisterOrReplaceVariable(y);
			using (var editor = new VOneMarkerEditor { Document = doc })
			{
				editor.InitFormWithVariable(y, true);
				var combo = (ComboBox)editor.Controls["MarkerComboBox"];
				Assert.Equal("M1", combo.SelectedItem.ToString());
				combo.SelectedIndex = 1;

				var edited = (CCoor3DVar)editor.EditedVariable;
				edited.InitVar();
				Assert.Equal("M2", edited.MarkerName);
				Assert.True(edited.Calvar(2, out double value));
				Assert.Equal(5.0, value, 6);
			}
		}
	}
}
