namespace Ralralin.DB
{
    /// <summary>
    /// Names of the XML elements and attributes that hold the steps run after a capture (the
    /// capture sequencer's settings).
    /// </summary>
    public static class TestDB
    {
        /// <summary>
        /// One step of the sequencer. Upper case: the reader compares it with the upper-cased name.
        /// </summary>
        public const string Cs_CaptureSequencer = "CAPTURESEQUENCERSTEP";
        /// <summary>
        /// Attribute holding the class name of the step.
        /// </summary>
        public const string De_RootElement = "DocActionType";
        public const string Doa_Enabled = "Enabled";
        public const string BO_BOOLEANOPTION = "BOOLEANOPTION";
        public const string BO_NAME = "NAME";
        public const string BO_DESCRIPTION = "DESCRIPTION";
        public const string BO_ON = "ON";
    }
}
