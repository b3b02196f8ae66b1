/*
 * Checks that closing a document window also disposes the inertial sensors settings form opened
 * from that window's menu; the main window is started before the test and closed after it.
 */
using Ralralin.DocClasses;
using Ralralin.Document_Forms;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class DocumentWindowClosingTests
    {
        [Fact]
        public void TheWindowsOfADocumentCloseWithItsWindow()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                DocumentForm documentForm = moviaForm.OpenDocument(new CDocument("walk"));
                Item(documentForm.MainMenuStrip, "inertialSettingsMenuItem").PerformClick();
                documentForm.Close();
                // The settings form is disposed, not just hidden, once its document window has
                // closed.
                Assert.True(documentForm.InertialSensorsSettingsForm.IsDisposed);
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
