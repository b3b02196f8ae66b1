using System.Drawing;
using Ralralin.WirelessSensor;

namespace Ralralin.DocClasses.Variable_Classes
{
    public partial class CWlInter3DPartOrVar
    {
        /// <summary>Color and line width of the graph NewSeries makes.</summary>
        public Color SeriesColor { get; set; } = Color.Black;
        public int SeriesWidth { get; set; } = 1;

        /// <summary>Graph of the variable's values over time, made by NewSeries.</summary>
        public CGraph2D ValueGraph { get; private set; }

        /// <summary>Starts a new, empty graph of the variable's values, named after it.</summary>
        public T NewSeries<T>() where T : CGraph2D, new()
        {
            var graph = new T { Name = VarName, Color = SeriesColor, LineWidth = SeriesWidth };
            ValueGraph = graph;
            return graph;
        }
    }
}
