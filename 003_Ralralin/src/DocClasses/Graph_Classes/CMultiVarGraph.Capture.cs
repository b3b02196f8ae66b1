namespace Ralralin.DocClasses.Graph_Classes
{
    /// <summary>
    /// Settings of a live graph built from captured variables.
    /// </summary>
    public partial class CMultiVarGraph
    {
        public CGraphArray GraphArray { get; set; }
        public bool IsClientGraph { get; set; }
        public int NoOfGraphGrids { get; set; }
        public bool AutoScaleToData { get; set; }
        public float TimeRangeMinimum { get; set; }
        public float TimeRangeMaximum { get; set; }
        public bool TimeRangeLocked { get; set; }
    }
}
