namespace Ralralin
{
    namespace DB
    {
        /// <summary>
        /// Variables is 0, and the other types follow in order.
        /// </summary>
        public enum DefinitionTypes
        {
            Variables = 0,		// Variable
            Plans,				// Plan
            Graphs,				// Graph
            Markers,			// Marker or anatomic point
            Segments,			// Segment or body part or Refsys
            DynamicMeasures,    // Dynamic Measures : variable whose duration corresponds to something and that have processing in addition to evaluation and graphing
            DynMeasures = DynamicMeasures,
            // Reference lists of the database lists manager
            Professions,
            Organizations,
            Testtypes,
            MeasureSystems,
            AmbulatoryAids,
            AssistiveDevices,
            Categories,
            CaptureViews,
            Views,
            ForcePlates         // Force plates of a test
        }
    }
}
