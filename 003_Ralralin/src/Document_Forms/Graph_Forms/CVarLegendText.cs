/*
 * Declares the state of one legend item: a CVariable, a legend string, a text color, a font and a
 * bounding rectangle, with a parameterless constructor.
 */
using System.Drawing;

using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
    public class CVarLegendText
    {

        private System.Drawing.Color color1;
        private System.Drawing.Font gradFont;
        private CVariable theVariable;
        private string theLegend;
        private System.Drawing.Rectangle bounds;

        public CVarLegendText() { }

        public CVariable Variable
        {
            get { return null; }
            private set { }
        }

        public string Legend
        {
            get { return null; }
            set { }
        }

        public Rectangle Bounds
        {
            get { return new Rectangle(); }
            set { }
        }

        public void SetFont(Font gradFont) { }

        public void SetTextColor(Color color) { }

        public string SetVariable(CVariable variable, int n2) { return null; }

        public void DrawLegend(Graphics g) { }

        public bool IsPointOverMe(Point where) { return true; }
    }
}
