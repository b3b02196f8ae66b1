using System;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.VarDefForms;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class EulerSpeedTests
	{
		/// <summary>
		/// A segment turning about the vertical by one degree a frame at 100 Hz (100 degrees a
		/// second): M1 at the origin, M2 at 10 along the turning direction, M3 above M1.
		/// </summary>
		static CDocument TurningSegment()
		{
			var doc = new CDocument("turn") { VideoFrameRate = 100.0 };
			for (short n = 1; n <= 3; n++)
				doc.MarkersDef.Add(new Marker(n, "M" + n) { Index = n - 1 });
			var data = new CData3DAccess(doc, DocumentFixture.Frames, 3, 0);
			for (int i = 0; i < DocumentFixture.Frames; i++)
			{
				double a = (30.0 + i) * Math.PI / 180.0;
				data.Set3DCoordinatesAtIm(i, 0, new SPoint3D(0.0, 0.0, 0.0));
				data.Set3DCoordinatesAtIm(i, 1, new SPoint3D(10.0 * Math.Cos(a), 10.0 * Math.Sin(a), 0.0));
				data.Set3DCoordinatesAtIm(i, 2, new SPoint3D(0.0, 0.0, 10.0));
			}
			doc.SetData3D(data, 3, 0);
			return doc;
		}

		[Fact]
		public void EulerAngleSpeedOfATurningSegment()
		{
			var doc = TurningSegment();
			var v = new CEulerAngSpeedVar { VarName = "psi'", Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", Axis = kEulerAngle.psi };
			doc.RegisterOrReplaceVariable(v);
			v.InitVar();
			Assert.True(v.Calvar(2, out double value));
			Assert.Equal(100.0, value, 1);
		}

		[Fact]
		public void EulerParametersGiveTheAngularSpeed()
		{
			var doc = TurningSegment();
			var v = new CEulerSpeedVar { VarName = "wz", Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", Axis = 2 };
			doc.RegisterOrReplaceVariable(v);
			v.InitVar();
			Assert.True(v.Calvar(2, out double wz));
			Assert.Equal(100.0, wz, 1);
			v.Axis = 0;
			Assert.True(v.Calvar(2, out double wx));
			Assert.Equal(0.0, wx, 2);
		}

		[Fact]
		public void TheEditorSetsTheMarkersAndTheUnit()
		{
			var doc = TurningSegment();
			var v = new CEulerAngSpeedVar { VarName = "psi'", Axis = kEulerAngle.psi };
			doc.RegisterOrReplaceVariable(v);
			using (var editor = new VEulerAngSpeedEditor { Document = doc })
			{
				editor.InitFormWithVariable(v, true);
				var combos = new System.Collections.Generic.List<System.Windows.Forms.ComboBox>();
				Collect(editor, combos);
				foreach (var c in combos)
					if (c.Name.StartsWith("Marker"))
						c.SelectedIndex = c.Name[6] - '1';
					else if (c.Name == "UnitComboBox")
						c.SelectedItem = "rad/s";
				var edited = (CEulerAngSpeedVar)editor.EditedVariable;
				Assert.Equal(new[] { "M1", "M2", "M3" }, new[] { edited.Marker1Name, edited.Marker2Name, edited.Marker3Name });
				edited.InitVar();
				Assert.True(edited.Calvar(2, out double value));
				Assert.Equal(100.0 * Math.PI / 180.0, value, 3);
			}
		}

		static void Collect(System.Windows.Forms.Control parent, System.Collections.Generic.List<System.Windows.Forms.ComboBox> combos)
		{
			foreach (System.Windows.Forms.Control c in parent.Controls)
			{
				if (c is System.Windows.Forms.ComboBox cb)
					combos.Add(cb);
				Collect(c, combos);
			}
		}
	}
}
