using System;
using System.Collections.Generic;
using NLog;
using System.IO;
using System.Windows.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using System.Linq;
using System.Reflection;
using Ralralin.Utility_classes;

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

        protected static readonly Logger Log = LogManager.GetCurrentClassLogger();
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
        public DBExportModes ExportMode=DBExportModes.WholeDB;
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
            _databaseName = databaseName;
            _databaseFolder = DatabasesExportFolder ?? DBSetupForm.DBSettings.DataBasesRootFolder;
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
            return MessageUtilities.GetString(stringCode);
        }

		protected void DisplayExportFailed(Exception excep)
        //  Inform user that the last data exchange operation is not successfull
        {
            if (DisplayMessage != null)
                DisplayMessage(excep.Message + "\n\n" + MessageUtilities.GetString("DBExportationFailure"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        
        public virtual EFcBioModel GetDestDbContext()
        {
            /*  Function redefined in derived classes such as DBImport */
            return localDBEngine?.GetAppDbContext();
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
            Directory.CreateDirectory(DatabaseBlobsFolder.Replace('\\', Path.DirectorySeparatorChar));
            localDBEngine?.Dispose();
            localDBEngine = new SQLengine(SQLengineTypes.SQLite, _databaseName, Path.Combine(_databaseFolder, _databaseName + DBSetup.SQLiteExtension));
            if (localDBEngine.Connect(out Exception exception))
                return true;
            Log.Error(exception, "DBExchange.CreateDstDB");
            localDBEngine = null;
            return false;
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
            if (!CreateDstDB())
                return;
            using (EFcBioModel srcEFcModel = GetSrcDbContext())
                ExportByMode(srcEFcModel);
        }

        /// <summary>
        /// Copies what ExportMode names; unknown values fall to a full copy.
        /// </summary>
        protected void ExportByMode(EFcBioModel srcEFcModel)
        {
            switch (ExportMode)
            {
                default:
                case DBExportModes.WholeDB:
                    ExportWholeDB(srcEFcModel);
                    break;
                case DBExportModes.Referents:
                    ExportReferents(srcEFcModel);
                    break;
                case DBExportModes.Patients:
                    ExportPatients(srcEFcModel);
                    break;
                case DBExportModes.Tests:
                    ExportTests(srcEFcModel);
                    break;
            }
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
            try
            {
                using (dbContext)
                    CopyData(srcEFcModel, dbContext, referentIds, patientIds, testIds, false, false);
            }
            catch (Exception excep)
            {
                Log.Error(excep, "DBExchange.Export");
                DisplayExportFailed(excep);
            }
        }

        protected void ExportGaitRef(EFcBioModel srcEFcModel)
        {
            using (EFcBioModel dbContext = GetDestDbContext())
                CopyGaitReferences(srcEFcModel, dbContext);
        }

        /// <summary>
        /// Copies the chosen referents, patients and tests (all of them, with the shared lists and
        /// gait references, when no ids are given) from srcEFcModel into dbContext. A referent or
        /// patient already there (same names, and birth date for patients) is reused unless asked
        /// to create them all.
        /// </summary>
        protected void CopyData(EFcBioModel srcEFcModel, EFcBioModel dbContext, List<int> referentIds, List<int> patientIds, List<int> testIds, bool createAllReferents, bool createAllPatients)
        {
            bool whole = referentIds == null && patientIds == null && testIds == null;
            if (whole)
            {
                CopyGaitReferences(srcEFcModel, dbContext);
                foreach (SharedDefinition definition in srcEFcModel.SharedDefinitions.AsNoTracking().ToList())
                    if (!dbContext.IsSharedDefinitionExists(definition.Filename, definition.DefType))
                        dbContext.SaveSharedDefinition(definition.Filename, definition.DefType, definition.Data);
                foreach (View view in srcEFcModel.Views.AsNoTracking().ToList())
                    if (!dbContext.IsViewExists(view.Name))
                        dbContext.Views.Add(CopyRow(srcEFcModel, view));
                foreach (CaptureSetup setup in srcEFcModel.CaptureSetups.AsNoTracking().ToList())
                    if (!dbContext.IsCaptureSetupExists(setup.Name))
                        dbContext.CaptureSetups.Add(CopyRow(srcEFcModel, setup));
                dbContext.SaveChanges();
            }
            foreach (Referent referent in srcEFcModel.Referents.Include(r => r.Person).Where(r => whole || (referentIds != null && referentIds.Contains(r.ReferentId))).ToList())
            {
                if (createAllReferents || dbContext.GetReferentFrom(referent.FirstName, referent.LastName) == null)
                {
                    Referent copy = CopyReferent(srcEFcModel, referent);
                    dbContext.CheckProfessionFrom(copy);
                    dbContext.CheckOrganizationFrom(copy);
                    dbContext.Referents.Add(copy);
                    dbContext.SaveChanges();
                }
            }
            List<int> patients = srcEFcModel.Patients.Where(p => whole || (patientIds != null && patientIds.Contains(p.PatientId))).Select(p => p.PatientId).ToList();
            foreach (int patientId in patients)
                CopyPatient(srcEFcModel, dbContext, srcEFcModel.GetPatientFrom(patientId), createAllPatients);
            List<int> tests = srcEFcModel.Tests.Where(t => whole || (testIds != null && testIds.Contains(t.TestId)) || (patientIds != null && patientIds.Contains(t.Patient.PatientId)))
                .Select(t => t.TestId).ToList();
            foreach (int testId in tests)
                CopyTest(srcEFcModel, dbContext, srcEFcModel.GetTestFrom(testId, EFcBioModel.DocPartsToLoad.all), createAllPatients);
        }

        Referent CopyReferent(EFcBioModel srcEFcModel, Referent referent)
        {
            Referent copy = CopyRow(srcEFcModel, referent);
            copy.Person = CopyRow(srcEFcModel, referent.Person);
            Referent loaded = srcEFcModel.GetReferentFrom(referent.ReferentId, true);
            copy.Profession = loaded.Profession == null ? null : new Profession(loaded.Profession.ProfessionId);
            copy.Organization = loaded.Organization == null ? null : new Organization(loaded.Organization);
            return copy;
        }

        Patient CopyPatient(EFcBioModel srcEFcModel, EFcBioModel dbContext, Patient patient, bool createAllPatients)
        {
            if (patient == null)
                return null;
            if (!createAllPatients)
            {
                Patient existing = dbContext.GetPatientFrom(patient.FirstName, patient.LastName, patient.BirthDate);
                if (existing != null)
                    return existing;
            }
            Patient copy = CopyRow(srcEFcModel, patient);
            copy.Person = CopyRow(srcEFcModel, patient.Person);
            copy.ShoeSize = patient.ShoeSize == null ? null : dbContext.GetShoeSize(patient.ShoeSize) ?? CopyRow(srcEFcModel, patient.ShoeSize);
            copy.SubjectCategory = patient.SubjectCategory == null ? null : dbContext.GetSubjectCategory(patient.SubjectCategory.CategoryName) ?? CopyRow(srcEFcModel, patient.SubjectCategory);
            copy.Profession = patient.Profession == null ? null : dbContext.GetProfession(patient.Profession.ProfessionId) ?? new Profession(patient.Profession.ProfessionId);
            copy.BiometricParameterSet = patient.BiometricParameterSet == null ? null : CopyRow(srcEFcModel, patient.BiometricParameterSet);
            dbContext.CheckPatient(copy);
            dbContext.Patients.Add(copy);
            dbContext.SaveChanges();
            return copy;
        }

        void CopyTest(EFcBioModel srcEFcModel, EFcBioModel dbContext, Test test, bool createAllPatients)
        {
            Test copy = Test.Create(test.Referent1Id, test.DateTimeCreation, test.Duration, test.Frequency, test.VideoCount, test.VideoFrameRate,
                test.TestType == null ? null : new TestType(test.TestType.TestTypeName, test.TestType.Description), null,
                CopyPatient(srcEFcModel, dbContext, test.Patient, createAllPatients));
            CopyValues(srcEFcModel, test, copy);
            if (test.MeasureSystem != null)
                copy.MeasureSystem = CopyRow(srcEFcModel, test.MeasureSystem);
            if (test.AmbulatoryAid != null)
                copy.AmbulatoryAid = CopyRow(srcEFcModel, test.AmbulatoryAid);
            if (test.AssistiveDevice != null)
                copy.AssistiveDevice = CopyRow(srcEFcModel, test.AssistiveDevice);
            if (test.CaptureView != null)
                copy.CaptureView = dbContext.GetCaptureView(test.CaptureView.Name) ?? CopyRow(srcEFcModel, test.CaptureView);
            if (test.GaitReference != null)
                copy.GaitReference = dbContext.GetGaitReference(test.GaitReference.Name);
            if (test.DocRecord != null)
            {
                copy.DocRecord = DocRecord.Create(test.DocRecord.Data);
                foreach (DocData docData in test.DocRecord.DocDataSet)
                    CopyValues(srcEFcModel, docData, DocData.Create(docData.DataType, docData.Data, copy.DocRecord));
                foreach (DocDefinition definition in test.DocRecord.DocDefinitionSet)
                    DocDefinition.Create(definition.DefType, definition.Data, copy.DocRecord);
            }
            foreach (FootSupport support in test.FootSupports)
            {
                FootSupport supportCopy = CopyRow(srcEFcModel, support);
                if (support.FootContact != null)
                    supportCopy.FootContact = CopyRow(srcEFcModel, support.FootContact);
                copy.FootSupports.Add(supportCopy);
            }
            foreach (GlobalGaitParam ggp in test.GlobalGaitParams)
                copy.GlobalGaitParams.Add(CopyRow(srcEFcModel, ggp));
            foreach (SpatioTempParam stp in test.SpatioTempParams)
            {
                SpatioTempParam stpCopy = CopyRow(srcEFcModel, stp);
                foreach (RealData4 data in stp.Parameters)
                    stpCopy.Parameters.Add(CopyRow(srcEFcModel, data));
                copy.SpatioTempParams.Add(stpCopy);
            }
            dbContext.CheckReferentOf(copy, srcEFcModel);
            dbContext.NewTest(copy);
        }

        /// <summary>
        /// A new row of the same type with the source's mapped values (and owned parts), but without
        /// its database-made id and foreign keys, so that the destination makes its own.
        /// </summary>
        protected static T CopyRow<T>(EFcBioModel srcEFcModel, T source) where T : class
        {
            T copy = (T)Activator.CreateInstance(source.GetType(), nonPublic: true);
            CopyValues(srcEFcModel, source, copy);
            return copy;
        }

        static void CopyValues(EFcBioModel srcEFcModel, object source, object copy)
        {
            IEntityType entityType = srcEFcModel.Model.FindEntityType(source.GetType());
            foreach (IProperty property in entityType.GetProperties())
            {
                if (property.IsShadowProperty() || property.IsForeignKey() || (property.IsPrimaryKey() && property.ValueGenerated != ValueGenerated.Never))
                    continue;
                SetMember(copy, property.PropertyInfo, property.FieldInfo, GetMember(source, property.PropertyInfo, property.FieldInfo));
            }
            foreach (INavigation navigation in entityType.GetNavigations().Where(n => n.GetTargetType().IsOwned()))
            {
                object owned = GetMember(source, navigation.PropertyInfo, navigation.FieldInfo);
                if (owned == null)
                    continue;
                object ownedCopy = Activator.CreateInstance(owned.GetType(), nonPublic: true);
                foreach (IProperty property in navigation.GetTargetType().GetProperties().Where(p => !p.IsShadowProperty() && !p.IsPrimaryKey()))
                    SetMember(ownedCopy, property.PropertyInfo, property.FieldInfo, GetMember(owned, property.PropertyInfo, property.FieldInfo));
                SetMember(copy, navigation.PropertyInfo, navigation.FieldInfo, ownedCopy);
            }
        }

        static object GetMember(object owner, PropertyInfo propertyInfo, FieldInfo fieldInfo)
        {
            return propertyInfo != null ? propertyInfo.GetValue(owner) : fieldInfo.GetValue(owner);
        }

        static void SetMember(object owner, PropertyInfo propertyInfo, FieldInfo fieldInfo, object value)
        {
            MethodInfo setter = propertyInfo?.GetSetMethod(true);
            if (setter != null)
                setter.Invoke(owner, new[] { value });
            else
                fieldInfo?.SetValue(owner, value);
        }

        /// <summary>
        /// Copies the gait references missing from dbContext, with their reference parameters.
        /// </summary>
        void CopyGaitReferences(EFcBioModel srcEFcModel, EFcBioModel dbContext)
        {
            foreach (GaitReference reference in srcEFcModel.GaitReferences.Include(g => g.SpatioTempParamRefs).ThenInclude(s => s.Parameters).ToList())
            {
                if (dbContext.IsGaitReferenceExists(reference.Name))
                    continue;
                GaitReference copy = CopyRow(srcEFcModel, reference);
                foreach (SpatioTempParamRef spatioTempParamRef in reference.SpatioTempParamRefs)
                {
                    SpatioTempParamRef refCopy = CopyRow(srcEFcModel, spatioTempParamRef);
                    foreach (RealData4 data in spatioTempParamRef.Parameters)
                        refCopy.Parameters.Add(CopyRow(srcEFcModel, data));
                    CheckSpatioTempParamRef(refCopy);
                    copy.SpatioTempParamRefs.Add(refCopy);
                }
                dbContext.GaitReferences.Add(copy);
            }
            dbContext.SaveChanges();
        }

        protected void CheckSpatioTempParamRef(SpatioTempParamRef spatioTempParamRef)
        {
            try
            {
                spatioTempParamRef.OrderParameters();
            }
            catch (Exception excep)
            { 
                // The UE value of the reference is added to the message to show which record
                // failed; the inner message is added only when one exists.
                Log.Error("CheckSpatioTempParamRef: " + excep.Message + "\n  UE: " + spatioTempParamRef.SpatioTempParamRefUE + (excep.InnerException != null ? "\nInner: " + excep.InnerException.Message : ""));
                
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
            // Reads back what SaveSettings writes; a missing entry leaves its option as it is.
            if (reader.MoveToContent() != System.Xml.XmlNodeType.Element || (reader.Name != CategoryName && !reader.ReadToFollowing(CategoryName)))
                return;
            System.Xml.Linq.XElement category = System.Xml.Linq.XElement.Load(reader.ReadSubtree());
            if (bool.TryParse((string)category.Element("CompressExportedDB"), out bool compress))
                compressExportedDB = compress;
            if (bool.TryParse((string)category.Element("DeleteExportedDBafterCompress"), out bool delete))
                deleteExportedDBafterCompress = delete;
            string folder = (string)category.Element("DatabasesExportFolder");
            if (folder != null)
                databasesExportFolder = folder.Length == 0 ? null : folder;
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
