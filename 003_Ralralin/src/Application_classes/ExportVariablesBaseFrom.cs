namespace Ralralin.Application_classes
{
    /// <summary>
    /// Time range the variables are exported on: the document's sequence, or what the chart view shows.
    /// </summary>
    public enum ExportVariablesBaseFrom
    {
        Sequence,
        ChartView
    }
}
