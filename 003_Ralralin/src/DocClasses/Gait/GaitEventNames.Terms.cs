using System.Collections.Generic;
using System.Resources;

namespace Ralralin.DocClasses.Gait
{
    public static partial class GaitEventNames
    {
        private static readonly ResourceManager resources = new ResourceManager("Ralralin.Localisation.Strings", typeof(GaitEventNames).Assembly);

        /// <summary>
        /// The English terms, used where the resources give none.
        /// </summary>
        private static readonly Dictionary<string, string> defaultTerms = new Dictionary<string, string>
        {
            { "SuppDescOrder", "{0} {1} {2}" },
            { "Start", "Start" },
            { "End", "End" },
            { "Support", "support" },
            { "TerminalStance", "Terminal stance" },
            { "Left", "Left" },
            { "Right", "Right" },
        };

        /// <summary>
        /// A gait term in the language of the program; "__" and its key when it has no translation.
        /// </summary>
        private static string LS(string key)
        {
            string term = null;
            try
            {
                term = resources.GetString(key, Localisation.Strings.Culture);
            }
            catch (MissingManifestResourceException)
            {
            }
            if (term == null && !defaultTerms.TryGetValue(key, out term))
                term = "__" + key;
            return term;
        }
    }
}
