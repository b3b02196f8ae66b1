/*
 * Shows one row per marker with the number of images of the document's 3D data in which that
 * marker has coordinates, and the share of all images this makes. The list is rebuilt when a
 * document is registered and whenever the document reports a computed 3D sequence or a changed 3D
 * image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.DocClasses.DataAccess;

namespace Ralralin.Document_Forms.MarkersForm
{
    /// <summary>
    /// The 3D report of a document: for each marker, in how many images of the 3D sequence it was
    /// reconstructed.
    /// </summary>
    public class Report3DForm : DocDependantForm
    {
        private ListView reportListView;

        public Report3DForm()
        {
            reportListView = new ListView
            {
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                Name = "reportListView",
            };
            reportListView.Columns.Add("Marker", 120);
            reportListView.Columns.Add("Images", 70);
            reportListView.Columns.Add("%", 50);
            Controls.Add(reportListView);
            ClientSize = new Size(260, 300);
            Name = "Report3DForm";
            Text = "3D report";
        }

        public override void RegisterDoc(CDocument aDoc)
        {
            base.RegisterDoc(aDoc);
            // FillReport runs after the base registration because it reads thisDoc.
            FillReport();
        }

        protected override void DocChangeHandler(kDocChgReasons reason, object info)
        {
            base.DocChangeHandler(reason, info);
            if (reason == kDocChgReasons.Sequence3DComputed || reason == kDocChgReasons.Image3DChanged)
                FillReport();
        }

        private void FillReport()
        {
            reportListView.Items.Clear();
            CData3DAccess data = thisDoc?.Data3DPath;
            // With no document, no 3D data or Data3DPresent false, the list stays empty.
            if (data == null || !thisDoc.Data3DPresent)
                return;
            int nbImages = data.NbImages;
            for (int m = 0; m < data.NbMarqueurs; m++)
            {
                int seen = 0;
                for (int im = 0; im < nbImages; im++)
                    if (data.Get3DCoordinatesAtIm(im, m, out SPoint3D _))
                        seen++;
                // Markers beyond the defined ones are named by their 1-based number.
                string name = m < thisDoc.MarkersDef.Count ? thisDoc.MarkersDef.GetName(m) : (m + 1).ToString();
                // The integer percentage rounds down, so 7 of 9 images gives 77, and no images
                // gives "0" instead of a division by zero.
                reportListView.Items.Add(new ListViewItem(new[] { name, seen.ToString(), nbImages == 0 ? "0" : (100 * seen / nbImages).ToString() }));
            }
        }
    }
}
