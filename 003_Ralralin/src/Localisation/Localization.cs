using System;
using System.Globalization;
using Ralralin.Application_classes;

namespace Ralralin
{
    /// <summary>
    /// The language the user chose in the preferences, and the texts shown for program values.
    /// </summary>
    public static class Localization
    {
        /// <summary>
        /// The culture of a language code of <see cref="Preferences.Language"/>; the default (or an
        /// unknown code) is the installed culture.
        /// </summary>
        public static CultureInfo GetCultureInfo(CultureInfo installedCulture, int language)
        {
            switch (language)
            {
                case Preferences.Language.English: return CultureInfo.GetCultureInfo("en");
                case Preferences.Language.French: return CultureInfo.GetCultureInfo("fr");
                case Preferences.Language.Deutch: return CultureInfo.GetCultureInfo("de");
                case Preferences.Language.Spanish: return CultureInfo.GetCultureInfo("es");
                case Preferences.Language.Italian: return CultureInfo.GetCultureInfo("it");
                case Preferences.Language.Portuguese: return CultureInfo.GetCultureInfo("pt");
                default: return installedCulture;
            }
        }

        /// <summary>
        /// The text of a value for its owner, in the user's language: the translation of
        /// "OwnerType.Value" when there is one, else the value's name.
        /// </summary>
        public static string GetLocString(object owner, Enum value)
        {
            return Language.Value.Translate(owner.GetType().Name + "." + value, value.ToString());
        }
    }
}
