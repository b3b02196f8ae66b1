using System.IO;
using System.Windows.Forms;

namespace Ralralin.Document_Forms
{
    /// <summary>
    /// Shows one page of the notes on how to use the system: Documentation\Page{N}.txt beside the program.
    /// </summary>
    public class Window_Documentation : Form
    {
        public Window_Documentation(int page)
        {
            Text = "Documentation";
            Width = 640;
            Height = 480;
            string path = Path.Combine(Application.StartupPath, "Documentation", "Page" + page + ".txt");
            Controls.Add(new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = File.Exists(path) ? File.ReadAllText(path) : "No documentation page " + page + ".",
            });
        }
    }
}
