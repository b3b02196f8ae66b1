/*
 * Checks that lists of variables, plans and graphs built on the shared fixture document survive a
 * save and reload, comparing what comes back item by item and in order rather than by reference.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralralin.DocClasses.Graph_Classes;
using Ralralin.DocClasses.Plan_classes;
using Ralralin.DocClasses.Variable_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class DocumentListsTests
	{
		static void AssertSameVariables(CVarArray expected, CVarArray actual)
		{
			Assert.Equal(expected.Count, actual.Count);
			for (int i = 0; i < expected.Count; i++)
			{
				Assert.Equal(expected[i].GetType(), actual[i].GetType());
				Assert.Equal(expected[i].VarName, actual[i].VarName);
				// Both sides are initialised before computing; only the reloaded variable must
				// succeed at frame 2, and the two values must agree to 6 decimal places.
				expected[i].InitVar();
				actual[i].InitVar();
				Assert.True(actual[i].Calvar(2, out double value));
				expected[i].Calvar(2, out double expectedValue);
				Assert.Equal(expectedValue, value, 6);
			}
		}

		/// <summary>
		/// Three variables of different kinds, so type as well as name must survive the round trip;
		/// the distance from M1 (i, 0, 0) to M3 (i, 0, 2) is 2 at every frame.
		/// </summary>
		static CVarArray SomeVariables(Ralralin.DocClasses.CDocument doc)
		{
			var list = new CVarArray(doc);
			list.Add(new CDistanceVar { Document = doc, VarName = "d13", Marker1Name = "M1", Marker2Name = "M3" });
			list.Add(new CCoor3DVar { Document = doc, VarName = "y2", MarkerName = "M2", Axis = 1 });
			list.Add(new CAng2vVar { Document = doc, VarName = "a2v", Marker1Name = "M1", Marker2Name = "M2", Marker3Name = "M3", Marker4Name = "M4" });
			return list;
		}

		[Fact]
		public void VariablesListComesBackFromBinaryAndTextXml()
		{
			var doc = DocumentFixture.Build();
			var list = SomeVariables(doc);

			var fromBinary = new CVarArray(doc);
			Assert.True(fromBinary.LoadFromXml(list.ToXmlBinary()));
			AssertSameVariables(list, fromBinary);

			// The text form goes to a temporary file that is deleted even when an assertion fails.
			string file = Path.GetTempFileName();
			try
			{
				list.SaveXml(file);
				var fromText = new CVarArray(doc);
				fromText.LoadFromXml(file);
				AssertSameVariables(list, fromText);
			}
			finally
			{
				File.Delete(file);
			}
		}

		[Fact]
		public void PlansListComesBackFromBinaryXml()
		{
			var doc = DocumentFixture.Build();
			var plans = new CPlanArray();
			plans.Add(new CPlan(doc) { Name = "p1", Marker1 = 1, Marker2 = 3, Marker3 = 4 });
			var refPlan = new CRefPlanPlan { Name = "frontal" };
			refPlan.SetRefPlan(1);
			plans.Add(refPlan);

			var loaded = new CPlanArray();
			Assert.True(loaded.LoadFromXml(plans.ToXmlBinary(), doc));

			Assert.Equal(2, loaded.Count);
			for (int i = 0; i < plans.Count; i++)
			{
				Assert.Equal(plans[i].Name, loaded[i].Name);
				// Names and IsPlansEqual are compared index by index, so loading must keep the
				// list order.
				Assert.True(plans[i].IsPlansEqual(loaded[i]));
			}
		}

		[Fact]
		public void GraphsListComesBackWithItsVariables()
		{
			var doc = DocumentFixture.Build();
			foreach (var v in SomeVariables(doc))
				doc.RegisterOrReplaceVariable(v);
			var graphs = new CGraphArray();
			// The first two registered variables, d13 and y2, go into the graph; the two flags
			// come back as SameScale true and SameYAxis false.
			graphs.CreateMultiVarGraph(doc, doc.Variables.Take(2).ToList(), true, false, "G1");

			var loaded = new CGraphArray();
			Assert.True(loaded.LoadFromXml(graphs.ToXmlBinary(), doc));

			var graph = Assert.IsType<CMultiVarGraph>(Assert.Single(loaded));
			Assert.Equal("G1", graph.Name);
			Assert.Equal(new[] { "d13", "y2" }, graph.GetVarNamesUsed());
			Assert.True(graph.SameScale);
			Assert.False(graph.SameYAxis);
		}

		[Fact]
		public void ACopiedForcePlateVariableComesBackOnItsPlate()
		{
			var doc = DocumentFixture.Build();
			doc.ForcePlates.Add(new Ralralin.DocClasses.AD_Classes.CForcePlate(doc, 1));
			doc.ForcePlates.Add(new Ralralin.DocClasses.AD_Classes.CForcePlate(doc, 2));
			var fz = new CForcePFVar { Document = doc, VarName = "Fz" };
			// The variable is set to the second of two plates and only a copy goes into the list,
			// so the plate number must survive both the copy and the reload.
			fz.SetNumberOfFP(2);
			var list = new CVarArray(doc);
			list.Add(fz.Copy());

			var loaded = new CVarArray(doc);
			Assert.True(loaded.LoadFromXml(list.ToXmlBinary()));

			Assert.Equal(2, ((CForcePlateVar)Assert.Single(loaded)).GetNumberOfFP());
		}
	}
}
