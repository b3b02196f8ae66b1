namespace Ralralin
{
    /// <summary>
    /// Messages of the program.
    /// </summary>
    public static partial class Resource
    {
        public static string strNotSupportedInvalid => "Operation not supported or invalid here";
    }
}
