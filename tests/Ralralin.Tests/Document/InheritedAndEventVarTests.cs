/*
 * Tests variables whose values come from another variable or from the document's time events, each
 * built on a document from DocumentFixture.Build and registered with RegisterOrReplaceVariable
 * before use. An inherited variable is set up by InitVar from its source. After the source is
 * merged with a new definition, the inherited variable has raised VariableChanged and reads the
 * new source once InitVar runs again. Event variables are read against the time set by
 * SetCurrentTime, and their level names and values survive a round trip through the variables
 * list's XML.
 */
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Xunit;

namespace Ralralin.Tests.Document
{
	public class InheritedAndEventVarTests
	{
		[Fact]
		public void AnInheritedVariableFollowsItsSourceVariable()
		{
			var doc = DocumentFixture.Build();
			var x = new CCoor3DVar { VarName = "x1", MarkerName = "M1", Axis = 0 };
			doc.RegisterOrReplaceVariable(x);
			// The name is derived from the source's VarName: x1 becomes s_EMGENV_x1, as asserted
			// below.
			var inherited = CInheritedVar.BuildEmgEnvelope(x);
			doc.RegisterOrReplaceVariable(inherited);
			bool told = false;
			inherited.VariableChanged += (s, e) => told = true;
			inherited.InitVar();
			Assert.Equal("s_EMGENV_x1", inherited.VarName);
			Assert.True(inherited.Calvar(2, out double value));
			// The fixture's M1 x at sample 2 is 2, so the inherited value is 2.
			Assert.Equal(2.0, value, 5);

			// The source now follows M2 (x = i + 3): the inherited variable is told and follows.
			x.Merge(new CCoor3DVar { VarName = "x1", MarkerName = "M2", Axis = 0, Document = doc });
			// InitVar again makes the inherited variable read the merged source: at sample 2, 2 +
			// 3 = 5.
			inherited.InitVar();
			Assert.True(told);
			Assert.True(inherited.Calvar(2, out value));
			Assert.Equal(5.0, value, 5);
		}

		[Fact]
		public void AnEventVariableIsOneDuringItsEventOnly()
		{
			var doc = DocumentFixture.Build();
			// The event lasts from 0.02 s for 0.02 s after it, so 0.03 s falls inside it and 0.01
			// s before it.
			doc.TimeEvents.Add(new TimeEvent("Contact", "C", 0.02f) { DelayAfter = 0.02f });
			var ev = new CEventVar { VarName = "contact", HighLevelBaseEventName = "Contact" };
			doc.RegisterOrReplaceVariable(ev);

			doc.SetCurrentTime(0.03, null);
			Assert.True(ev.Calvar(3, out double value));
			Assert.Equal(1.0, value);
			doc.SetCurrentTime(0.01, null);
			Assert.True(ev.Calvar(1, out value));
			Assert.Equal(0.0, value);
		}

		[Fact]
		public void AMomentaryEventVariableGivesTheSameLevelOnEveryCall()
		{
			var doc = DocumentFixture.Build();
			// With no DelayAfter the event is momentary, and the test only checks that repeated
			// calls agree.
			doc.TimeEvents.Add(new TimeEvent("Contact", "C", 0.02f));
			var ev = new CEventVar { VarName = "contact", HighLevelBaseEventName = "Contact", HighLevelValue = 3 };
			doc.RegisterOrReplaceVariable(ev);

			doc.SetCurrentTime(0.03, null);
			var values = new double[3];
			for (int i = 0; i < values.Length; i++)
				Assert.True(ev.Calvar(3, out values[i]));
			Assert.Equal(new[] { values[0], values[0], values[0] }, values);
		}

		[Fact]
		public void AnEventVariableKeepsItsLevelsInTheVariablesList()
		{
			var doc = DocumentFixture.Build();
			doc.RegisterOrReplaceVariable(new CEventVar { VarName = "contact", LowLevelBaseEventName = "Off", LowLevelValue = -2, HighLevelBaseEventName = "Contact", HighLevelValue = 3 });
			var loaded = new CVarArray(doc);
			// A fresh CVarArray is loaded from the document list's XML, so the levels checked come
			// from the serialized form.
			loaded.LoadFromXml(doc.Variables.ToXmlBinary());

			var ev = Assert.IsType<CEventVar>(loaded.GetVarByName("contact"));
			Assert.Equal("Off", ev.LowLevelBaseEventName);
			Assert.Equal(-2.0, ev.LowLevelValue);
			Assert.Equal("Contact", ev.HighLevelBaseEventName);
			Assert.Equal(3.0, ev.HighLevelValue);
		}
	}
}
