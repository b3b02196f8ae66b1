namespace Ralralin
{
    /// <summary>
    /// Fixed values of the main window and its tabs, and of the program's files.
    /// </summary>
    public static class Constants
    {
        /// <summary>Distances of a tab's close button from the tab's right and top edges.</summary>
        public const int TabPage_close_OffsetX = 20;
        public const int TabPage_close_OffsetY = 2;
        /// <summary>Distance of a tab's menu button from the tab's right edge.</summary>
        public const int TabPage_menu_OffsetX = 40;

        public const int MainForm_Width = 1024;
        public const int MainForm_Height = 768;

        public const string BioTabPage_close_Name = "close";
        public const string BioTabPage_submenu_Name = "submenu";
        public const string BioTabPage_CaptureHostController_Name = "CaptureHostController";
        public const string BioTabPage_MultiViewersHost_Name = "MultiViewersHost";

        public const string OnsiteSettingsFileName = "OnsiteSettings.xml";

        /// <summary>Name of the organization a new database starts with.</summary>
        public const string MoviaOrganizationName = "Movia";

        /// <summary>How the viewers of a reference window are laid out.</summary>
        public enum ReferenceWindowLayout
        {
            SingleViewer,
            TwoViewersCheck,
            TwoViewers2D3D
        }
    }
}
