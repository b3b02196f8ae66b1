using System;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    /// <summary>Helpers the forms share.</summary>
    public static partial class UTUsefullFunctions
    {
        /// <summary>
        /// Selects the item shown as text; when none is, selects the first item if selectFirstIfMissing, else
        /// nothing.
        /// </summary>
        public static void UpdateComboSelection(ComboBox comboBox, string text, bool selectFirstIfMissing)
        {
            for (int i = 0; i < comboBox.Items.Count; i++)
                if (comboBox.GetItemText(comboBox.Items[i]) == text)
                {
                    comboBox.SelectedIndex = i;
                    return;
                }
            comboBox.SelectedIndex = selectFirstIfMissing && comboBox.Items.Count > 0 ? 0 : -1;
        }
    }

    public static partial class UTGeneral
    {
        /// <summary>The random numbers the program draws.</summary>
        public static readonly Random fGenerator = new Random();

        /// <summary>The lines of a text file, one string a line; none when the file is missing.</summary>
        public static System.Collections.Generic.List<string> ReadTextFileToListOfStrings(string fileName)
        {
            return System.IO.File.Exists(fileName) ? new System.Collections.Generic.List<string>(System.IO.File.ReadAllLines(fileName)) : new System.Collections.Generic.List<string>();
        }
    }

    /// <summary>The platforms a form is laid out for; All is the one this build runs on.</summary>
    public enum Platform
    {
        Windows,
        PocketPC,
        All = Windows
    }

    /// <summary>
    /// Tells the handlers of a form that its controls are being set by code (isSetting), and counts the nested
    /// setting sequences between SetStart and SetStop.
    /// </summary>
    public class ControlsSetter
    {
        public bool isSetting;
        int depth;

        public bool IsInSet => depth > 0;
        public void ClearSet() => depth = 0;
        public void SetStart() => depth++;
        public void SetStop() { if (depth > 0) depth--; }
    }
}
