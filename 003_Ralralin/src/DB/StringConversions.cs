using System.Globalization;

namespace Ralralin.DB
{
    /// <summary>
    /// Numbers written into stored XML texts use the invariant format ('.' as decimal separator),
    /// whatever the user's culture.
    /// </summary>
    public static class StringConversions
    {
        /// <summary>
        /// Reads a number written with '.' or ','; 0 when it isn't one.
        /// </summary>
        public static float ConvertToFloat(this string text)
        {
            return float.TryParse(text?.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : 0f;
        }

        /// <summary>
        /// A number of the current culture rewritten in the invariant format.
        /// </summary>
        public static string ConvertToString(this string text)
        {
            return float.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out float value) ? value.ToString(CultureInfo.InvariantCulture) : text;
        }
    }
}
