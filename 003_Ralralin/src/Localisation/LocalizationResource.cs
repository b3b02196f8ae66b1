using Ralralin.Utility_classes;

namespace Ralralin
{
    /// <summary>
    /// Texts of the widgets, looked up by their code in the program's string resources.
    /// </summary>
    public static class LocalizationResource
    {
        public const string Localization_Widget = "Widget";

        public static string GetText(string resourceName, string textCode)
        {
            return MessageUtilities.GetString(textCode);
        }
    }
}
