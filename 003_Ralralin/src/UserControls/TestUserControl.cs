using System.Windows.Forms;
using Ralralin.DB;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The control that hosts an open test; its TestType tells the test definition control whether
    /// the test is being edited.
    /// </summary>
    public class TestUserControl : UserControl
    {
        public TestType TestType { get; set; }
    }
}
