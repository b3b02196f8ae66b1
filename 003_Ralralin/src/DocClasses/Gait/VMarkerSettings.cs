namespace Ralralin.DocClasses.Gait
{
    /// <summary>Names of the markers set at the base (heel) of each foot in the marker documents.</summary>
    public class VMarkerSettings
    {
        public string LeftBasePortion { get; set; }
        public string RightBasePortion { get; set; }
    }

    /// <summary>Settings shared by the whole program.</summary>
    public static class GlobalSettings
    {
        public static VMarkerSettings VMarkerSettings { get; set; } = new VMarkerSettings();
    }
}
