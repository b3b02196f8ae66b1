using System;
using System.Collections.Generic;
using Ralralin.DocClasses;

namespace Ralralin.CaptureUserControls
{
    /// <summary>
    /// The gauge of a layout cell shown as a plot, kept square when asked.
    /// </summary>
    class PlotControl : GaugeControl
    {
        public bool KeepSquare { get; set; }

        protected override void OnResize(EventArgs e)
        {
            if (KeepSquare && Height != Width)
                Height = Width;
            base.OnResize(e);
        }
    }

    /// <summary>
    /// A capture test's document, with the plots put in its layout cells by name.
    /// </summary>
    class TestDocument : CDocument
    {
        public TestDocument(string name) : base(name) { }

        public Dictionary<string, PlotControl> GraphControlsList { get; } = new Dictionary<string, PlotControl>();
    }

    /// <summary>
    /// A feedback screen laid out as a grid of cells.
    /// </summary>
    public interface IFeedbackSystem
    {
        LayoutMatrix layoutMatrix { get; }
    }

    public class LayoutMatrix
    {
        public int rowCount;
        public int columnCount;

        public string Name(int row, int column) => $"while{row}-{column}";
    }
}
