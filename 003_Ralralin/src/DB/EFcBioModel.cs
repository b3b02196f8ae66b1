using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.EntityFrameworkCore;
using Ralralin.UserControls;
using Ralralin.CaptureUserControls;

namespace Ralralin.DB
{
    /// <summary>
    /// Entity Framework Core context for the whole workstation database. Besides the DbSets, it
    /// wraps lookups, creation, update and deletion of patients, referents, tests, calibrations,
    /// definitions, views, capture setups and gait references, plus filling of user interface
    /// tables and keyword search.
    /// </summary>
    public class EFcBioModel : DbContext
    {
        private string dataBaseName;
        private string dbPath;
        private SQLengine sqlEngine;
        /// <summary>
        /// Static keyword tables are shared by every context instance and are filled once in the
        /// static constructor.
        /// </summary>
        private static string[] referentSearchKeywords;
        private static string[] patientSearchKeywords;
        private static string[] testSearchKeywords;
        private static string[] testSearchKeywords2;
        private DbSet<AmbulatoryAid> ambulatoryAids;
        private DbSet<AssistiveDevice> assistiveDevices;
        private DbSet<BiometricParameterSet> biometricParameterSets;
        private DbSet<Calibration> calibrations;
        private DbSet<CalibrationDocRecord> calibrationDocRecords;
        private DbSet<CaptureSetup> captureSetups;
        private DbSet<CaptureView> captureViews;
        private DbSet<DBInfo> dataBaseInfo;
        private DbSet<DocData> docDatas;
        private DbSet<DocDefinition> docDefinitions;
        private DbSet<DocRecord> docRecords;
        private DbSet<FootContact> footContacts;
        private DbSet<FootSupport> footSupports;
        private DbSet<GaitReference> gaitReferences;
        private DbSet<GaitRefTest> gaitRefTests;
        private DbSet<GlobalGaitParam> globalGaitParams;
        private DbSet<MeasureSystem> measureSystems;
        private DbSet<Organization> organizations;
        private DbSet<Patient> patients;
        private DbSet<Profession> professions;
        private DbSet<Referent> referents;
        private DbSet<SharedDefinition> sharedDefinitions;
        private DbSet<ShoeSize> shoeSizes;
        private DbSet<SpatioTempParam> spatioTempParams;
        private DbSet<SpatioTempParamRef> spatioTempParamRefs;
        private DbSet<SubjectCategory> subjectCategories;
        private DbSet<Test> tests;
        private DbSet<TestType> testTypes;
        private DbSet<View> views;
        private DbSet<ViewTest> viewTests;
        public string DataBaseName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
            }
        }
        public virtual string DbPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
            }
        }
        public virtual string DbStdRootFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        /// <summary>
        /// Constructor for callers that already built untyped options, for example a shared
        /// configuration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EFcBioModel(DbContextOptions options)
        {
        }
        /// <summary>
        /// Builds the context from a database name alone. Connection details are then derived by
        /// this class rather than passed in options.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EFcBioModel(string dataBaseName)
        {
        }
        public SQLengine SqlEngine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
            }
        }
        /// <summary>
        /// Hook run when a new database is created. It is virtual so that derived models can seed
        /// their own data.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DoOnCreateDataBase()
        {
        }
        /// <summary>
        /// Maps a resource key such as "db_Male" to the display text. It is static because the
        /// static constructor calls it before any instance exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string Translate(string key)
        {
            return null;
        }
        /// <summary>
        /// Records name in the DBInfo table, which holds the single database description row.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateDBInfo(string name)
        {
        }
        public DBInfo DatabaseInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Profession GetProfession(string profession)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsProfessionExists(string profession)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveProfession(string name)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckProfessionFrom(Referent referent)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckProfessionFrom(Patient patient)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Profession CheckProfession(Profession profession)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetProfessions()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Organization GetOrganization(string organization)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsOrganizationExists(string organization)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveOrganization(string name)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckOrganizationFrom(Referent referent)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetOrganizations()
        {
            return null;
        }
        /// <summary>
        /// Fills table with one page of referents. startIdx and itemCount select the page, rec
        /// picks the sort column, and filter narrows the rows. The return value is a count the
        /// caller can use for paging.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int FillDataTableWithReferents(DataTable table, int itemCount = 0, int startIdx = 0, ReferentColumns rec = ReferentColumns.LastName, string filter = null)
        {
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PersonIdentity> GetReferentIdentities()
        {
            return null;
        }
        /// <summary>
        /// The three lists are filled in parallel, so index i in firstnames, lastnames and ids
        /// (when given) describes the same referent as entry i of the returned names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetReferentsNames(List<string> firstnames, List<string> lastnames, List<int> ids = null)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetReferentsNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetReferentSearchStrings()
        {
            return null;
        }
        public static string[] ReferentSearchKeywords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        /// <summary>
        /// criteria are the user's search tokens. Tokens matching ReferentSearchKeywords act as
        /// filters, but that table is null, so only plain text tokens can apply here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindReferentIdsBy(List<string> criteria)
        {
            return null;
        }
        /// <summary>
        /// profession and organization are optional. When omitted, the match relies on first and
        /// last name alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Referent GetReferentFrom(string firstName, string lastName, string profession = null, string organization = null)
        {
            return null;
        }
        /// <summary>
        /// referentId is nullable because patients and tests may have no referent. wProfOrg asks
        /// for the profession and organization to be loaded with the referent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Referent GetReferentFrom(int? referentId, bool wProfOrg = false)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetReferentIdFrom(string firstName, string lastName)
        {
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetReferentFullName(int referentId)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool NewReferent(Referent referent)
        {
            return true;
        }
        /// <summary>
        /// firstName and lastName identify the stored row to replace, so the referent's new name
        /// may differ from them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateReferent(string firstName, string lastName, Referent referent)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeleteReferent(string firstName, string lastName)
        {
        }
        /// <summary>
        /// Makes sure the patient's referent exists in this database. srcEFcModel is the context
        /// the patient came from, which allows copying between two databases.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckReferentOf(Patient patient, EFcBioModel srcEFcModel)
        {
        }
        /// <summary>
        /// Same as the patient overload, for a test's referent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckReferentOf(Test test, EFcBioModel srcEFcModel)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSubjectCategoriesNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SubjectCategory GetSubjectCategory(string name)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsSubjectCategoryExists(string name)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveSubjectCategory(string name)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckShoeSizesOf(Patient patient)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsShoeSizeExists(ShoeKind kind, ShoeSizeUnit unit, float size)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsShoeSizeExists(ShoeSize shoeSize)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ShoeSize GetShoeSize(ShoeSize shoeSize)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckShoeSizeFrom(Patient patient)
        {
        }
        /// <summary>
        /// Patient counterpart of FillDataTableWithReferents: a page of patients selected by
        /// startIdx and itemCount, sorted by pac and filtered by filter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int FillDataTableWithPatients(DataTable table, int itemCount = 0, int startIdx = 0, PatientColumns pac = PatientColumns.LastName, string filter = null)
        {
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PersonIdentity> GetPersonIdentities()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetPatientNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetPatientSearchStrings()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCountryCodes()
        {
            return null;
        }
        public static string[] PatientSearchKeywords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        /// <summary>
        /// Tokens are matched against PatientSearchKeywords by index, for example birth date
        /// bounds, age, sex, size and weight. Other tokens are treated as plain text.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindPatientIdsBy(List<string> criteria)
        {
            return null;
        }
        /// <summary>
        /// Without a birth date, two patients with the same name cannot be told apart. Use the
        /// birth date overload when that can happen.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Patient GetPatientFrom(string firstName, string lastName)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Patient GetPatientFrom(string firstName, string lastName, DateTime birthDate)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Patient GetPatientFrom(int patientId)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetPatientId(string firstName, string lastName)
        {
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetPatientFullName(int patientId)
        {
            return null;
        }
        /// <summary>
        /// Sets the Entity Framework tracking state across a patient's graph. exceptPatient leaves
        /// the root alone, and withReferent includes the referent. Unchanged is the default, so the
        /// related rows are attached without being reinserted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetPatientState(Patient patient, EntityState state = EntityState.Unchanged, bool exceptPatient = false, bool withReferent = true)
        {
        }
        /// <summary>
        /// Attaches a patient's related lookups to existing rows before saving, so shared rows such
        /// as professions and shoe sizes are not duplicated.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckPatient(Patient patient)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool NewPatient(Patient patient)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdatePatient(string firstName, string lastName, Patient patient)
        {
        }
        /// <summary>
        /// onlyTests keeps the patient row and removes only their tests.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeletePatient(string firstName, string lastName, bool onlyTests)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MeasureSystem GetMeasureSystem(int? measureSystemId)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MeasureSystem GetMeasureSystem(string name, string manufacturer = null)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveMeasureSystem(string name)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsMeasureSystemExists(string name, string manufacturer = null)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckMeasureSystemsOf(Test test)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetMeasureSystemNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AmbulatoryAid GetAmbulatoryAid(string name, string manufacturer = null)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsAmbulatoryAidExists(string name, string manufacturer = null)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveAmbulatoryAid(string name)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckAmbulatoryAidsOf(Test test)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetAmbulatoryAidNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AssistiveDevice GetAssistiveDevice(string name, string manufacturer = null)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsAssistiveDeviceExists(string name, string manufacturer = null)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveAssistiveDevice(string name)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckAssistiveDevicesOf(Test test)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetAssistiveDeviceNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TestType GetTestType(string testType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsTestTypeExists(string testTypeName)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveTestType(string testTypeName)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckTestTypeOf(Test test)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetTestTypeNames()
        {
            return null;
        }
        /// <summary>
        /// Test counterpart of the paged fill. Its default sort is the test id rather than a name.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int FillDataTableWithTests(DataTable table, int itemCount = 0, int startIdx = 0, TestColumns toc = TestColumns.TestId, string filter = null)
        {
            return 0;
        }
        /// <summary>
        /// Tokens are matched against TestSearchKeywords by index. See the order kept in the static
        /// constructor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindTestIdsBy(List<string> criteria)
        {
            return null;
        }
        public static string[] TestSearchKeywords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        /// <summary>
        /// Unpaged fill. It returns the ids of the rows it added, so the caller can map grid rows
        /// back to tests.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<int> FillDataTableWithTests(DataTable table, string filter = null)
        {
            return null;
        }
        /// <summary>
        /// Gait selection search. It uses TestSearchKeywords2, not TestSearchKeywords.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindTestIdsForGait(string filter = null)
        {
            return null;
        }
        public static string[] TestSearchKeywords2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetTestDisplayNameFrom(int testId)
        {
            return null;
        }
        /// <summary>
        /// docPartsToLoad limits how much of the test document is read. The default loads only the
        /// core, so callers needing foot supports or everything must ask for them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Test GetTestFrom(int testId, DocPartsToLoad docPartsToLoad = DocPartsToLoad.onlyDocumentCore)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LogError(Exception exception, string context)
        {
        }
        /// <summary>
        /// exceptTest leaves the test entity itself untouched while its related entities get state.
        /// Used to stop Entity Framework from reinserting rows that already exist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTestStateUnchanged(Test test, EntityState state = EntityState.Unchanged, bool exceptTest = false)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void NewTest(Test test)
        {
        }
        /// <summary>
        /// testId is the stored test that test is checked against before saving.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void CheckTest(int testId, Test test)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeleteTest(int testId)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeleteTestsOf(int patientId)
        {
        }
        /// <summary>
        /// Removes every test in the database, not just those of one patient.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void TruncateTests()
        {
        }
        /// <summary>
        /// A calibration is identified by file name together with its type, so the same file name
        /// may exist once per CalibrationTypes value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCalibrationExists(string fpFilename, CalibrationTypes calibrationType)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCalibration(CalibrationTypes calibrationType, string filename)
        {
        }
        /// <summary>
        /// Stores the calibration bytes directly instead of reading them from filename.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCalibration(string filename, CalibrationTypes calibrationType, byte[] calibData)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveCalibration(string filename, CalibrationTypes calibrationType)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCalibrations(CalibrationTypes calibrationType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Calibration GetCalibration(string filename, CalibrationTypes calibrationType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCalibrationAssociatedTo(CalibrationTypes calibrationType, string filename, Test test)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddCalibrationTest(Test test, CalibrationTypes calibrationType, string filePath)
        {
            return true;
        }
        /// <summary>
        /// Adds a calibration from memory, with an explicit calibration date in place of one taken
        /// from a file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddCalibrationTest(Test test, CalibrationTypes calibrationType, string name, byte[] calibData, DateTime calibrationDate)
        {
            return true;
        }
        /// <summary>
        /// A definition is read per document record and per DefinitionTypes value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocDefinition GetDocDefinition(DocRecord docRecord, DefinitionTypes definitionType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSharedDefinitions(DefinitionTypes definitionType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsSharedDefinitionExists(string name, DefinitionTypes definitionType)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SharedDefinition GetSharedDefinition(string name, DefinitionTypes definitionType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSharedDefinitionNames(DefinitionTypes definitionType)
        {
            return null;
        }
        /// <summary>
        /// Shared definitions are keyed by name and type together, like calibrations.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveSharedDefinition(string name, DefinitionTypes definitionType, byte[] data)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveSharedDefinition(string name, DefinitionTypes definitionType)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CopyDocRecordData(DocRecord docRecord)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocData GetDocData(DocRecord docRecord, DataTypes dataType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<DocData> GetDocDataList(DocRecord docRecord, DataTypes dataType)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsViewExists(string viewName)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsViewAssociatedTo(string viewName, Test test)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TestCountAssociatedToView(string viewName)
        {
            return 0;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> TestIdsAssociatedToView(string viewName)
        {
            return null;
        }
        /// <summary>
        /// Views are named and linked to tests through ViewTest rows. AddView creates the view, and
        /// AddViewTest only adds the link.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddView(Test test, IViewControl viewControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveView(string viewName)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddViewTest(Test test, IViewControl viewControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveViewTest(Test test, IViewControl viewControl)
        {
        }
        /// <summary>
        /// Removes the link between the test and the view. The view itself is kept.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveViewTest(int testId, string viewName)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTest GetViewTest(int testId, int viewId)
        {
            return null;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateView(IViewControl viewControl)
        {

        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateViewFrom(View view, IViewControl viewControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<View> GetViews(Test test)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetViewNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public View GetView(string viewName)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public View GetView(int viewId)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCaptureSetupExists(string setupName)
        {
            return true;
        }
        /// <summary>
        /// Capture setups are keyed by name, as read from the wizard control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCaptureSetup(Test test, CaptureWizardUserControl captureWizardControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateCaptureSetup(CaptureWizardUserControl captureWizardControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaptureSetup GetCaptureSetup(string setupName)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCaptureSetupNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteCaptureSetup(string setupName)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCaptureViewExists(string viewName)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckCaptureView(CaptureView captureView)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCaptureView(Test test, CaptureHostUserControl captureViewControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveCaptureView(string viewName)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateCaptureView(CaptureHostUserControl captureViewControl)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaptureView GetCaptureView(int viewId)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaptureView GetCaptureView(string viewName)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCaptureViewNames()
        {
            return null;
        }
        /// <summary>
        /// Fills table with every gait reference, without paging.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void FillDataTableWithGaitReferences(DataTable table)
        {
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GaitReference GetGaitReference(string gaitReferenceName)
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> GetGaitReferenceNames()
        {
            return null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsGaitReferenceExists(string gaitReferenceName)
        {
            return true;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteGaitReference(string gaitReferenceName)
        {
        }
        /// <summary>
        /// Checks the link between a gait reference and a test through GaitRefTests, not the
        /// reference itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsGaitRefExists(int gaitReferenceId, int testId)
        {
            return true;
        }
        /// <summary>
        /// Builds the search keyword tables once per process, when the type is first used. Each
        /// entry passes through Translate, so the keywords users type are the translated texts, not
        /// the "db_" keys. A change of language after the type is first used is not picked up.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EFcBioModel()
        {
            // No referent keywords are defined, so ReferentSearchKeywords stays null. Callers must
            // handle null here rather than an empty array.
            referentSearchKeywords = null;
            // The position of each keyword is its identity. The criterion helpers take a
            // keywordIndex into this array, so entries may only be appended. Inserting or
            // reordering entries silently shifts every index used by the patient search.
            patientSearchKeywords = new string[]
            {
                Translate("db_?BornAfter"), Translate("db_?BornBefore"), Translate("db_?AgeGE"), Translate("db_?AgeLT"), Translate("db_?TestCountGE"), Translate("db_Male"), Translate("db_Female"), Translate("db_?SizeGE"), Translate("db_?SizeLT"), Translate("db_?WeightGE"), Translate("db_?WeightLT")
            };
            // Keyword order for test searches. Indexes into this array select the criterion, so
            // new entries belong at the end. Index 9 onward ("TestTypeContains", "RefContains",
            // "AddedDocs") are text or flag criteria, while the earlier ones are dates or counts.
            testSearchKeywords = new string[]
            {
                Translate("db_?After"), Translate("db_?Before"), Translate("db_?VideoGE"), Translate("db_?EMGGE"), Translate("db_?ADGE"), Translate("db_?3DGE"), Translate("db_?FPGE"), Translate("db_?FootGE"), Translate("db_?FootLT"), Translate("db_?TestTypeContains"), Translate("db_?RefContains"), Translate("db_?AddedDocs")
            };
            // A shorter keyword set shared with the gait test lookup. It reuses some keys from the
            // two other tables, but at different positions. For example, "AgeGE" is index 2 here
            // and index 2 in the patient table, while "FootGE" is index 6 here and index 7 in the
            // test table. An index is only meaningful together with the array it was taken from.
            testSearchKeywords2 = new string[]
            {
                Translate("db_?After"), Translate("db_?Before"), Translate("db_?AgeGE"), Translate("db_?AgeLT"), Translate("db_Male"), Translate("db_Female"), Translate("db_?FootGE"), Translate("db_?FootLT")
            };
        }
        /// <summary>
        /// Range test over integers, used with bounds taken from GE/LT criteria.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsInRange(int value, int min, int max)
        {
            return true;
        }
        /// <summary>
        /// Float overload of the range test, used for measures such as size and weight criteria.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsInRange(float value, float min, float max)
        {
            return true;
        }
        /// <summary>
        /// Looks up the keyword at keywordIndex in the given table among the criteria. defaultValue
        /// is returned when no decision can be made from the criteria, so callers choose whether a
        /// missing keyword means include or exclude.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasCriterion(List<string> criteria, string[] keywords, int keywordIndex, bool defaultValue)
        {
            return true;
        }
        /// <summary>
        /// Integer form of a keyword criterion. defaultValue (0 unless given) stands in when the
        /// keyword is absent, so a caller testing "&gt;= n" with the default gets a bound that
        /// every non-negative count passes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetIntCriterion(List<string> criteria, string[] keywords, int keywordIndex, int defaultValue = 0)
        {
            return 0;
        }
        /// <summary>
        /// String form of a keyword criterion, used for the "contains" style keywords. It has no
        /// default parameter, unlike the other helpers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetStringCriterion(List<string> criteria, string[] keywords, int keywordIndex)
        {
            return null;
        }
        /// <summary>
        /// Date form of a keyword criterion. The caller supplies defaultValue, typically an extreme
        /// date, so an absent "after" or "before" bound does not narrow the result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DateTime GetDateCriterion(List<string> criteria, string[] keywords, int keywordIndex, DateTime defaultValue)
        {
            return default(DateTime);
        }
        public virtual DbSet<AmbulatoryAid> AmbulatoryAids
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<AssistiveDevice> AssistiveDevices
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<BiometricParameterSet> BiometricParameterSets
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<Calibration> Calibrations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<CalibrationDocRecord> CalibrationDocRecords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<CaptureSetup> CaptureSetups
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<CaptureView> CaptureViews
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<DBInfo> DataBaseInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<DocData> DocDatas
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<DocDefinition> DocDefinitions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<DocRecord> DocRecords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<FootContact> FootContacts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<FootSupport> FootSupports
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<GaitReference> GaitReferences
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<GaitRefTest> GaitRefTests
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<GlobalGaitParam> GlobalGaitParams
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<MeasureSystem> MeasureSystems
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<Organization> Organizations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<Patient> Patients
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<Profession> Professions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<Referent> Referents
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<SharedDefinition> SharedDefinitions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<ShoeSize> ShoeSizes
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<SpatioTempParam> SpatioTempParams
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<SpatioTempParamRef> SpatioTempParamRefs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<SubjectCategory> SubjectCategories
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<Test> Tests
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<TestType> TestTypes
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<View> Views
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public virtual DbSet<ViewTest> ViewTests
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return null;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        /// <summary>
        /// Typed-options constructor, the form the Entity Framework Core service registration
        /// expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EFcBioModel(DbContextOptions<EFcBioModel> options)
        {
        }
        /// <summary>
        /// Called by Entity Framework Core when the context is first used. It is the place where a
        /// context created from a name gets its provider configuration.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
        }
        /// <summary>
        /// Mapping for SpatioTempParam, kept separate so that OnModelCreating stays readable.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigureSpatioTempParam(ModelBuilder modelBuilder)
        {
        }
        /// <summary>
        /// Mapping for SpatioTempParamRef, the reference counterpart of SpatioTempParam.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigureSpatioTempParamRef(ModelBuilder modelBuilder)
        {
        }
        /// <summary>
        /// Model mapping. The spatio-temporal parameter tables are configured by the two helpers
        /// above, so keep their calls inside this override, or those entities lose their mapping.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
        }
        /// <summary>
        /// Flattened referent used as a grid row, with profession and organization as plain text.
        /// </summary>
        private class ReferentRow
        {
            private string firstName;
            private string lastName;
            private string profession;
            private string organization;
            public string FirstName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string LastName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string Profession
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string Organization
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReferentRow(Referent referent)
            {
            }
        }
        /// <summary>
        /// Flattened patient grid row. Count is supplied by the two-argument constructor.
        /// </summary>
        private class PatientRow
        {
            private string firstName;
            private string lastName;
            private DateTime birthDate;
            private string categoryName;
            private string country;
            private int count;
            public string FirstName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string LastName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public DateTime BirthDate
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return default(DateTime);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string CategoryName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string Country
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int Count
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PatientRow(Patient patient)
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PatientRow(Patient patient, int count)
            {
            }
        }
        /// <summary>
        /// Flattened test grid row. The counters summarize the channels and documents attached to
        /// the test.
        /// </summary>
        private class TestRow
        {
            private int testId;
            private string patientName;
            private string reference;
            private DateTime dateTimeCreation;
            private string testTypeName;
            private int videoCount;
            private int btChannelsCount;
            private int adChannelsCount;
            private int forcesPlatesCount;
            private int marker3DCount;
            private int marker2DCount;
            private int leftSupportCount;
            private int rightSupportCount;
            private int addedDocsCount;
            public int TestId
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string PatientName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string Reference
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public DateTime DateTimeCreation
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return default(DateTime);
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public string TestTypeName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return null;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int VideoCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int BTChannelsCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int ADChannelsCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int ForcesPlatesCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int Marker3DCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int Marker2DCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int LeftSupportCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int RightSupportCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            public int AddedDocsCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return 0;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TestRow()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TestRow(Test test, string patientName)
            {
            }
        }
        /// <summary>
        /// How much of a test document GetTestFrom loads. Values are ordered from least to most.
        /// </summary>
        public enum DocPartsToLoad
        {
            onlyDocumentCore,
            docAndFootSupports,
            all
        }
    }
}
