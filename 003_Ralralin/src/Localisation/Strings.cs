/*
 * Each looked-up property calls Get again on every read, so a change to Culture shows on the next
 * read.
 */
using System.Globalization;
using System.Resources;

namespace Ralralin.Localisation
{
    /// <summary>
    /// The program's texts. The labels are given here; the other texts are read by name from the
    /// Ralralin.Localisation.Strings resources, and stand as their name where those are not embedded.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// Built once for this assembly. Resources are looked for only when a text is first read,
        /// so a missing resource surfaces in Get rather than here.
        /// </summary>
        private static readonly ResourceManager resourceManager = new ResourceManager("Ralralin.Localisation.Strings", typeof(Strings).Assembly);

        /// <summary>
        /// When left null, ResourceManager uses the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        private static string Get(string name)
        {
            try
            {
                // A name the resources do not hold gives null, and the name itself is returned
                // instead.
                return resourceManager.GetString(name, Culture) ?? name;
            }
            catch (MissingManifestResourceException)
            {
                // With no resources embedded at all, the name also comes back, so AHmsF3Ldj reads
                // as "AHmsF3Ldj".
                return name;
            }
        }

        /// <summary>
        /// Literal texts that stay the same whatever Culture is.
        /// </summary>
        public static string FilterBypass => "Bypass";
        public static string FilterHZCLabel => "Cut-off (Hz)";
        public static string FilterHZHLabel => "High (Hz)";
        public static string FilterHZLLabel => "Low (Hz)";
        public static string FilterOrderLabel => "Order";
        public static string FilterTaper => "Taper width";
        public static string FilterTypeLabel => "Type";
        public static string hstCtlKindEmptyLabel => "Empty";
        public static string hstCtlKindEmpty_DeleteButtonHint => "Delete this view";
        public static string StrDynAngle3Pts => "Angle 3 points";

        public static string AHmsF3Ldj => Get(nameof(AHmsF3Ldj));
        public static string ANNTmwuWt => Get(nameof(ANNTmwuWt));
        public static string HOJs6gN26 => Get(nameof(HOJs6gN26));
        public static string I39s3e6Q0 => Get(nameof(I39s3e6Q0));
        public static string J9IsB5YW9 => Get(nameof(J9IsB5YW9));
        public static string OB9sm1V65 => Get(nameof(OB9sm1V65));
        public static string ZOoYfSgSU => Get(nameof(ZOoYfSgSU));
        public static string bPmskbKU6 => Get(nameof(bPmskbKU6));
        public static string blVsF5Yt1 => Get(nameof(blVsF5Yt1));
        public static string leXs2K8n2 => Get(nameof(leXs2K8n2));
        public static string zHDsiBId8 => Get(nameof(zHDsiBId8));
    }
}
