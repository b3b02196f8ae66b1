/*
 * Checks the document's time event list and the grid control that edits it. The tests cover
 * nearest-time lookup, one row per event in time order under its category's column, and renaming,
 * deleting and retiming events from the grid; each change must reach the document's events. Every
 * grid test calls CreateControl before Init.
 */
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.UserControls;
using Xunit;

namespace Ralralin.Tests.Forms
{
	public class TimeEventsUserControlTests
	{
		static DataGridView Grid(Control c) => c.Controls.Find("dataGridView", true).OfType<DataGridView>().Single();

		/// <summary>
		/// Strike is added before Lift although it is later, so any test that sees Lift first is
		/// seeing events sorted by time.
		/// </summary>
		static CDocument Walk()
		{
			var doc = new CDocument("walk");
			doc.TimeEvents.Add(new TimeEvent("Strike", "S", 200f, "Gait"));
			doc.TimeEvents.Add(new TimeEvent("Lift", "L", 100f, "Gait"));
			return doc;
		}

		[Fact]
		public void TheEventFoundAtATimeIsTheNearestOne()
		{
			CTimeEventArray events = Walk().TimeEvents;
			// Strike at 200 comes first in the list, Lift at 100 is nearer to 110.
			Assert.Equal("Lift", events.FindByTime(110f).Name);
			Assert.Equal("Strike", events.FindByTime(190f).Name);
		}

		[Fact]
		public void ListsTheEventsAndAGridEditRenamesTheEvent()
		{
			CDocument doc = Walk();
			using (var ctrl = new TimeEventsUserControl())
			{
				ctrl.CreateControl();
				ctrl.Init(doc);
				DataGridView grid = Grid(ctrl);

				// One row an event, in time order, in the column of the category.
				Assert.Equal(new[] { "Lift", "Strike" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Gait"].Value));

				// After the time sort, row 1 is Strike, so the rename must reach the event at 200.
				DataGridViewCell cell = grid.Rows[1].Cells["Gait"];
				grid.CurrentCell = cell;
				cell.Value = "Heel strike";
				Assert.Equal("Heel strike", doc.TimeEvents.Single(te => te.Time == 200f).Name);
			}
		}

		[Fact]
		public void TheDeleteButtonOfARowRemovesItsEventFromTheDocument()
		{
			CDocument doc = Walk();
			using (var ctrl = new TimeEventsUserControl())
			{
				ctrl.CreateControl();
				ctrl.Init(doc);
				DataGridView grid = Grid(ctrl);
				// The delete column is found by its Tag; Single fails if no column, or more than
				// one, carries it.
				int del = grid.Columns.Cast<DataGridViewColumn>().Single(c => (string)c.Tag == "Del").Index;

				// The protected OnCellContentClick is invoked by reflection for row 0, Lift, as a
				// click on that cell's content would.
				typeof(DataGridView).GetMethod("OnCellContentClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
					.Invoke(grid, new object[] { new DataGridViewCellEventArgs(del, 0) });

				Assert.Equal(new[] { "Strike" }, doc.TimeEvents.Select(te => te.Name));
				Assert.Equal(1, grid.Rows.Count);
			}
		}
	
		[Fact]
		public void ATimeTypedForTheCurrentEventMovesIt()
		{
			CDocument doc = Walk();
			using (var ctrl = new TimeEventsUserControl())
			{
				ctrl.CreateControl();
				ctrl.Init(doc);
				DataGridView grid = Grid(ctrl);
				// Row 1 makes Strike the current event, the one the typed time applies to.
				grid.CurrentCell = grid.Rows[1].Cells["Gait"];

				ctrl.Controls.Find("upTime", true).Single().Text = (150.5f).ToString();

				Assert.Equal(150.5f, doc.TimeEvents.Single(te => te.Name == "Strike").Time);
			}
		}
	}
}
