using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Document_Forms.MarkersForm
{
    /// <summary>
    /// A dynamic measure tool of the image viewer's menu: the kind of measure it places.
    /// </summary>
    public class DynamicTool
    {
        public DynamicTool(DynMeasureTypes measureType)
        {
            MeasureType = measureType;
        }

        public DynMeasureTypes MeasureType { get; private set; }

        /// <summary>
        /// A new measure of the tool's kind.
        /// </summary>
        public DynMeasure CreateMeasure()
        {
            return DynMeasure.CreateMeasure(MeasureType);
        }
    }
}
