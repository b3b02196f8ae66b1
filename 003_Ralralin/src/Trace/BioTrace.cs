namespace Ralralin.Trace
{
    /// <summary>
    /// Trace helpers of the program, imported statically by the sensor channels.
    /// </summary>
    public static class BioTrace
    {
    }
}
