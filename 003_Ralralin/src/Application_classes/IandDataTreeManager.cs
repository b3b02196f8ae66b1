using System.IO;


namespace Ralralin.Application_classes
{
	/// <summary>
	/// 
	/// </summary>
	public class IandDataTreeManager
	{
		/// <summary>
		/// 
		/// </summary>
		public static string[] TreeFolderNamesTab;

		/// <summary>
		/// 
		/// </summary>
		public static string[] SpecialFolderNamesTab;

		/// <summary>
		/// Each instance keeps its own tree root; the name tables are shared by every instance.
		/// </summary>
		private DirectoryInfo iTreeDirectory;

		/// <summary>
		/// Runs once, before the first use of the type, so both name tables are filled before any
		/// static path method reads them.
		/// </summary>
		static IandDataTreeManager()
		{
			// "Time Events" fills two consecutive slots, so searching this table by name only
			// finds the first of the two positions.
			TreeFolderNamesTab = new string[]
			{
				"Sessions & Data", "Default Data Tree", "Sessions List", "Comments Files", "QuickTime Movies", "QuickTime DV Movies", "Photo", "Subjects Informations", "Gait Calibration", "Body Models",
				"Time Events", "Time Events", "Footscan Data", "Primary Data", "3D Coordinates", "Identified 2D Coordinates", "Original 2D Coordinates", "Analog Data", "Digital Data", "Secondary Data",
				"Variables To Data Files", "Data Files To Variables", "Imported 3D Coordinates", "Calibration", "Camera Models", "Force Plate Models", "Config. Files", "Definitions", "Plans Definitions", "Variables Definitions",
				"Graphs Definitions", "Markers Definitions", "Sticks Definitions", "Reports Definitions", "Scripts Definitions"
			};
			// "Force Plate Models" and "Camera Models" also appear in TreeFolderNamesTab, so the
			// same folder name can be reached through either table.
			SpecialFolderNamesTab = new string[] { "Force Plate Models", "Camera Models", "Decor", "Linearization Models", "FeedBack Pages", "Images", "Addon", "BGAPI" };
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="anITreePath"></param>
		/// <param name="createDir"></param>
		public IandDataTreeManager(string anITreePath, bool createDir)
		{
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="baseName"></param>
		/// <param name="sessionPath"></param>
		/// <param name="fileType"></param>
		/// <returns></returns> 
		public static string MakeSagaFileName(string sessionPath, string baseName, TreeFolderNames fileType)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="baseName"></param>
		/// <param name="sessionPath"></param>
		/// <param name="fileType"></param>
		/// <param name="extension"></param>
		/// <returns></returns> 
		public static string MakeSagaFileName(string sessionPath, string baseName, TreeFolderNames fileType, string extension)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sessionFilePath"></param>
		/// <param name="fileType"></param>
		public static string GetSpecialFilePath(string sessionFilePath, TreeFolderNames fileType)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="filename"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public static string GetAleternatePath(string filename, TreeFolderNames fileType)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="specialFolder"></param>
		public static string GetSpecialFolderPath(SpecialFolderNames specialFolder)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="srcPath"></param>
		/// <param name="dstPath"></param>
		/// <param name="specialFolder"></param>
		/// <param name="extension"></param>
		public static int CopySpecialFolderContent(string srcPath, string dstPath, SpecialFolderNames specialFolder, string extension)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="srcPath"></param>
		/// <param name="dstFolder"></param>
		/// <param name="specialFolder"></param>
		/// <param name="extension"></param>
		public static int CopySpecialFolderContent(string srcPath, SpecialFolderNames specialFolder, string dstFolder, string extension)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="srcFolder"></param>
		/// <param name="dstFolder"></param>
		/// <param name="extension"></param>
		public static int CopyFolderContent(string srcFolder, string dstFolder, string extension)
		{
			return 0;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetITreePath(string fileName)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetDataTreePath(string fileName)
		{
			return null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sagaMode"></param>
		public static int RepareSpecialFolders(bool sagaMode)
		{
			return 0;
		}
	}
}
