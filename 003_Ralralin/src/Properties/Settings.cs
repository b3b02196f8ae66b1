/*
 * Each property reads and writes the ApplicationSettingsBase indexer under its own name. The
 * attributes make the value per-user and give its default as text, which is converted to the
 * property's type. Because each getter casts the stored object, a value of another type under that
 * name would throw InvalidCastException.
 */
using System.Configuration;
using System.Drawing;

namespace Ralralin.Properties
{
    /// <summary>
    /// The user's settings of the program, kept between runs.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Created once when the type is first used. It is wrapped by Synchronized so that access
        /// to the settings store from several threads goes through a lock.
        /// </summary>
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Every reader shares this one instance, so a value set anywhere is seen everywhere.
        /// </summary>
        public static Settings Default => defaultInstance;

        /// <summary>
        /// User scope lets the value be changed at run time; the default is the culture name
        /// "en-US".
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("en-US")]
        public string ApplicationLanguage { get => (string)this["ApplicationLanguage"]; set => this["ApplicationLanguage"] = value; }

        /// <summary>
        /// The text "False" becomes the bool false; this default also holds for the next two flags.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SaveTestAsCSV { get => (bool)this["SaveTestAsCSV"]; set => this["SaveTestAsCSV"] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SkipStartingQuery { get => (bool)this["SkipStartingQuery"]; set => this["SkipStartingQuery"] = value; }

        /// <summary>
        /// The SizeF converter reads "30, 80" as width 30 and height 80.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("30, 80")]
        public SizeF FootShapeSizeInPixels { get => (SizeF)this["FootShapeSizeInPixels"]; set => this["FootShapeSizeInPixels"] = value; }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FootShapeFlip { get => (bool)this["FootShapeFlip"]; set => this["FootShapeFlip"] = value; }

        /// <summary>
        /// The DEFAULT_IMG setting below has no default attribute, so it reads as null until a
        /// picture is set.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("False")]
        public bool FootShapeFrame { get => (bool)this["FootShapeFrame"]; set => this["FootShapeFrame"] = value; }

        /// <summary>Number of 2D markers of a test that holds only video.</summary>
        [UserScopedSetting, DefaultSettingValue("0")]
        public int NB_MARKER { get => (int)this["NB_MARKER"]; set => this["NB_MARKER"] = value; }

        /// <summary>Picture shown for a test without one; none by default.</summary>
        [UserScopedSetting]
        public Image DEFAULT_IMG { get => (Image)this["DEFAULT_IMG"]; set => this["DEFAULT_IMG"] = value; }

        /// <summary>
        /// The text is parsed as the member of DB.DatabaseBlobsStorageMethods with that name.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("InDatabase")]
        public DB.DatabaseBlobsStorageMethods DatabaseBlobsStorageMethod { get => (DB.DatabaseBlobsStorageMethods)this["DatabaseBlobsStorageMethod"]; set => this["DatabaseBlobsStorageMethod"] = value; }

        [UserScopedSetting, DefaultSettingValue("")]
        public string DatabasesRootFolder { get => (string)this["DatabasesRootFolder"]; set => this["DatabasesRootFolder"] = value; }

        /// <summary>
        /// The four time-scale settings are doubles, each 10 by default and each kept on its own.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("10")]
        public double DefaultTimeScaleBottom { get => (double)this["DefaultTimeScaleBottom"]; set => this["DefaultTimeScaleBottom"] = value; }

        [UserScopedSetting, DefaultSettingValue("10")]
        public double DefaultTimeScaleTop { get => (double)this["DefaultTimeScaleTop"]; set => this["DefaultTimeScaleTop"] = value; }

        [UserScopedSetting, DefaultSettingValue("10")]
        public double DefaultTimeScaleLeft { get => (double)this["DefaultTimeScaleLeft"]; set => this["DefaultTimeScaleLeft"] = value; }

        [UserScopedSetting, DefaultSettingValue("10")]
        public double DefaultTimeScaleRight { get => (double)this["DefaultTimeScaleRight"]; set => this["DefaultTimeScaleRight"] = value; }

        /// <summary>
        /// The Color converter turns "White" into Color.White.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("White")]
        public Color TestColor { get => (Color)this["TestColor"]; set => this["TestColor"] = value; }
    }
}
