/*
 * Checks the markers dialog of the gait-from-markers command on a document holding LHEE and LTOE.
 * An Idle handler finds the visible form hosting a GaitProcessUserControl, hands the control to
 * the check held in onScreen, and cancels the dialog when that check returns true. The first run
 * finds the forefoot combo disabled until its check box is ticked, then picks both markers. The
 * second run, after the first was cancelled, only reads what the dialog shows, and that must be
 * those picks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Gait
{
    public class GaitMarkersChoiceTests
    {
        [Fact]
        public void ForefootMarkersAreChosenOnlyWhenUsedAndTheChosenMarkersComeBackNextTime()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = new CDocument("walk");
                // IDs count from 1 and indexes from 0: LHEE gets ID 1 and Index 0, LTOE gets ID 2
                // and Index 1.
                foreach (string name in new[] { "LHEE", "LTOE" })
                    document.MarkersDef.Add(new Marker((short)(document.MarkersDef.Count + 1), name) { Index = (short)document.MarkersDef.Count });
                DocumentForm documentForm = moviaForm.OpenDocument(document);
                // Declared before the handler so that reassigning it changes what the same handler
                // runs on each click.
                Func<GaitProcessUserControl, bool> onScreen = null;
                EventHandler dialogShown = (s, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && Hosted<GaitProcessUserControl>(f).Any());
                    if (dialog != null && onScreen(Hosted<GaitProcessUserControl>(dialog).Single()))
                        dialog.CancelButton.PerformClick();
                };
                Application.Idle += dialogShown;
                ComboBox Combo(Control c, string name) => (ComboBox)c.Controls.Find(name, true).Single();
                bool disabledFirst = false;
                onScreen = parameters =>
                {
                    // Read before the check box is ticked, since ticking it enables the combo.
                    disabledFirst = !Combo(parameters, "leftSecondMarkerCoB").Enabled;
                    ((CheckBox)parameters.Controls.Find("useSecondMarkerCb", true).Single()).Checked = true;
                    Assert.True(Combo(parameters, "leftSecondMarkerCoB").Enabled);
                    Combo(parameters, "leftMarkerCoB").SelectedIndex = 0;
                    Combo(parameters, "leftSecondMarkerCoB").SelectedIndex = 1;
                    return true;
                };
                Item(documentForm.MainMenuStrip, "gaitFromMarkersMenuItem").PerformClick();
                Assert.True(disabledFirst);

                string[] chosen = null;
                // The assignment's result is never null, so this check always stores the names and
                // returns true to cancel.
                onScreen = parameters => (chosen = new[] { parameters.LeftMarkerName, parameters.LeftForefootMarkerName, parameters.RightMarkerName }) != null;
                Item(documentForm.MainMenuStrip, "gaitFromMarkersMenuItem").PerformClick();
                Application.Idle -= dialogShown;
                // The right marker was never picked, so it comes back null.
                Assert.Equal(new[] { "LHEE", "LTOE", null }, chosen);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
