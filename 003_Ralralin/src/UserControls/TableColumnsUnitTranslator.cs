using System.Text.RegularExpressions;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The header text of a table column: its translation when the resources have one
    /// ("Tests_TestId"), otherwise its name in words ("Date Time Creation").
    /// </summary>
    public static class TableColumnsUnitTranslator
    {
        public static string ProperLanguageAndUnit(string columnName, string table, int index = 0)
        {
            string text = null;
            try
            {
                text = Properties.Resources.ResourceManager.GetString(table + "_" + columnName);
            }
            catch (System.Resources.MissingManifestResourceException)
            {
            }
            return string.IsNullOrEmpty(text) ? Regex.Replace(columnName, "(?<=[a-z0-9])(?=[A-Z])", " ") : text;
        }
    }
}
