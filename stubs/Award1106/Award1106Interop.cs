// Stands in for the Award 1106 interop, which writes the Annex III and Annex IV files another
// program reads from a test. That program and its file formats are not available here, so no
// file is written.
namespace Ralralin.UserControls
{
    public class Award1106Interop
    {
        public void GenerateAnexoIIIInteropFileFromTest(object test, bool show)
        {
        }

        public void GenerateAnexoIVInteropFileFromTest(object test, bool show)
        {
        }
    }
}
