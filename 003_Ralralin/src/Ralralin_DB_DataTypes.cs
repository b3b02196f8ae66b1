/*
 * Database enumerations for stored data kinds, blob storage, export and import modes and change
 * reasons, plus extension methods that sort storage methods into record-based and file-based.
 */
namespace Ralralin
{
    namespace DB
    {
        public enum DataTypes
        {
              Video,
              Coordinates2D,
              Coordinates2Di,
              Coordinates3D,
              Analog,
              Digital,
              Footscan,
              TimeEvents,
              Microstrain,
              C3D,
              StaticMeasures,
              Wireless,
              AddedDocument
        }

        /// <summary>
        /// Explicit values 0 to 8 keep stored settings stable.
        /// </summary>
        public enum DatabaseBlobsStorageMethods
		{
			InDatabase = 0,
			InSharedFolder = 1,
			Locally = 2,
			None = 3,
			Blob = 4,
			File = 5,
			SQLServer_Local = 6,
			Binary_Files = 7,
			MySQLServer_Online = 8
		}

		/// <summary>
		/// Where each storage method puts the blobs: in rows of the database, or in files beside it.
		/// </summary>
		public static class DatabaseBlobsStorageMethodsExtensions
		{
			/// <summary>
			/// True for InDatabase, Blob, SQLServer_Local and MySQLServer_Online; None is false
			/// here and in UsesDatabaseFiles, as it belongs to neither set.
			/// </summary>
			public static bool UsesDatabaseRecords(this DatabaseBlobsStorageMethods method)
			{
				return method == DatabaseBlobsStorageMethods.InDatabase || method == DatabaseBlobsStorageMethods.Blob
					|| method == DatabaseBlobsStorageMethods.SQLServer_Local || method == DatabaseBlobsStorageMethods.MySQLServer_Online;
			}

			/// <summary>
			/// True for InSharedFolder, Locally, File and Binary_Files; this set and the record set
			/// share no member, so the two methods never both return true for one value.
			/// </summary>
			public static bool UsesDatabaseFiles(this DatabaseBlobsStorageMethods method)
			{
				return method == DatabaseBlobsStorageMethods.InSharedFolder || method == DatabaseBlobsStorageMethods.Locally
					|| method == DatabaseBlobsStorageMethods.File || method == DatabaseBlobsStorageMethods.Binary_Files;
			}
		}

        /// <summary>
        /// Export modes count 0 to 3, while import modes are bits (1, 2, 4, 16, 32, 64), so import
        /// modes can be OR-combined, e.g. Patients | Tests = 96.
        /// </summary>
        public enum DBExportModes
        {
            WholeDB = 0,
            Referents = 1,
            Patients = 2,
            Tests = 3
        }

        public enum DBImportModes
        {
            WholeDB = 1,
            AllVisible = 2,
            allSelected = 4,
            Referents = 16,
            Patients = 32,
            Tests = 64
        }

        /// <summary>
        /// none is 0; the rest count up implicitly to 8.
        /// </summary>
        public enum DataBaseChangeReason
        {
            none = 0,
            sqlEngineChanged,
            databaseDeleted,
            databaseCreated,
            databaseChanged,
            databaseUserCreated,
            databaseUserChanged,
            databaseUserDeleted,
            SelectedDBCompletelyChanged
        }
    }
}
