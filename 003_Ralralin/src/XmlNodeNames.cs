namespace Ralralin.Xml
{
    /// <summary>
    /// Names of the XML nodes a hosted control writes in a layout file.
    /// </summary>
    public static class Node
    {
        public const string FootscanUserCtrl = "FootscanUserCtrl";
        public const string Bounds = "Bounds";
        public const string Kind = "Kind";
        public const string SendTo = "SendTo";
    }
}
