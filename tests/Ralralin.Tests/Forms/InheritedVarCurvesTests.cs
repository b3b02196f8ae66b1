/*
 * Checks a variable built on another one: the EMG envelope of marker M1's x coordinate. The
 * envelope must appear among the curves of the main window's curves view. Its NuEchIm and cEchIm
 * at image 3 must equal those of the variable it was built on.
 */
using System.Linq;
using Ralralin.Application_Forms;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms;
using Ralralin.UserControls;
using Xunit;
using static Ralralin.Tests.Start.MainWindowTests;

namespace Ralralin.Tests.Forms
{
    public class InheritedVarCurvesTests
    {
        [Fact]
        public void TheCurvesOfADocumentHoldingAnInheritedVariableTakeItsSamplesFromItsBase()
        {
            MoviaForm moviaForm = StartMainWindow();
            try
            {
                var document = Document.DocumentFixture.Build();
                var x = new CCoor3DVar { VarName = "x1", MarkerName = "M1", Axis = 0 };
                document.RegisterOrReplaceVariable(x);
                // The base variable is registered before the envelope built on it, and both are
                // registered before the window opens.
                var envelope = CInheritedVar.BuildEmgEnvelope(x);
                document.RegisterOrReplaceVariable(envelope);
                DocumentForm documentForm = moviaForm.OpenDocument(document);

                Item(documentForm.MainMenuStrip, "curvesMenuItem").PerformClick();
                // The envelope is among the variables of the graph the curves view shows.
                Assert.Contains(envelope, Hosted<CurvesUserControl>(moviaForm).Single().Curve.List);
                Assert.Equal(x.NuEchIm(3), envelope.NuEchIm(3));
                Assert.Equal(x.cEchIm(3), envelope.cEchIm(3));
            }
            finally
            {
                moviaForm.Close();
                moviaForm.Dispose();
            }
        }
    }
}
