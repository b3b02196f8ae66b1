/*
 * Holds application-wide settings on a struct with only static members: folder paths, settings
 * file names, a shared device and private file-name fields.
 */
using System.Windows;
using System.Windows.Forms;
using IxlaLix;
using Ralralin.Application_classes;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Ralralin.Application_classes
{
	public struct BioConfig
	{
        public static string ApplicationPath { get; private set; }
        public static string UserFolderPath { get; private set; }
        /// <summary>
        /// Get-only, so it can be given a value only by an initializer or a static constructor of
        /// this struct.
        /// </summary>
        public static string TempVideoFolder { get; }
        public static string BgapiFolderPath { get; private set; }
        public static string AllUserFolderPath { get; private set; }
        public static string SpecialFoldersPath { get; private set; }
        /// <summary>
        /// Starts as GenICamSettings.xml; the private setter lets only this struct change it.
        /// </summary>
        public static string GenICamSettingsFileName { get; private set; } = "GenICamSettings.xml";
        public static string DirectShowCamSettingsFileName { get; private set; }
        /// <summary>
        /// A public static field, so any code can replace the shared device.
        /// </summary>
        public static CAD_Device gAD_Device;

        private static string mPastCamera1SettingsFileNameName;
        private static string mPastCamera2SettingsFileNameName;
        private static string mPastCamera3SettingsFileNameName;
        private static string mPastCamera4SettingsFileNameName;
        private static string mPastWVCameraSettingsFileNameName;
        private static string mPastDirectShowCamSettingsFileNameName;
        private static string mPastGenICamSettingsFileName;

		public static void InitFoldersPaths()
		{
        }

        public static string Model3DDirectory { get; }
        public static string WirelessDirectory { get; }
    }
}
