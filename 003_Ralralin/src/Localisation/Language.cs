using System;
using System.Resources;

namespace Ralralin
{
    /// <summary>
    /// The texts of the screens in the user's language, read by key from the Ralralin.Localisation.Language
    /// resources; a key without a translation keeps the text the screen gives.
    /// </summary>
    public class Language
    {
        private static readonly Lazy<Language> current = new Lazy<Language>(() => new Language());

        private readonly ResourceManager resourceManager = new ResourceManager("Ralralin.Localisation.Language", typeof(Language).Assembly);

        public static Language Value => current.Value;

        public string Translate(string key, string defaultText)
        {
            try
            {
                return resourceManager.GetString(key) ?? defaultText;
            }
            catch (MissingManifestResourceException)
            {
                return defaultText;
            }
        }
    }
}
