using System;
using System.Collections.Generic;
using NLog;
using System.IO;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace Ralralin.DB
{
    /// <summary>
    /// Class that handles Exchange of data (import or export) between a SQLite database and a recipient database engine
    /// At his time Db2 BigInsight and PostgreSQL are developped as recipient database engines
    /// </summary>
    public class DBExchange : IDisposable
    {
    	/// <summary>
    	/// Data access delegate that permit to send or receive
    	/// </summary>
    	/// <returns> </returns>
        public delegate EFcBioModel GetDbContextDlg();
        /// <summary>
        /// The returned bool gives the caller's answer to the message box; callers here ignore it.
        /// </summary>
        public delegate bool DisplayMessageDlg(string messageStr, MessageBoxButtons btns, MessageBoxIcon icon);
        // Global variables
        private SQLengine localDBEngine; //SQLite database engine
        private string _databaseFolder;
        private string _databaseName;
        /// <summary>
        /// It may stay null; the failure messages are then skipped silently.
        /// </summary>
        public DBExchange.DisplayMessageDlg DisplayMessage;
        public DBExportModes ExportMode=DBExportModes.FullOrShared;
        public List<int> Ids = null;
        private DatabaseBlobsStorageMethods databaseBlobsStorageMethod;
        /// <summary>
        /// These options are static, so they are shared by every exchange object and kept by
        /// SaveSettings.
        /// </summary>
        private static bool compressExportedDB;
        private static bool deleteExportedDBafterCompress;
        static private string databasesExportFolder = null;
        private string databasePW;

        protected DBExchange() { }

        public DBExchange(string databaseName, string databasePW)
        {
            // A null password is stored as an empty string.
            this.databasePW = databasePW != null ? databasePW : "";
        }

        /// <summary>
        /// Method that dispose of all opened connections used for import or export data from a database to another
        /// </summary>
        public void Dispose()
        {
            if (localDBEngine != null)
            {
                localDBEngine.Dispose();
                // Clearing the field makes a second Dispose call do nothing.
                localDBEngine = null;
            }
        }

		protected string GetString(string stringCode)
        {
            System.Resources.ResourceManager resManager = DBTransfertStrings.ResourceManager;

            return resManager.GetString(stringCode);
        }

		protected void DisplayExportFailed(Exception excep)
        //  Inform user that the last data exchange operation is not successfull
        {
            if (DisplayMessage != null)
                DisplayMessage(excep.Message + "\n\n" + CommonWinFormDlg.GetString("DBExportationFailure"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        
        public virtual EFcBioModel GetDestDbContext()
        {
            /*  Function redefined in derived classes such as DBImport */
            return null;
        }

		/// <summary>
		/// Property giving the storage method of the database blobs
		/// </summary>
		protected DatabaseBlobsStorageMethods DatabaseBlobsStorageMethod
        {
            get
            {
                return databaseBlobsStorageMethod;
            }

            set
            {
                databaseBlobsStorageMethod = value;
            }
        }

        #region Options Properties
        public static bool CompressExportedDB
        {
            get
            {
                return compressExportedDB;
            }

            set
            {
                compressExportedDB = value;
            }
        }

        public static bool DeleteExportedDBafterCompress
        {
            get
            {
                return deleteExportedDBafterCompress;
            }

            set
            {
                deleteExportedDBafterCompress = value;
            }
        }

        public static string DatabasesExportFolder
        {
            get
            {
                return databasesExportFolder;
            }

            set
            {
                databasesExportFolder = value;
            }
        }

        #endregion

		/// <summary>
		/// Method that returns the folder in which the program is installed
		/// </summary>
        public string DatabaseEngineFolder
        {
            get
            {
                return Path.GetDirectoryName(Application.ExecutablePath);
            }
        }

		/// <summary>
		/// Method getting the root of all Dbms storage (SQLite or other Dbms)
		/// </summary>
        public string DbmsRootFolder
        {
            get
            {
                return _databaseFolder;
            }
        }

		/// <summary>
		/// Method getting the folder in which the exported or imported database file path is located
		/// </summary>
        public string DatabaseFolder
        {
            get
            {
                return _databaseFolder;
            }
        }

		/// <summary>
		/// Property accessor that permit to access the name of the blobs (Binary Large OBjects) folder of the databse where the
		/// exported or  imported data are stored
		/// </summary>
        public string DatabaseBlobsFolder
        {
            get
            {
                // The setter stores the database name, not a folder; the getter joins it as
                // "<folder>\<name>_blobs", e.g. folder C:\Data with name Lab gives
                // C:\Data\Lab_blobs.
                return _databaseFolder + @"\" + _databaseName + "_blobs";
            }

            set
            {
                _databaseName = value;
            }
        }

		/// <summary>
		/// Method getting the folder in which the exported or imported database visible artifacts are stored
		/// </summary>
        public string AddedDocStorageFolder
        {
            get
            {
                // Same root as DatabaseBlobsFolder, with RawData\AddedDocs added below it.
                return _databaseFolder + @"\" + _databaseName + @"_blobs\RawData\AddedDocs";
            }
        }

		/// <summary>
		/// Method getting the folder in which the exported or imported video excerpt files are stored.
		/// </summary>
        public string VideoStorageFolder
        {
            get
            {
                return _databaseFolder + @"\" + _databaseName + @"_blobs\RawData\ShotVideos";
            }
        }

		/// <summary>
		/// Method that creates the data Blobs destination directory if it doesn't already exist
		/// </summary>
		public bool CreateDstDB()
        {
            return true;
        }

		private void CreateExportEntitiesReference()
        {

        }

		/// <summary>
		/// Method that does the export of data on the DB2  database engine
		/// </summary>
		/// <returns>
		/// True if the export succeded
		/// </returns>
		private bool ExportData()
        {
            return true;
        }

		/// <summary>
		/// Virtual method that perform the whole export
		/// </summary>
		/// <param name="GetSrcDbContext">
		/// Callback to get the source data object for exportation</param>
		public virtual void Export(DBExchange.GetDbContextDlg GetSrcDbContext)
        {
        }

        /// <summary>
        /// Virtual method that perform the whole export
        /// </summary>
        /// <param name="GetSrcDbContext">
        /// Callback to get the source openned data object for exportation</param>
        protected void ExportWholeDB(EFcBioModel srcEFcModel)
        {
            // Null id lists mean nothing is filtered, so everything is exported.
            Export(srcEFcModel, GetDestDbContext(), null, null, null);
        }
        
        protected void ExportReferents(EFcBioModel srcEFcModel)
        {
            // The single Ids list is given to exactly one filter position, chosen by the calling
            // method; the other two stay null.
            Export(srcEFcModel, GetDestDbContext(), Ids, null, null);
        }

        protected void ExportPatients(EFcBioModel srcEFcModel)
        {
            Export(srcEFcModel, GetDestDbContext(), null, Ids, null);
        }

        protected void ExportTests(EFcBioModel srcEFcModel)
        {
            Export(srcEFcModel, GetDestDbContext(), null, null, Ids);
        }

        /// <summary>
        /// Virtual method that perform the whole export
        /// </summary>
        /// <param name="GetSrcDbContext">
        /// Callback to get the source data object for exportation</param>
        protected virtual void Export(EFcBioModel srcEFcModel, EFcBioModel dbContext, List<int> referentIds, List<int> patientIds, List<int> testIds)
        {
           
        }

        protected void ExportGaitRef(EFcBioModel srcEFcModel)
        {
            
        }

        protected void CheckSpatioTempParamRef(SpatioTempParamRef spatioTempParamRef)
        {
            try
            {
            }
            catch (Exception excep)
            { 
                // The UE value of the reference is added to the message to show which record
                // failed; the inner message is added only when one exists.
                App.NotificationDisplay(this, excep.Message + "\n  UE: " + spatioTempParamRef.SpatioTempParamRefUE + (excep.InnerException != null ? "\nInner: " + excep.InnerException.Message : ""), System.Diagnostics.TraceEventType.Error, "CheckSpatioTempParamRef");
                
            }
        }

        public static string CategoryName
        {
            get
            {
                return "DBExchange";
            }
        }
        
        /// <summary>
        /// Called to restore main options from the settings file.
        /// </summary>
        /// <param name="reader">Settings source.</param>
        public static void LoadSettings(System.Xml.XmlReader reader)
        {
        }

        /// <summary>
        /// Saves main configurations into the settings file.
        /// </summary>
        /// <param name="writer">Settings destination.</param>
        public static void SaveSettings(System.Xml.XmlWriter writer)
        {
            writer.WriteStartElement(CategoryName);                     //DBExchange
            writer.WriteElementString("CompressExportedDB", Convert.ToString(compressExportedDB));
            writer.WriteElementString("DeleteExportedDBafterCompress", Convert.ToString(deleteExportedDBafterCompress));
            // A null export folder is written as an empty element.
            writer.WriteElementString("DatabasesExportFolder", databasesExportFolder);
            writer.WriteEndElement();
        }
    }
}
