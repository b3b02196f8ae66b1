using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Ralralin.UserControls;
using Ralralin.CaptureUserControls;

namespace Ralralin.DB
{
    public partial class EFcBioModel : DbContext
    {
        /// <summary>
        /// Name given to the name constructor; DoOnCreateDataBase writes it into the DBInfo row,
        /// with a fixed fallback name when it is null.
        /// </summary>
        private string dataBaseName;
        /// <summary>
        /// Path the settings derive from the database name; OnConfiguring hands it with
        /// DataBaseName to a new SQLengine when no options were passed to a constructor.
        /// </summary>
        private string dbPath;
        /// <summary>
        /// Engine read from the settings by the name constructor; the options constructors leave it
        /// null.
        /// </summary>
        private SQLengine sqlEngine;
        /// <summary>
        /// The static constructor sets this to null, and FindReferentIdsBy matches plain words
        /// without reading it.
        /// </summary>
        private static string[] referentSearchKeywords;
        /// <summary>
        /// Eleven translated prefixes, read by position in FindPatientIdsBy: 0 and 1 birth date
        /// bounds, 2 and 3 age bounds, 4 minimum test count, 5 and 6 gender flags, 7 and 8 size
        /// bounds, 9 and 10 weight bounds. Changing the order in the static constructor changes
        /// what each criterion filters.
        /// </summary>
        private static string[] patientSearchKeywords;
        /// <summary>
        /// Twelve translated prefixes, read by position in FindTestIdsBy: dates at 0 and 1, minimum
        /// counts of videos, EMG, AD, 3D markers and force plates at 2 to 6, foot support bounds at
        /// 7 and 8, test type and reference text at 9 and 10, and the added-documents flag at 11.
        /// </summary>
        private static string[] testSearchKeywords;
        /// <summary>
        /// Eight translated prefixes for FindTestIdsForGait: dates at 0 and 1, age bounds at 2 and
        /// 3, gender flags at 4 and 5, foot support bounds at 6 and 7.
        /// </summary>
        private static string[] testSearchKeywords2;
        /// <summary>
        /// Backing fields of the DbSet properties further down; DbContext assigns DbSet properties
        /// that have public setters when the context is constructed, which fills these fields
        /// through those setters.
        /// </summary>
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
        /// <summary>
        /// Set by the name constructor; a context built from options leaves it null, which
        /// DoOnCreateDataBase and PerformLog then see.
        /// </summary>
        public string DataBaseName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return dataBaseName;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                dataBaseName = value;
            }
        }
        /// <summary>
        /// Virtual so a derived context can report its own path; OnConfiguring reads it through
        /// this property when it builds the engine.
        /// </summary>
        public virtual string DbPath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return dbPath;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                dbPath = value;
            }
        }
        /// <summary>
        /// Read from the settings on each call rather than stored, so it follows a change of the
        /// settings after the context was made.
        /// </summary>
        public virtual string DbStdRootFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return DBSetupForm.DBSettings.DataBasesRootFolder;
            }
        }
        /// <summary>
        /// For options built elsewhere: OnConfiguring then returns at once because the builder is
        /// configured, and name, path and engine stay null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EFcBioModel(DbContextOptions options)
        : base(options)
        {
        }
        /// <summary>
        /// Only records the name, the path and the engine; EF calls OnConfiguring later, on first
        /// use of the context, and that is where the provider is chosen.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EFcBioModel(string dataBaseName)
        {
            DataBaseName = dataBaseName;
            DbPath = DBSetupForm.DBSettings.GetDbPath(dataBaseName);
            sqlEngine = DBSetupForm.DBSettings.SqlEngine;
        }

        /// <summary>
        /// A context on the database selected in the settings, with the engine chosen there.
        /// </summary>
        public EFcBioModel()
            : this(DBSetupForm.DBSettings.DatabaseName)
        {
        }
        /// <summary>
        /// OnConfiguring does not read this value; it builds its own SQLengine from the settings'
        /// engine type, so assigning it does not change the provider.
        /// </summary>
        public SQLengine SqlEngine
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sqlEngine;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                sqlEngine = value;
            }
        }
        /// <summary>
        /// Writes or refreshes the version row of a newly created database; virtual so a derived
        /// context can add its own creation steps. The fallback name covers contexts built from
        /// options.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DoOnCreateDataBase()
        {
            UpdateDBInfo(DataBaseName ?? "Ralralin");
        }
        /// <summary>
        /// Resource lookup for a search keyword; a missing resource manifest is caught and handled
        /// like a missing key. Example: with no resource for "db_Male" the keyword becomes "Male".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string Translate(string key)
        {
            string text = null;
            try
            {
                text = Ralralin.Properties.Resources.ResourceManager?.GetString(key);
            }
            catch (System.Resources.MissingManifestResourceException)
            {
            }
            // Without a translation the keyword is the key without its "db_" prefix.
            return string.IsNullOrEmpty(text) ? key.Replace("db_", "") : text;
        }
        /// <summary>
        /// Works on the first DBInfo row. A row with another name is deleted and saved before a new
        /// row is added; with the same name the row is kept and only its version fields are
        /// overwritten, so a repeated call with one name updates in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateDBInfo(string name)
        {
            DBInfo info = DataBaseInfo.FirstOrDefault();
            if (info != null && info.Name != name)
            {
                DataBaseInfo.Remove(info);
                SaveChanges();
                info = null;
            }
            if (info == null)
            {
                info = new DBInfo(name);
                DataBaseInfo.Add(info);
            }
            info.MajorVersion = DBInfo.CurrentMajorVersion;
            info.MinorVersion = DBInfo.CurrentMinorVersion;
            info.Release = DBInfo.CurrentRelease;
            SaveChanges();
        }
        /// <summary>
        /// Queries on every read; null until a DBInfo row has been written, for instance by
        /// DoOnCreateDataBase.
        /// </summary>
        public DBInfo DatabaseInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return DataBaseInfo.FirstOrDefault();
            }
        }
        /// <summary>
        /// Find looks first among tracked entities, then queries by key; the profession's id is the
        /// string a user sees, as RemoveProfession passes a name to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Profession GetProfession(string profession)
        {
            return Professions.Find(profession);
        }
        /// <summary>
        /// Translated to a database query, so a profession added to this context but not yet saved
        /// is reported as absent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsProfessionExists(string profession)
        {
            return Professions.Any(p => p.ProfessionId == profession);
        }
        /// <summary>
        /// Clears the profession from the referents and patients that use it, then deletes it; the
        /// cleared links and the delete are written by one SaveChanges. An unknown name does
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveProfession(string name)
        {
            Profession profession = GetProfession(name);
            if (profession == null)
                return;
            // Entities enumerated here become tracked, so setting the navigation to null is a
            // change that the save below writes.
            foreach (Referent referent in Referents.Where(r => r.Profession.ProfessionId == name))
                referent.Profession = null;
            foreach (Patient patient in Patients.Where(p => p.Profession.ProfessionId == name))
                patient.Profession = null;
            Professions.Remove(profession);
            SaveChanges();
        }
        /// <summary>
        /// Swaps the referent's profession for the tracked or stored instance of the same id, or
        /// marks it to be added. Returns false when the referent has no profession, true when one
        /// was resolved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckProfessionFrom(Referent referent)
        {
            if (referent.Profession == null)
                return false;
            referent.Profession = CheckProfession(referent.Profession);
            return true;
        }
        /// <summary>
        /// Same resolution as the referent overload, applied to a patient's profession.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CheckProfessionFrom(Patient patient)
        {
            if (patient.Profession == null)
                return false;
            patient.Profession = CheckProfession(patient.Profession);
            return true;
        }
        /// <summary>
        /// Looks in Local first, which holds tracked entities including added but unsaved ones,
        /// then in the database through Find, and only then adds the passed object. Callers must
        /// use the returned instance, because the passed one is not tracked when a stored match
        /// exists.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Profession CheckProfession(Profession profession)
        {
            Profession stored = Professions.Local.FirstOrDefault(p => p.ProfessionId == profession.ProfessionId) ?? GetProfession(profession.ProfessionId);
            if (stored != null)
                return stored;
            Professions.Add(profession);
            return profession;
        }
        /// <summary>
        /// Ids of stored professions, sorted by the database query; unsaved additions are not
        /// listed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetProfessions()
        {
            return Professions.Select(p => p.ProfessionId).OrderBy(p => p).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Organization GetOrganization(string organization)
        {
            return Organizations.Find(organization);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsOrganizationExists(string organization)
        {
            return Organizations.Any(o => o.OrganizationId == organization);
        }
        /// <summary>
        /// Clears the organization from referents that use it, then deletes and saves; an unknown
        /// name does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveOrganization(string name)
        {
            Organization organization = GetOrganization(name);
            if (organization == null)
                return;
            foreach (Referent referent in Referents.Where(r => r.Organization.OrganizationId == name))
                referent.Organization = null;
            Organizations.Remove(organization);
            SaveChanges();
        }
        /// <summary>
        /// Unlike CheckProfession, this assigns the resolved instance to the referent itself and
        /// returns nothing; when no tracked or stored organization has the id, the referent's own
        /// object is added.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckOrganizationFrom(Referent referent)
        {
            if (referent.Organization == null)
                return;
            Organization stored = Organizations.Local.FirstOrDefault(o => o.OrganizationId == referent.Organization.OrganizationId) ?? GetOrganization(referent.Organization.OrganizationId);
            if (stored != null)
                referent.Organization = stored;
            else
                Organizations.Add(referent.Organization);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetOrganizations()
        {
            return Organizations.Select(o => o.OrganizationId).OrderBy(o => o).ToArray();
        }
        /// <summary>
        /// Loads every referent with person, profession and organization, then filters, sorts and
        /// pages in memory. The filter is lowercased while SearchString is used as returned, so
        /// letters of the filter match lowercase letters only. Returns the number of rows after
        /// filtering and before paging, for a pager: 45 matches with itemCount 20 and startIdx 40
        /// fill 5 rows and return 45.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int FillDataTableWithReferents(DataTable table, int itemCount = 0, int startIdx = 0, ReferentColumns rec = ReferentColumns.LastName, string filter = null)
        {
            // ToList runs the query here; the filter, the sort and the page below work on objects
            // in memory.
            List<Referent> referents = ReferentsWithPerson().ToList();
            if (!string.IsNullOrEmpty(filter))
                referents = referents.Where(r => r.SearchString.Contains(filter.ToLowerInvariant())).ToList();
            IEnumerable<ReferentRow> rows = referents.Select(r => new ReferentRow(r));
            // The column value picks the sort key; any value not listed falls back to last name.
            switch (rec)
            {
                case ReferentColumns.FirstName: rows = rows.OrderBy(r => r.FirstName); break;
                case ReferentColumns.Profession: rows = rows.OrderBy(r => r.Profession); break;
                case ReferentColumns.Organization: rows = rows.OrderBy(r => r.Organization); break;
                default: rows = rows.OrderBy(r => r.LastName); break;
            }
            List<ReferentRow> page = Page(rows, itemCount, startIdx);
            FillTable(table, page);
            return referents.Count;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PersonIdentity> GetReferentIdentities()
        {
            return ReferentsWithPerson().AsEnumerable()
                .Select(r => new PersonIdentity(r.ReferentId, r.FirstName, r.LastName, r.Person.BirthDate)).ToList();
        }
        /// <summary>
        /// Appends to the optional lists in step with the returned names, all in last-name then
        /// first-name order, so index i of each list describes the same referent. Null lists are
        /// skipped and the lists are not cleared first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetReferentsNames(List<string> firstnames, List<string> lastnames, List<int> ids = null)
        {
            List<string> names = new List<string>();
            foreach (Referent referent in ReferentsWithPerson().AsEnumerable().OrderBy(r => r.LastName).ThenBy(r => r.FirstName))
            {
                firstnames?.Add(referent.FirstName);
                lastnames?.Add(referent.LastName);
                ids?.Add(referent.ReferentId);
                names.Add(referent.FullName);
            }
            return names.ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetReferentsNames()
        {
            // No output lists, so only the sorted full names are returned.
            return GetReferentsNames(null, null);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetReferentSearchStrings()
        {
            // In the order the database returns them, not sorted.
            return ReferentsWithPerson().AsEnumerable().Select(r => r.SearchString).ToArray();
        }
        /// <summary>
        /// The static constructor leaves this null; callers reading it get null.
        /// </summary>
        public static string[] ReferentSearchKeywords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return referentSearchKeywords;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                referentSearchKeywords = value;
            }
        }
        /// <summary>
        /// A referent matches when each criterion, lowercased, is a substring of its SearchString;
        /// an empty list matches every referent. Example: criteria "doc" and "north" keep referents
        /// whose SearchString contains both.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindReferentIdsBy(List<string> criteria)
        {
            return ReferentsWithPerson().AsEnumerable()
                .Where(r => criteria.All(c => r.SearchString.Contains(c.ToLowerInvariant())))
                .Select(r => r.ReferentId).ToList();
        }
        /// <summary>
        /// Equality on the person's names is translated to SQL; a null profession or organization
        /// argument drops that condition. When several referents share the names, the first row the
        /// database returns wins.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Referent GetReferentFrom(string firstName, string lastName, string profession = null, string organization = null)
        {
            return ReferentsWithPerson().Where(r => r.Person.FirstName == firstName && r.Person.LastName == lastName
                    && (profession == null || r.Profession.ProfessionId == profession)
                    && (organization == null || r.Organization.OrganizationId == organization))
                .FirstOrDefault();
        }
        /// <summary>
        /// A null id returns null without a query. wProfOrg adds profession and organization to the
        /// load; without it those navigations are set only when the rows are already tracked by
        /// this context.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Referent GetReferentFrom(int? referentId, bool wProfOrg = false)
        {
            if (referentId == null)
                return null;
            IQueryable<Referent> referents = Referents.Include(r => r.Person);
            if (wProfOrg)
                referents = referents.Include(r => r.Profession).Include(r => r.Organization);
            return referents.FirstOrDefault(r => r.ReferentId == referentId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetReferentIdFrom(string firstName, string lastName)
        {
            // -1 stands for no referent with these names.
            return GetReferentFrom(firstName, lastName)?.ReferentId ?? -1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetReferentFullName(int referentId)
        {
            // Null when no referent has the id.
            return GetReferentFrom(referentId)?.FullName;
        }
        /// <summary>
        /// A second referent with the same first and last name is refused with false and nothing is
        /// saved. Otherwise the lookups are resolved before Add, so Add does not insert a copy of a
        /// stored profession or organization, the metadata time is set in UTC and the referent is
        /// saved at once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool NewReferent(Referent referent)
        {
            if (GetReferentFrom(referent.FirstName, referent.LastName) != null)
                return false;
            CheckProfessionFrom(referent);
            CheckOrganizationFrom(referent);
            referent.MetadataTimeUTC = DateTime.UtcNow;
            Referents.Add(referent);
            SaveChanges();
            return true;
        }
        /// <summary>
        /// Looks up the stored referent by its old names, so the passed referent may carry new
        /// names. Throws InvalidOperationException when no referent has the old names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdateReferent(string firstName, string lastName, Referent referent)
        {
            Referent stored = GetReferentFrom(firstName, lastName);
            if (stored == null)
                throw new InvalidOperationException($"No referent {firstName} {lastName}.");
            // Resolved before they are set, so the stored profession and organization are kept.
            CheckProfessionFrom(referent);
            CheckOrganizationFrom(referent);
            // When the caller edited the stored instance itself, copying onto itself is skipped
            // and only the stamp and the lookups change.
            if (!ReferenceEquals(stored, referent))
                stored.Copy(referent);
            stored.MetadataTimeUTC = DateTime.UtcNow;
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeleteReferent(string firstName, string lastName)
        {
            // An unknown name does nothing.
            Referent stored = GetReferentFrom(firstName, lastName);
            if (stored == null)
                return;
            Referents.Remove(stored);
            // The person is the principal of the referent's required link, so removing the
            // referent leaves the person in place; it is removed here in the same save, after
            // which EF deletes the referent row first.
            Persons.Remove(stored.Person);
            SaveChanges();
        }
        /// <summary>
        /// Copies into this database the referents of every test the source database holds for the
        /// patient, matched by the patient's id in the source.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckReferentOf(Patient patient, EFcBioModel srcEFcModel)
        {
            // ToList loads the source tests first, so the loop does not hold that query open while
            // CopyReferent queries the same source context.
            foreach (Test test in srcEFcModel.Tests.Where(t => t.Patient.PatientId == patient.PatientId).ToList())
                CheckReferentOf(test, srcEFcModel);
        }
        /// <summary>
        /// Rewrites the test's referent ids from source ids to ids of this database. For Referent1
        /// an id that cannot be resolved in the source is kept; Referent2 becomes null in that
        /// case.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckReferentOf(Test test, EFcBioModel srcEFcModel)
        {
            test.Referent1Id = CopyReferent(test.Referent1Id, srcEFcModel) ?? test.Referent1Id;
            test.Referent2Id = CopyReferent(test.Referent2Id, srcEFcModel);
        }

        /// <summary>
        /// The id in this database of the source database's referent, added here when missing.
        /// </summary>
        internal int? CopyReferent(int? srcReferentId, EFcBioModel srcEFcModel)
        {
            // Loaded with profession and organization because both are copied to this database.
            Referent source = srcEFcModel.GetReferentFrom(srcReferentId, true);
            if (source == null)
                return null;
            // A referent here with the same names is reused as it is; none of its fields are
            // updated from the source.
            Referent here = GetReferentFrom(source.FirstName, source.LastName);
            if (here == null)
            {
                // A new referent starts with a fresh Person object, so it does not take over the
                // source's Person instance, and then receives the source values through Copy.
                here = Ralralin.DB.Referent.CreateReferentUnsafe();
                here.Person = new Person();
                here.Copy(source);
                // Profession and organization are rebuilt as new objects so no entity tracked by
                // the source context gets attached here; NewReferent then resolves them against
                // the rows of this database.
                here.Profession = source.Profession == null ? null : new Profession(source.Profession.ProfessionId);
                here.Organization = source.Organization == null ? null : new Organization(source.Organization);
                // The names were just looked up without a match, so NewReferent adds and saves;
                // after the save ReferentId holds the id generated here.
                NewReferent(here);
            }
            return here.ReferentId;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSubjectCategoriesNames()
        {
            return SubjectCategories.Select(c => c.CategoryName).OrderBy(c => c).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SubjectCategory GetSubjectCategory(string name)
        {
            return SubjectCategories.Find(name);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsSubjectCategoryExists(string name)
        {
            return SubjectCategories.Any(c => c.CategoryName == name);
        }
        /// <summary>
        /// Clears the category from patients that use it, then deletes and saves; an unknown name
        /// does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveSubjectCategory(string name)
        {
            SubjectCategory category = GetSubjectCategory(name);
            if (category == null)
                return;
            foreach (Patient patient in Patients.Where(p => p.SubjectCategory.CategoryName == name))
                patient.SubjectCategory = null;
            SubjectCategories.Remove(category);
            SaveChanges();
        }
        /// <summary>
        /// Resolves the patient's shoe size and category. Unlike professions, a category with no
        /// tracked or stored match stays on the patient and is inserted with it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckShoeSizesOf(Patient patient)
        {
            CheckShoeSizeFrom(patient);
            if (patient.SubjectCategory != null)
            {
                // Local first, so a category added earlier in this context and not yet saved is
                // reused rather than added twice.
                SubjectCategory stored = SubjectCategories.Local.FirstOrDefault(c => c.CategoryName == patient.SubjectCategory.CategoryName) ?? GetSubjectCategory(patient.SubjectCategory.CategoryName);
                if (stored != null)
                    patient.SubjectCategory = stored;
            }
        }
        /// <summary>
        /// A shoe size is identified by kind, unit and size together, not by its id; the size is
        /// compared with exact equality, so 42.5 matches only a stored 42.5.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsShoeSizeExists(ShoeKind kind, ShoeSizeUnit unit, float size)
        {
            return ShoeSizes.Any(s => s.Kind == kind && s.SizeUnit == unit && s.Size == size);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsShoeSizeExists(ShoeSize shoeSize)
        {
            return IsShoeSizeExists(shoeSize.Kind, shoeSize.SizeUnit, shoeSize.Size);
        }
        /// <summary>
        /// Prefers a tracked row with a nonzero id, which skips unsaved candidates with id 0,
        /// possibly the object being checked; otherwise queries the stored rows with the same three
        /// values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ShoeSize GetShoeSize(ShoeSize shoeSize)
        {
            return ShoeSizes.Local.FirstOrDefault(s => s.Kind == shoeSize.Kind && s.SizeUnit == shoeSize.SizeUnit && s.Size == shoeSize.Size && s.ShoeSizeId != 0)
                ?? ShoeSizes.FirstOrDefault(s => s.Kind == shoeSize.Kind && s.SizeUnit == shoeSize.SizeUnit && s.Size == shoeSize.Size);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckShoeSizeFrom(Patient patient)
        {
            // Only a shoe size with id 0 is resolved; a size with an id is taken as stored
            // already.
            if (patient.ShoeSize == null || patient.ShoeSize.ShoeSizeId != 0)
                return;
            ShoeSize stored = GetShoeSize(patient.ShoeSize);
            // With no match the patient keeps its new size, which Add then inserts.
            if (stored != null)
                patient.ShoeSize = stored;
        }
        /// <summary>
        /// Loads every patient with person, category and tests, then filters, sorts and pages in
        /// memory. The filter matches case-insensitively, since both sides are lowercased. Returns
        /// the number of patients after filtering and before paging.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int FillDataTableWithPatients(DataTable table, int itemCount = 0, int startIdx = 0, PatientColumns pac = PatientColumns.LastName, string filter = null)
        {
            List<Patient> patients = PatientsWithPerson().Include(p => p.SubjectCategory).Include(p => p.Tests).ToList();
            if (!string.IsNullOrEmpty(filter))
                patients = patients.Where(p => p.SearchString.ToLowerInvariant().Contains(filter.ToLowerInvariant())).ToList();
            // A patient whose Tests collection is null counts as having no tests.
            IEnumerable<PatientRow> rows = patients.Select(p => new PatientRow(p, p.Tests?.Count ?? 0));
            switch (pac)
            {
                case PatientColumns.FirstName: rows = rows.OrderBy(r => r.FirstName); break;
                case PatientColumns.BirthDate: rows = rows.OrderBy(r => r.BirthDate); break;
                // Age is derived from the birth date, so ordering by birth date descending puts
                // the youngest first: a later birth date means a smaller age.
                case PatientColumns.Age: rows = rows.OrderByDescending(r => r.BirthDate); break;
                case PatientColumns.Category: rows = rows.OrderBy(r => r.CategoryName); break;
                case PatientColumns.Country: rows = rows.OrderBy(r => r.Country); break;
                case PatientColumns.TestCount: rows = rows.OrderBy(r => r.Count); break;
                default: rows = rows.OrderBy(r => r.LastName); break;
            }
            FillTable(table, Page(rows, itemCount, startIdx));
            return patients.Count;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<PersonIdentity> GetPersonIdentities()
        {
            // Same shape as GetReferentIdentities, built from patients and their ids.
            return PatientsWithPerson().AsEnumerable()
                .Select(p => new PersonIdentity(p.PatientId, p.FirstName, p.LastName, p.BirthDate)).ToList();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetPatientNames()
        {
            return PatientsWithPerson().AsEnumerable().Select(p => p.FullName).OrderBy(n => n).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetPatientSearchStrings()
        {
            return PatientsWithPerson().AsEnumerable().Select(p => p.SearchString).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCountryCodes()
        {
            // Countries from the owned address of each stored person, patient or referent, leaving
            // out null and empty values; made distinct and sorted by the database query.
            return Persons.Select(p => p.Address.Country).Where(c => c != null && c != "").Distinct().OrderBy(c => c).ToArray();
        }
        public static string[] PatientSearchKeywords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return patientSearchKeywords;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                patientSearchKeywords = value;
            }
        }
        /// <summary>
        /// Each criterion that starts with a keyword, ignoring case, sets one bound; each other
        /// criterion is a word the patient's SearchString must contain. Ranges are half-open: GE
        /// bounds include their value, LT bounds exclude it. Example with untranslated keywords:
        /// "?AgeGE:30", "?AgeLT:40" and "ortho" keep patients aged 30 to 39 whose search text
        /// contains "ortho".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindPatientIdsBy(List<string> criteria)
        {
            // The indexes passed below are positions in PatientSearchKeywords and must follow its
            // order.
            string[] k = PatientSearchKeywords;
            // A missing or unparsable date leaves the default, so that side of the range stays
            // open.
            DateTime bornAfter = GetDateCriterion(criteria, k, 0, DateTime.MinValue);
            DateTime bornBefore = GetDateCriterion(criteria, k, 1, DateTime.MaxValue);
            int ageGE = GetIntCriterion(criteria, k, 2, 0);
            int ageLT = GetIntCriterion(criteria, k, 3, int.MaxValue);
            int testCountGE = GetIntCriterion(criteria, k, 4, 0);
            // Both flags set, or neither, mean no gender filter; the male == female test below
            // implements that.
            bool male = HasCriterion(criteria, k, 5, false);
            bool female = HasCriterion(criteria, k, 6, false);
            float sizeGE = GetIntCriterion(criteria, k, 7, 0);
            float sizeLT = GetIntCriterion(criteria, k, 8, int.MaxValue);
            float weightGE = GetIntCriterion(criteria, k, 9, 0);
            float weightLT = GetIntCriterion(criteria, k, 10, int.MaxValue);
            // Words are the criteria that start with no keyword, so "?AgeGE:30" is not also
            // required as text; they are lowercased to match the lowercased SearchString.
            List<string> words = criteria.Where(c => !k.Any(w => c.StartsWith(w, StringComparison.OrdinalIgnoreCase))).Select(c => c.ToLowerInvariant()).ToList();
            DateTime today = DateTime.Today;
            // AsEnumerable moves the filters into memory, where the C# helpers Age and IsInRange
            // can run; every patient is loaded with person and tests first.
            return PatientsWithPerson().Include(p => p.Tests).AsEnumerable()
                .Where(p => p.BirthDate >= bornAfter && p.BirthDate <= bornBefore)
                .Where(p => IsInRange(Age(p.BirthDate, today), ageGE, ageLT))
                .Where(p => (p.Tests?.Count ?? 0) >= testCountGE)
                .Where(p => male == female || (male ? p.Gender == Gender.male : p.Gender == Gender.female))
                .Where(p => IsInRange(p.Size, sizeGE, sizeLT))
                .Where(p => p.Weight == null || IsInRange(p.Weight.Value, weightGE, weightLT))
                .Where(p => words.All(w => p.SearchString.ToLowerInvariant().Contains(w)))
                .Select(p => p.PatientId).ToList();
        }

        /// <summary>
        /// Whole years completed on the given day: the year difference, less one when the birthday
        /// has not yet come in the current year. Example: born in month 6 and checked in month 3
        /// forty years later gives 40 - 1 = 39.
        /// </summary>
        private static int Age(DateTime birthDate, DateTime today)
        {
            int age = today.Year - birthDate.Year;
            return birthDate.Date > today.AddYears(-age) ? age - 1 : age;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Patient GetPatientFrom(string firstName, string lastName)
        {
            // Matches names only; with two patients of the same names and different birth dates,
            // the first row the database returns wins.
            return PatientsWithPerson().FirstOrDefault(p => p.Person.FirstName == firstName && p.Person.LastName == lastName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Patient GetPatientFrom(string firstName, string lastName, DateTime birthDate)
        {
            // Used by NewPatient to detect duplicates, so the same names with another birth date
            // count as a different patient.
            return PatientsWithPerson().FirstOrDefault(p => p.Person.FirstName == firstName && p.Person.LastName == lastName && p.BirthDate == birthDate);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Patient GetPatientFrom(int patientId)
        {
            // Loads the person and each lookup row the patient refers to, unlike the name
            // overloads, which load the person only.
            return PatientsWithPerson().Include(p => p.ShoeSize).Include(p => p.SubjectCategory).Include(p => p.Profession)
                .Include(p => p.BiometricParameterSet).FirstOrDefault(p => p.PatientId == patientId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int GetPatientId(string firstName, string lastName)
        {
            // -1 stands for no patient with these names.
            return GetPatientFrom(firstName, lastName)?.PatientId ?? -1;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual string GetPatientFullName(int patientId)
        {
            return GetPatientFrom(patientId)?.FullName;
        }
        /// <summary>
        /// Sets the patient and its person to the given state, and attaches each detached lookup
        /// row as Unchanged so a later save does not insert it again; exceptPatient leaves the
        /// patient's own state alone.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetPatientState(Patient patient, EntityState state = EntityState.Unchanged, bool exceptPatient = false, bool withReferent = true)
        {
            if (!exceptPatient)
                Entry(patient).State = state;
            if (patient.Person != null)
                Entry(patient.Person).State = state;
            foreach (object related in new object[] { patient.ShoeSize, patient.SubjectCategory, patient.Profession, patient.BiometricParameterSet })
                if (related != null && Entry(related).State == EntityState.Detached)
                    Entry(related).State = EntityState.Unchanged;
        }
        /// <summary>
        /// Resolves shoe size, category and profession before a patient is added or saved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CheckPatient(Patient patient)
        {
            CheckShoeSizesOf(patient);
            CheckProfessionFrom(patient);
        }
        /// <summary>
        /// Duplicate rule: same first name, last name and birth date; then false is returned and
        /// nothing is saved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual bool NewPatient(Patient patient)
        {
            if (GetPatientFrom(patient.FirstName, patient.LastName, patient.BirthDate) != null)
                return false;
            CheckPatient(patient);
            Patients.Add(patient);
            SaveChanges();
            return true;
        }
        /// <summary>
        /// Finds the stored patient by its old names, taking the first match when several share
        /// them, and throws InvalidOperationException when there is none. Fields are copied only
        /// from a different instance; the lookups are then resolved and the result saved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void UpdatePatient(string firstName, string lastName, Patient patient)
        {
            Patient stored = GetPatientFrom(firstName, lastName);
            if (stored == null)
                throw new InvalidOperationException($"No patient {firstName} {lastName}.");
            if (!ReferenceEquals(stored, patient))
            {
                stored.FirstName = patient.FirstName;
                stored.LastName = patient.LastName;
                stored.BirthDate = patient.BirthDate;
                stored.Comment = patient.Comment;
                stored.Portrait = patient.Portrait;
                stored.BirthPlace = patient.BirthPlace;
                stored.Phone = patient.Phone;
                stored.Mail = patient.Mail;
                stored.Gender = patient.Gender;
                stored.Size = patient.Size;
                stored.Weight = patient.Weight;
                stored.Height_in = patient.Height_in;
                stored.U_arm_len = patient.U_arm_len;
                stored.B_arm_len = patient.B_arm_len;
                stored.Hand_width = patient.Hand_width;
                stored.name_middle = patient.name_middle;
                stored.MRN = patient.MRN;
                stored.DiagnosisGroup = patient.DiagnosisGroup;
                stored.Portrait_src = patient.Portrait_src;
                stored.HandednessIndex = patient.HandednessIndex;
                stored.Hand_Dominance = patient.Hand_Dominance;
                stored.Educationindex = patient.Educationindex;
                stored.PkIdIsSubjectId = patient.PkIdIsSubjectId;
                // Shoe size and category are assigned as passed and resolved by CheckPatient
                // below.
                stored.ShoeSize = patient.ShoeSize;
                stored.SubjectCategory = patient.SubjectCategory;
                // Resolved before it is set, so a detached profession of a stored name is not added again.
                stored.Profession = patient.Profession == null ? null : CheckProfession(patient.Profession);
            }
            // Runs also when the caller passed the stored instance itself, so lookups edited
            // directly on it are resolved too.
            CheckPatient(stored);
            SaveChanges();
        }
        /// <summary>
        /// Deletes the patient's tests first, and with onlyTests keeps the patient and its person.
        /// The order is required: the model maps tests to patients with Restrict, so a patient
        /// cannot be deleted while tests point to it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeletePatient(string firstName, string lastName, bool onlyTests)
        {
            Patient stored = GetPatientFrom(firstName, lastName);
            if (stored == null)
                return;
            // DeleteTestsOf saves on its own, so the tests are gone from the database before the
            // patient is removed.
            DeleteTestsOf(stored.PatientId);
            if (!onlyTests)
            {
                Patients.Remove(stored);
                // The person is the principal of the patient's required link and is not deleted
                // with it, so it is removed explicitly in the same save.
                Persons.Remove(stored.Person);
            }
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MeasureSystem GetMeasureSystem(int? measureSystemId)
        {
            // A null id returns null without a query.
            return measureSystemId == null ? null : MeasureSystems.Find(measureSystemId.Value);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MeasureSystem GetMeasureSystem(string name, string manufacturer = null)
        {
            // A null manufacturer matches any manufacturer; when several systems share a name, the
            // first row the database returns wins.
            return MeasureSystems.FirstOrDefault(m => m.Name == name && (manufacturer == null || m.Manufacturer == manufacturer));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveMeasureSystem(string name)
        {
            // Found by name alone, so the manufacturer plays no part in removal.
            MeasureSystem measureSystem = GetMeasureSystem(name);
            if (measureSystem == null)
                return;
            // Tests that use a system of this name lose it; the save below writes those changes
            // with the delete.
            foreach (Test test in Tests.Where(t => t.MeasureSystem.Name == name))
                test.MeasureSystem = null;
            MeasureSystems.Remove(measureSystem);
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsMeasureSystemExists(string name, string manufacturer = null)
        {
            return GetMeasureSystem(name, manufacturer) != null;
        }
        /// <summary>
        /// An id of zero or below marks a system not stored yet. It is swapped for a stored system
        /// with the same name and manufacturer, or added through NewRow, which resets a negative id
        /// to 0 so the database generates the key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckMeasureSystemsOf(Test test)
        {
            if (test.MeasureSystem != null && test.MeasureSystem.MeasureSystemId <= 0)
                test.MeasureSystem = GetMeasureSystem(test.MeasureSystem.Name, test.MeasureSystem.Manufacturer) ?? NewRow(test.MeasureSystem);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetMeasureSystemNames()
        {
            return MeasureSystems.Select(m => m.Name).OrderBy(n => n).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AmbulatoryAid GetAmbulatoryAid(string name, string manufacturer = null)
        {
            return AmbulatoryAids.FirstOrDefault(a => a.Name == name && (manufacturer == null || a.Manufacturer == manufacturer));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsAmbulatoryAidExists(string name, string manufacturer = null)
        {
            return GetAmbulatoryAid(name, manufacturer) != null;
        }
        /// <summary>
        /// Clears the aid from tests using it, then deletes and saves; an unknown name does
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveAmbulatoryAid(string name)
        {
            AmbulatoryAid aid = GetAmbulatoryAid(name);
            if (aid == null)
                return;
            foreach (Test test in Tests.Where(t => t.AmbulatoryAid.Name == name))
                test.AmbulatoryAid = null;
            AmbulatoryAids.Remove(aid);
            SaveChanges();
        }
        /// <summary>
        /// A new aid is built from name, manufacturer and description only, so other fields of the
        /// passed object are not kept and the passed instance itself is not attached.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckAmbulatoryAidsOf(Test test)
        {
            if (test.AmbulatoryAid != null && test.AmbulatoryAid.AmbulatoryAidId <= 0)
                test.AmbulatoryAid = GetAmbulatoryAid(test.AmbulatoryAid.Name, test.AmbulatoryAid.Manufacturer) ?? NewRow(new AmbulatoryAid(test.AmbulatoryAid.Name, test.AmbulatoryAid.Manufacturer, test.AmbulatoryAid.Description));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetAmbulatoryAidNames()
        {
            return AmbulatoryAids.Select(a => a.Name).OrderBy(n => n).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AssistiveDevice GetAssistiveDevice(string name, string manufacturer = null)
        {
            return AssistiveDevices.FirstOrDefault(a => a.Name == name && (manufacturer == null || a.Manufacturer == manufacturer));
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsAssistiveDeviceExists(string name, string manufacturer = null)
        {
            return GetAssistiveDevice(name, manufacturer) != null;
        }
        /// <summary>
        /// Clears the device from tests using it, then deletes and saves; an unknown name does
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveAssistiveDevice(string name)
        {
            AssistiveDevice device = GetAssistiveDevice(name);
            if (device == null)
                return;
            foreach (Test test in Tests.Where(t => t.AssistiveDevice.Name == name))
                test.AssistiveDevice = null;
            AssistiveDevices.Remove(device);
            SaveChanges();
        }
        /// <summary>
        /// Assistive devices keep ids set by the code, so they are matched by id rather than by
        /// name: a detached device is swapped for the tracked or stored row with that id, or kept
        /// and inserted with the test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckAssistiveDevicesOf(Test test)
        {
            if (test.AssistiveDevice != null && Entry(test.AssistiveDevice).State == EntityState.Detached)
                test.AssistiveDevice = AssistiveDevices.Find(test.AssistiveDevice.AssistiveDeviceId) ?? test.AssistiveDevice;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetAssistiveDeviceNames()
        {
            return AssistiveDevices.Select(a => a.Name).OrderBy(n => n).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TestType GetTestType(string testType)
        {
            // The key of a test type is its name.
            return TestTypes.Find(testType);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsTestTypeExists(string testTypeName)
        {
            return TestTypes.Any(t => t.TestTypeName == testTypeName);
        }
        /// <summary>
        /// Clears the type from tests using it, then deletes and saves; an unknown name does
        /// nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveTestType(string testTypeName)
        {
            TestType testType = GetTestType(testTypeName);
            if (testType == null)
                return;
            foreach (Test test in Tests.Where(t => t.TestType.TestTypeName == testTypeName))
                test.TestType = null;
            TestTypes.Remove(testType);
            SaveChanges();
        }
        /// <summary>
        /// Swaps the test's type for a tracked or stored type of the same name; a type with no
        /// match stays on the test and is inserted with it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckTestTypeOf(Test test)
        {
            if (test.TestType == null)
                return;
            TestType stored = TestTypes.Local.FirstOrDefault(t => t.TestTypeName == test.TestType.TestTypeName) ?? GetTestType(test.TestType.TestTypeName);
            if (stored != null)
                test.TestType = stored;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetTestTypeNames()
        {
            return TestTypes.Select(t => t.TestTypeName).OrderBy(n => n).ToArray();
        }
        /// <summary>
        /// Builds rows from every test with its patient and type, sorts them in memory by the
        /// chosen column, then pages. Returns the number of rows after filtering and before paging.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual int FillDataTableWithTests(DataTable table, int itemCount = 0, int startIdx = 0, TestColumns toc = TestColumns.TestId, string filter = null)
        {
            List<TestRow> rows = TestRows(filter);
            IEnumerable<TestRow> sorted;
            switch (toc)
            {
                case TestColumns.Patient: sorted = rows.OrderBy(r => r.PatientName); break;
                case TestColumns.Reference: sorted = rows.OrderBy(r => r.Reference); break;
                case TestColumns.DateTimeCreation: sorted = rows.OrderBy(r => r.DateTimeCreation); break;
                case TestColumns.TestTypeName: sorted = rows.OrderBy(r => r.TestTypeName); break;
                case TestColumns.VideoCount: sorted = rows.OrderBy(r => r.VideoCount); break;
                case TestColumns.BTs: sorted = rows.OrderBy(r => r.BTChannelsCount); break;
                case TestColumns.ADs: sorted = rows.OrderBy(r => r.ADChannelsCount); break;
                case TestColumns.PFs: sorted = rows.OrderBy(r => r.ForcesPlatesCount); break;
                case TestColumns.Markers3DCount: sorted = rows.OrderBy(r => r.Marker3DCount); break;
                case TestColumns.Markers2DCount: sorted = rows.OrderBy(r => r.Marker2DCount); break;
                case TestColumns.LeftSupportCount: sorted = rows.OrderBy(r => r.LeftSupportCount); break;
                case TestColumns.RightSupportCount: sorted = rows.OrderBy(r => r.RightSupportCount); break;
                case TestColumns.AddDocCount: sorted = rows.OrderBy(r => r.AddedDocsCount); break;
                // Any column not listed sorts by test id.
                default: sorted = rows.OrderBy(r => r.TestId); break;
            }
            FillTable(table, Page(sorted, itemCount, startIdx));
            return rows.Count;
        }
        /// <summary>
        /// Criteria starting with a keyword set bounds; the rest are words that must all appear in
        /// the patient's full name, the reference and the comment joined by spaces. Counts missing
        /// on a test are taken as 0. Example with untranslated keywords: "?FootGE:2" and
        /// "?FootLT:4" keep tests with 2 or 3 foot supports, left and right added together.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindTestIdsBy(List<string> criteria)
        {
            string[] k = TestSearchKeywords;
            DateTime after = GetDateCriterion(criteria, k, 0, DateTime.MinValue);
            DateTime before = GetDateCriterion(criteria, k, 1, DateTime.MaxValue);
            // Minimum counts default to 0, which every test passes.
            int videoGE = GetIntCriterion(criteria, k, 2);
            int emgGE = GetIntCriterion(criteria, k, 3);
            int adGE = GetIntCriterion(criteria, k, 4);
            int m3dGE = GetIntCriterion(criteria, k, 5);
            int fpGE = GetIntCriterion(criteria, k, 6);
            int footGE = GetIntCriterion(criteria, k, 7);
            int footLT = GetIntCriterion(criteria, k, 8, int.MaxValue);
            // Test type and reference are matched as case-insensitive substrings; null when the
            // keyword is absent, which turns the filter off.
            string testType = GetStringCriterion(criteria, k, 9);
            string reference = GetStringCriterion(criteria, k, 10);
            // With the flag set, a test needs at least one document data entry of type
            // AddedDocument in its loaded record.
            bool addedDocs = HasCriterion(criteria, k, 11, false);
            // Words are criteria that start with no keyword, so a keyword criterion is not also
            // required as text.
            List<string> words = criteria.Where(c => !k.Any(w => c.StartsWith(w, StringComparison.OrdinalIgnoreCase))).Select(c => c.ToLowerInvariant()).ToList();
            // AsEnumerable moves the filters into memory, after every test has been loaded with
            // its patient, person and type.
            return TestsWithPatient().AsEnumerable()
                .Where(t => t.DateTimeCreation >= after && t.DateTimeCreation <= before)
                .Where(t => t.VideoCount >= videoGE && (t.BTChannelsCount ?? 0) >= emgGE && (t.ADChannelsCount ?? 0) >= adGE)
                .Where(t => (t.Marker3DCount ?? 0) >= m3dGE && (t.ForcesPlatesCount ?? 0) >= fpGE)
                .Where(t => IsInRange((t.LeftSupportCount ?? 0) + (t.RightSupportCount ?? 0), footGE, footLT))
                .Where(t => testType == null || (t.TestType?.TestTypeName ?? "").IndexOf(testType, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(t => reference == null || (t.Reference ?? "").IndexOf(reference, StringComparison.OrdinalIgnoreCase) >= 0)
                .Where(t => !addedDocs || (t.DocRecord?.DocDataSet?.Any(d => d.DataType == DataTypes.AddedDocument) ?? false))
                .Where(t => words.All(w => ((t.Patient?.FullName ?? "") + " " + t.Reference + " " + t.Comment).ToLowerInvariant().Contains(w)))
                .Select(t => t.TestId).ToList();
        }
        /// <summary>
        /// Positions in this array match the index arguments used in FindTestIdsBy.
        /// </summary>
        public static string[] TestSearchKeywords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return testSearchKeywords;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                testSearchKeywords = value;
            }
        }
        /// <summary>
        /// Unsorted and unpaged: fills every matching row and returns the test ids in row order, so
        /// a caller can map a grid row index back to its test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual List<int> FillDataTableWithTests(DataTable table, string filter = null)
        {
            List<TestRow> rows = TestRows(filter);
            FillTable(table, rows);
            return rows.Select(r => r.TestId).ToList();
        }
        /// <summary>
        /// Splits a raw filter on spaces and commas, so a keyword must be joined to its value:
        /// "?FootGE:2" works, while "?FootGE: 2" splits into "?FootGE:" with an empty value and
        /// "2", leaving the default bound. Age is computed at the test's creation time, not today.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> FindTestIdsForGait(string filter = null)
        {
            List<string> criteria = (filter ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            string[] k = TestSearchKeywords2;
            DateTime after = GetDateCriterion(criteria, k, 0, DateTime.MinValue);
            DateTime before = GetDateCriterion(criteria, k, 1, DateTime.MaxValue);
            int ageGE = GetIntCriterion(criteria, k, 2, 0);
            int ageLT = GetIntCriterion(criteria, k, 3, int.MaxValue);
            bool male = HasCriterion(criteria, k, 4, false);
            bool female = HasCriterion(criteria, k, 5, false);
            // The foot support lower bound defaults to 1, so tests with no support at all are left
            // out unless a lower "?FootGE" value is given.
            int footGE = GetIntCriterion(criteria, k, 6, 1);
            int footLT = GetIntCriterion(criteria, k, 7, int.MaxValue);
            return TestsWithPatient().AsEnumerable()
                .Where(t => t.DateTimeCreation >= after && t.DateTimeCreation <= before)
                .Where(t => t.Patient == null || IsInRange(Age(t.Patient.BirthDate, t.DateTimeCreation), ageGE, ageLT))
                .Where(t => male == female || (t.Patient != null && (male ? t.Patient.Gender == Gender.male : t.Patient.Gender == Gender.female)))
                .Where(t => IsInRange((t.LeftSupportCount ?? 0) + (t.RightSupportCount ?? 0), footGE, footLT))
                .Select(t => t.TestId).ToList();
        }
        public static string[] TestSearchKeywords2
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return testSearchKeywords2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set
            {
                testSearchKeywords2 = value;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string GetTestDisplayNameFrom(int testId)
        {
            Test test = TestsWithPatient().FirstOrDefault(t => t.TestId == testId);
            if (test == null)
                return null;
            // Patient name, creation time in the current culture's short general format, and
            // reference, joined by spaces; Trim drops the outer space left by a missing name or
            // reference. Null for an unknown id.
            return $"{test.Patient?.FullName} {test.DateTimeCreation:g} {test.Reference}".Trim();
        }
        /// <summary>
        /// Loads a test with its patient, person and lookup rows; DocPartsToLoad adds more. Errors
        /// are logged with this method's name and rethrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual Test GetTestFrom(int testId, DocPartsToLoad docPartsToLoad = DocPartsToLoad.onlyDocumentCore)
        {
            try
            {
                IQueryable<Test> tests = TestsWithPatient().Include(t => t.TestType).Include(t => t.MeasureSystem)
                    .Include(t => t.AmbulatoryAid).Include(t => t.AssistiveDevice).Include(t => t.CaptureView).Include(t => t.GaitReference);
                // The enum is ordered, so this comparison makes docAndFootSupports and all both
                // load foot supports with their contacts.
                if (docPartsToLoad >= DocPartsToLoad.docAndFootSupports)
                    tests = tests.Include(t => t.FootSupports).ThenInclude(f => f.FootContact);
                // Only all loads the document record's data and definitions and the gait and
                // spatio-temporal parameters.
                if (docPartsToLoad == DocPartsToLoad.all)
                    tests = tests.Include(t => t.DocRecord).ThenInclude(d => d.DocDataSet)
                        .Include(t => t.DocRecord).ThenInclude(d => d.DocDefinitionSet)
                        .Include(t => t.GlobalGaitParams).Include(t => t.SpatioTempParams).ThenInclude(s => s.Parameters);
                return tests.FirstOrDefault(t => t.TestId == testId);
            }
            catch (Exception exception)
            {
                LogError(exception, nameof(GetTestFrom));
                // throw without an argument keeps the original stack trace.
                throw;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LogError(Exception exception, string context)
        {
            // The message names the class and method, so log entries can be traced to the failing
            // call.
            NLog.LogManager.GetCurrentClassLogger().Error(exception, "EFcBioModel." + context);
        }
        /// <summary>
        /// exceptTest leaves the test entity itself untouched while its related entities get state.
        /// Used to stop Entity Framework from reinserting rows that already exist.
        /// </summary>
        /// <summary>
        /// Drops the unsaved edits of a test: a new test leaves the context, a stored one gets
        /// its stored values back.
        /// </summary>
        public void CancelChanges(Test test)
        {
            // A null test does nothing.
            if (test == null)
                return;
            Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<Test> entry = Entry(test);
            // An Added test was never saved, so detaching drops it from the context.
            if (entry.State == EntityState.Added)
                entry.State = EntityState.Detached;
            else if (entry.State == EntityState.Modified)
            {
                // Copying the original values back keeps the in-memory object in step with the
                // database; setting Unchanged alone would keep the edited values in memory. Tests
                // in other states are left as they are.
                entry.CurrentValues.SetValues(entry.OriginalValues);
                entry.State = EntityState.Unchanged;
            }
        }

        /// <summary>
        /// Writes what was done to a row (its table, key and description) to the program's log.
        /// </summary>
        public void PerformLog(LogType logType, string table, int id, string description)
        {
            // One Info line with database name, log type, table, id and description separated by
            // spaces.
            NLog.LogManager.GetCurrentClassLogger().Info($"{DataBaseName}: {logType} {table} {id} {description}");
        }

        /// <summary>
        /// Sets the test to the given state and attaches each detached related row, including the
        /// patient's person, as Unchanged, so saving the test does not insert copies of rows that
        /// already exist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetTestStateUnchanged(Test test, EntityState state = EntityState.Unchanged, bool exceptTest = false)
        {
            if (!exceptTest)
                Entry(test).State = state;
            // Tracked related rows keep their state; only detached ones are attached.
            foreach (object related in new object[] { test.Patient, test.TestType, test.MeasureSystem, test.AmbulatoryAid, test.AssistiveDevice, test.CaptureView, test.GaitReference })
                if (related != null && Entry(related).State == EntityState.Detached)
                    Entry(related).State = EntityState.Unchanged;
            if (test.Patient?.Person != null && Entry(test.Patient.Person).State == EntityState.Detached)
                Entry(test.Patient.Person).State = EntityState.Unchanged;
        }
        /// <summary>
        /// Before Add, references to stored rows are swapped for tracked or stored instances,
        /// because Add marks each reachable untracked entity as Added and would insert copies. A
        /// patient with id 0 counts as new and only has its lookups resolved. The test is saved at
        /// once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void NewTest(Test test)
        {
            if (test.Patient != null && test.Patient.PatientId != 0)
                // With the person, which a later update of the test writes with it.
                test.Patient = PatientsWithPerson().FirstOrDefault(p => p.PatientId == test.Patient.PatientId) ?? test.Patient;
            else if (test.Patient != null)
                CheckPatient(test.Patient);
            // A capture view or gait reference with an id that is not found keeps the passed
            // object.
            if (test.CaptureView != null && test.CaptureView.CaptureViewId != 0)
                test.CaptureView = CaptureViews.Find(test.CaptureView.CaptureViewId) ?? test.CaptureView;
            if (test.GaitReference != null && test.GaitReference.GaitReferenceId != 0)
                test.GaitReference = GaitReferences.Find(test.GaitReference.GaitReferenceId) ?? test.GaitReference;
            // The four lookup checks run before Add so Add sees resolved instances.
            CheckTestTypeOf(test);
            CheckMeasureSystemsOf(test);
            CheckAmbulatoryAidsOf(test);
            CheckAssistiveDevicesOf(test);
            Tests.Add(test);
            SaveChanges();
        }
        /// <summary>
        /// Copies the edited test's scalar values into the stored one through SetValues, which does
        /// not touch navigations, so the four lookups are assigned by hand and then resolved.
        /// Throws InvalidOperationException for an unknown id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void CheckTest(int testId, Test test)
        {
            Test stored = GetTestFrom(testId);
            if (stored == null)
                throw new InvalidOperationException($"No test {testId}.");
            // Skipped when the caller edited the stored instance itself.
            if (!ReferenceEquals(stored, test))
                Entry(stored).CurrentValues.SetValues(test);
            stored.TestType = test.TestType;
            stored.MeasureSystem = test.MeasureSystem;
            stored.AmbulatoryAid = test.AmbulatoryAid;
            stored.AssistiveDevice = test.AssistiveDevice;
            CheckTestTypeOf(stored);
            CheckMeasureSystemsOf(stored);
            CheckAmbulatoryAidsOf(stored);
            CheckAssistiveDevicesOf(stored);
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeleteTest(int testId)
        {
            // Loaded with every part so that the dependent rows are tracked and EF deletes them
            // together with the test; an unknown id does nothing.
            Test test = GetTestFrom(testId, DocPartsToLoad.all);
            if (test == null)
                return;
            RemoveTestRows(test);
            SaveChanges();
        }

        /// <summary>
        /// Marks a loaded test and the rows only it owns (gait results, links, document) for
        /// deletion.
        /// </summary>
        private void RemoveTestRows(Test test)
        {
            // Kept in a local so the record is still at hand once the test is marked deleted.
            DocRecord docRecord = test.DocRecord;
            Tests.Remove(test);
            // The document record is the principal of the test's link, so deleting the test alone
            // would leave it; removing it also cascades to its data and definitions.
            if (docRecord != null)
                DocRecords.Remove(docRecord);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void DeleteTestsOf(int patientId)
        {
            // Ids are collected first; each test is then loaded in full and marked, and one save
            // at the end writes all deletes.
            foreach (int testId in Tests.Where(t => t.Patient.PatientId == patientId).Select(t => t.TestId).ToList())
                RemoveTestRows(GetTestFrom(testId, DocPartsToLoad.all));
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void TruncateTests()
        {
            // Deletes every test this way, loading each in full; patients, lookups, views and
            // calibrations stay.
            foreach (int testId in Tests.Select(t => t.TestId).ToList())
                RemoveTestRows(GetTestFrom(testId, DocPartsToLoad.all));
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCalibrationExists(string fpFilename, CalibrationTypes calibrationType)
        {
            return GetCalibration(fpFilename, calibrationType) != null;
        }
        /// <summary>
        /// The filename argument is a path here: the file's bytes, name and last write time are
        /// stored, and a missing file adds nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCalibration(CalibrationTypes calibrationType, string filename)
        {
            AddCalibrationTest(null, calibrationType, filename);
        }
        /// <summary>
        /// Stores the given bytes under the name with the current local time as the calibration
        /// date.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCalibration(string filename, CalibrationTypes calibrationType, byte[] calibData)
        {
            AddCalibrationTest(null, calibrationType, filename, calibData, DateTime.Now);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveCalibration(string filename, CalibrationTypes calibrationType)
        {
            // An unknown name and type does nothing.
            Calibration calibration = GetCalibration(filename, calibrationType);
            if (calibration == null)
                return;
            Calibrations.Remove(calibration);
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCalibrations(CalibrationTypes calibrationType)
        {
            // Names of the calibrations of one type, sorted by the database query.
            return Calibrations.Where(c => c.CalibType == calibrationType).OrderBy(c => c.Filename).Select(c => c.Filename).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Calibration GetCalibration(string filename, CalibrationTypes calibrationType)
        {
            return Calibrations.FirstOrDefault(c => c.Filename == filename && c.CalibType == calibrationType);
        }
        /// <summary>
        /// False when the test or its document record is null; otherwise asks whether a link row
        /// joins that record to a calibration of this name and type.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCalibrationAssociatedTo(CalibrationTypes calibrationType, string filename, Test test)
        {
            if (test?.DocRecord == null)
                return false;
            int docRecordId = test.DocRecord.DocRecordId;
            return CalibrationDocRecords.Any(c => c.DocRecord_Id == docRecordId && c.Calibration.Filename == filename && c.Calibration.CalibType == calibrationType);
        }
        /// <summary>
        /// Returns false for a file that does not exist; otherwise stores the file's bytes under
        /// its file name, with the directory dropped, and its last write time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddCalibrationTest(Test test, CalibrationTypes calibrationType, string filePath)
        {
            if (!File.Exists(filePath))
                return false;
            return AddCalibrationTest(test, calibrationType, Path.GetFileName(filePath), File.ReadAllBytes(filePath), File.GetLastWriteTime(filePath));
        }
        /// <summary>
        /// A stored calibration of the same name and type is reused with its data and date
        /// unchanged; otherwise one is created. With a test, a document record is created when the
        /// test has none, an existing link returns false, and a new link row is added. Returns true
        /// when a save happened, also without a test.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool AddCalibrationTest(Test test, CalibrationTypes calibrationType, string name, byte[] calibData, DateTime calibrationDate)
        {
            Calibration calibration = GetCalibration(name, calibrationType);
            if (calibration == null)
            {
                calibration = Calibration.Create(calibrationType, calibrationDate, calibData);
                calibration.Filename = name;
                Calibrations.Add(calibration);
            }
            if (test != null)
            {
                // An empty record is created so the calibration link has a record to point to.
                if (test.DocRecord == null)
                    test.DocRecord = Ralralin.DB.DocRecord.Create(new byte[0]);
                if (IsCalibrationAssociatedTo(calibrationType, name, test))
                    return false;
                CalibrationDocRecords.Add(CalibrationDocRecord.Create(calibration.CalibrationId, test.DocRecord.DocRecordId, test.DocRecord, calibration));
            }
            // One save writes the new calibration, the new record and the link together.
            SaveChanges();
            return true;
        }
        /// <summary>
        /// Loads the record's data and definitions when it is tracked, then returns the first
        /// definition of the type; null for a null record.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocDefinition GetDocDefinition(DocRecord docRecord, DefinitionTypes definitionType)
        {
            if (docRecord == null)
                return null;
            CopyDocRecordData(docRecord);
            return docRecord.DocDefinitionSet.FirstOrDefault(d => d.DefType == definitionType);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSharedDefinitions(DefinitionTypes definitionType)
        {
            // Same list as GetSharedDefinitionNames.
            return GetSharedDefinitionNames(definitionType);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsSharedDefinitionExists(string name, DefinitionTypes definitionType)
        {
            return GetSharedDefinition(name, definitionType) != null;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SharedDefinition GetSharedDefinition(string name, DefinitionTypes definitionType)
        {
            // A shared definition is identified by name and type together.
            return SharedDefinitions.FirstOrDefault(d => d.Filename == name && d.DefType == definitionType);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetSharedDefinitionNames(DefinitionTypes definitionType)
        {
            return SharedDefinitions.Where(d => d.DefType == definitionType).Select(d => d.Filename).OrderBy(n => n).ToArray();
        }
        /// <summary>
        /// Adds a definition for a new name and type or replaces the data of the stored one, then
        /// saves.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveSharedDefinition(string name, DefinitionTypes definitionType, byte[] data)
        {
            SharedDefinition definition = GetSharedDefinition(name, definitionType);
            if (definition == null)
            {
                definition = new SharedDefinition(definitionType, data) { Filename = name };
                SharedDefinitions.Add(definition);
            }
            else
                definition.Data = data;
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveSharedDefinition(string name, DefinitionTypes definitionType)
        {
            // An unknown name and type does nothing.
            SharedDefinition definition = GetSharedDefinition(name, definitionType);
            if (definition == null)
                return;
            SharedDefinitions.Remove(definition);
            SaveChanges();
        }
        /// <summary>
        /// Loads both collections of a tracked record from the database; a detached record keeps
        /// its collections as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CopyDocRecordData(DocRecord docRecord)
        {
            if (Entry(docRecord).State == EntityState.Detached)
                return;
            // Load queries on every call, also when the collection was loaded before.
            Entry(docRecord).Collection(d => d.DocDataSet).Load();
            Entry(docRecord).Collection(d => d.DocDefinitionSet).Load();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DocData GetDocData(DocRecord docRecord, DataTypes dataType)
        {
            return GetDocDataList(docRecord, dataType).FirstOrDefault();
        }
        /// <summary>
        /// An empty list for a null record; otherwise entries of one type ordered by channel, then
        /// by part index, so the parts of one channel come together in index order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<DocData> GetDocDataList(DocRecord docRecord, DataTypes dataType)
        {
            if (docRecord == null)
                return new List<DocData>();
            CopyDocRecordData(docRecord);
            return docRecord.DocDataSet.Where(d => d.DataType == dataType).OrderBy(d => d.Channel).ThenBy(d => d.PartIndex).ToList();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsViewExists(string viewName)
        {
            return Views.Any(v => v.Name == viewName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsViewAssociatedTo(string viewName, Test test)
        {
            // True when a link row joins a view of this name to the test's id.
            return ViewTests.Any(v => v.View.Name == viewName && v.Test_Id == test.TestId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int TestCountAssociatedToView(string viewName)
        {
            return ViewTests.Count(v => v.View.Name == viewName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<int> TestIdsAssociatedToView(string viewName)
        {
            return ViewTests.Where(v => v.View.Name == viewName).Select(v => v.Test_Id).ToList();
        }
        /// <summary>
        /// Creates the view from the control's name and XML when no view has that name, saving it
        /// at once so that it has an id before AddViewTest links it; an existing view is not
        /// changed here, UpdateView does that.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddView(Test test, IViewControl viewControl)
        {
            View view = GetView(viewControl.Name);
            if (view == null)
            {
                view = new View(viewControl.Name, viewControl.ToXmlBinary());
                UpdateViewFrom(view, viewControl);
                Views.Add(view);
                SaveChanges();
            }
            // With a null test the view is only stored.
            if (test != null)
                AddViewTest(test, viewControl);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveView(string viewName)
        {
            View view = GetView(viewName);
            if (view == null)
                return;
            Views.Remove(view);
            SaveChanges();
        }
        /// <summary>
        /// Needs a stored view named after the control; does nothing when the view is absent or the
        /// link exists already.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddViewTest(Test test, IViewControl viewControl)
        {
            View view = GetView(viewControl.Name);
            if (view == null || GetViewTest(test.TestId, view.ViewId) != null)
                return;
            // Tests.Find returns the tracked or stored test, so the link does not insert a copy of
            // it; the passed test is used only when none is found.
            ViewTests.Add(new ViewTest(view.ViewId, test.TestId, Tests.Find(test.TestId) ?? test, view));
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveViewTest(Test test, IViewControl viewControl)
        {
            RemoveViewTest(test.TestId, viewControl.Name);
        }
        /// <summary>
        /// Does nothing when the view or the link does not exist.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveViewTest(int testId, string viewName)
        {
            View view = GetView(viewName);
            ViewTest viewTest = view == null ? null : GetViewTest(testId, view.ViewId);
            if (viewTest == null)
                return;
            ViewTests.Remove(viewTest);
            SaveChanges();
        }
        /// <summary>
        /// Find takes key values in the order of the composite key declared in OnModelCreating:
        /// view id first, then test id.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private ViewTest GetViewTest(int testId, int viewId)
        {
            return ViewTests.Find(viewId, testId);
        }

        /// <summary>
        /// Does nothing for a view name that is not stored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateView(IViewControl viewControl)
        {
            View view = GetView(viewControl.Name);
            if (view == null)
                return;
            UpdateViewFrom(view, viewControl);
            SaveChanges();
        }

        /// <summary>
        /// Refreshes the stored XML and flags from the control; callers save.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateViewFrom(View view, IViewControl viewControl)
        {
            view.XmlDefinition = viewControl.ToXmlBinary();
            view.Visible = viewControl.VisibleAtStartup;
            view.ContainsVideo = viewControl.ContainsVideo;
            view.ContainsGraph = viewControl.ContainsGraph;
            view.Contains3D = viewControl.Contains3D;
            view.ContainsFootscan = viewControl.ContainsFootscan;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<View> GetViews(Test test)
        {
            // The views linked to the test through the link table.
            return ViewTests.Where(v => v.Test_Id == test.TestId).Select(v => v.View).ToList();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetViewNames()
        {
            return Views.Select(v => v.Name).OrderBy(n => n).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public View GetView(string viewName)
        {
            // By name; the first row the database returns when names repeat.
            return Views.FirstOrDefault(v => v.Name == viewName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public View GetView(int viewId)
        {
            return Views.Find(viewId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCaptureSetupExists(string setupName)
        {
            return CaptureSetups.Any(c => c.Name == setupName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaptureSetup GetCaptureSetup(string setupName)
        {
            return CaptureSetups.FirstOrDefault(c => c.Name == setupName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCaptureSetupNames()
        {
            return CaptureSetups.Select(c => c.Name).OrderBy(n => n).ToArray();
        }
        /// <summary>
        /// An unknown name does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteCaptureSetup(string setupName)
        {
            CaptureSetup setup = GetCaptureSetup(setupName);
            if (setup == null)
                return;
            CaptureSetups.Remove(setup);
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsCaptureViewExists(string viewName)
        {
            return CaptureViews.Any(c => c.Name == viewName);
        }
        /// <summary>
        /// Adds a capture view with a new name or copies the XML onto the stored one of the same
        /// name; it does not save.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CheckCaptureView(CaptureView captureView)
        {
            CaptureView stored = GetCaptureView(captureView.Name);
            if (stored == null)
                CaptureViews.Add(captureView);
            else if (!ReferenceEquals(stored, captureView))
                stored.XmlDefinition = captureView.XmlDefinition;
        }
        /// <summary>
        /// Clears the capture view from tests using it, then deletes and saves; an unknown name
        /// does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RemoveCaptureView(string viewName)
        {
            CaptureView view = GetCaptureView(viewName);
            if (view == null)
                return;
            foreach (Test test in Tests.Where(t => t.CaptureView.Name == viewName))
                test.CaptureView = null;
            CaptureViews.Remove(view);
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaptureView GetCaptureView(int viewId)
        {
            return CaptureViews.Find(viewId);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaptureView GetCaptureView(string viewName)
        {
            return CaptureViews.FirstOrDefault(c => c.Name == viewName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public string[] GetCaptureViewNames()
        {
            return CaptureViews.Select(c => c.Name).OrderBy(n => n).ToArray();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual void FillDataTableWithGaitReferences(DataTable table)
        {
            // The projection runs in the database; FillTable then makes one column for each of the
            // seven properties of the anonymous type.
            FillTable(table, GaitReferences.OrderBy(g => g.Name).Select(g => new { g.Name, g.DateBuild, g.PatientCount, g.TestCount, g.Speed, g.Cadence, g.Comment }).ToList());
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GaitReference GetGaitReference(string gaitReferenceName)
        {
            // Loaded with the parameter sets and their parameters, so a delete of the tracked
            // reference takes them along.
            return GaitReferences.Include(g => g.SpatioTempParamRefs).ThenInclude(s => s.Parameters).FirstOrDefault(g => g.Name == gaitReferenceName);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<string> GetGaitReferenceNames()
        {
            return GaitReferences.Select(g => g.Name).OrderBy(n => n).ToList();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsGaitReferenceExists(string gaitReferenceName)
        {
            return GaitReferences.Any(g => g.Name == gaitReferenceName);
        }
        /// <summary>
        /// Clears the reference from tests using it, then deletes it with its loaded parameter
        /// sets; an unknown name does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void DeleteGaitReference(string gaitReferenceName)
        {
            GaitReference reference = GetGaitReference(gaitReferenceName);
            if (reference == null)
                return;
            foreach (Test test in Tests.Where(t => t.GaitReference.Name == gaitReferenceName))
                test.GaitReference = null;
            GaitReferences.Remove(reference);
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsGaitRefExists(int gaitReferenceId, int testId)
        {
            // True when a link row joins the gait reference id and the test id.
            return GaitRefTests.Any(g => g.GaitReference_Id == gaitReferenceId && g.Test_Id == testId);
        }
        /// <summary>
        /// Runs once per process, on first use of the type, so the keywords are translated in the
        /// UI culture current at that moment and a later culture change does not alter them. The
        /// order inside each array fixes the index each search method reads.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static EFcBioModel()
        {
            // No referent keywords are defined.
            referentSearchKeywords = null;
            patientSearchKeywords = new string[]
            {
                Translate("db_?BornAfter"), Translate("db_?BornBefore"), Translate("db_?AgeGE"), Translate("db_?AgeLT"), Translate("db_?TestCountGE"), Translate("db_Male"), Translate("db_Female"), Translate("db_?SizeGE"), Translate("db_?SizeLT"), Translate("db_?WeightGE"), Translate("db_?WeightLT")
            };
            testSearchKeywords = new string[]
            {
                Translate("db_?After"), Translate("db_?Before"), Translate("db_?VideoGE"), Translate("db_?EMGGE"), Translate("db_?ADGE"), Translate("db_?3DGE"), Translate("db_?FPGE"), Translate("db_?FootGE"), Translate("db_?FootLT"), Translate("db_?TestTypeContains"), Translate("db_?RefContains"), Translate("db_?AddedDocs")
            };
            testSearchKeywords2 = new string[]
            {
                Translate("db_?After"), Translate("db_?Before"), Translate("db_?AgeGE"), Translate("db_?AgeLT"), Translate("db_Male"), Translate("db_Female"), Translate("db_?FootGE"), Translate("db_?FootLT")
            };
        }
        /// <summary>
        /// Half-open range: min is included, max is excluded. Example: IsInRange(3, 2, 4) is true
        /// and IsInRange(4, 2, 4) is false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsInRange(int value, int min, int max)
        {
            return value >= min && value < max;
        }
        /// <summary>
        /// Same half-open rule for sizes and weights.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool IsInRange(float value, float min, float max)
        {
            return value >= min && value < max;
        }
        /// <summary>
        /// True when any criterion starts with the keyword, ignoring case; text after the keyword
        /// is not read. Null lists or an index past the array give the default.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasCriterion(List<string> criteria, string[] keywords, int keywordIndex, bool defaultValue)
        {
            if (criteria == null || keywords == null || keywordIndex >= keywords.Length)
                return defaultValue;
            return criteria.Any(c => c.StartsWith(keywords[keywordIndex], StringComparison.OrdinalIgnoreCase)) || defaultValue;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int GetIntCriterion(List<string> criteria, string[] keywords, int keywordIndex, int defaultValue = 0)
        {
            string value = GetStringCriterion(criteria, keywords, keywordIndex);
            // A missing keyword or an unparsable value gives the default; int.TryParse uses the
            // current culture.
            return int.TryParse(value, out int result) ? result : defaultValue;
        }
        /// <summary>
        /// Returns the text after the keyword in the first criterion that starts with it, ignoring
        /// case, with leading colons, equal signs and spaces removed; null when no criterion starts
        /// with it. Example: keyword "?RefContains" and criterion "?RefContains=knee" give "knee".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetStringCriterion(List<string> criteria, string[] keywords, int keywordIndex)
        {
            if (criteria == null || keywords == null || keywordIndex >= keywords.Length)
                return null;
            string criterion = criteria.FirstOrDefault(c => c.StartsWith(keywords[keywordIndex], StringComparison.OrdinalIgnoreCase));
            if (criterion == null)
                return null;
            return criterion.Substring(keywords[keywordIndex].Length).TrimStart(':', '=', ' ');
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DateTime GetDateCriterion(List<string> criteria, string[] keywords, int keywordIndex, DateTime defaultValue)
        {
            string value = GetStringCriterion(criteria, keywords, keywordIndex);
            // DateTime.TryParse reads the value in the current culture; an unparsable value gives
            // the default.
            return DateTime.TryParse(value, out DateTime result) ? result : defaultValue;
        }
        /// <summary>
        /// The public setter lets DbContext assign the set when the context is constructed.
        /// </summary>
        public virtual DbSet<AmbulatoryAid> AmbulatoryAids
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return ambulatoryAids;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                ambulatoryAids = value;
            }
        }
        public virtual DbSet<AssistiveDevice> AssistiveDevices
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return assistiveDevices;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                assistiveDevices = value;
            }
        }
        public virtual DbSet<BiometricParameterSet> BiometricParameterSets
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return biometricParameterSets;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                biometricParameterSets = value;
            }
        }
        public virtual DbSet<Calibration> Calibrations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return calibrations;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                calibrations = value;
            }
        }
        public virtual DbSet<CalibrationDocRecord> CalibrationDocRecords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return calibrationDocRecords;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                calibrationDocRecords = value;
            }
        }
        public virtual DbSet<CaptureSetup> CaptureSetups
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return captureSetups;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                captureSetups = value;
            }
        }
        public virtual DbSet<CaptureView> CaptureViews
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return captureViews;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                captureViews = value;
            }
        }
        /// <summary>
        /// The set holding the database's name and version row, read by UpdateDBInfo and
        /// DatabaseInfo.
        /// </summary>
        public virtual DbSet<DBInfo> DataBaseInfo
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return dataBaseInfo;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                dataBaseInfo = value;
            }
        }
        public virtual DbSet<DocData> DocDatas
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return docDatas;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                docDatas = value;
            }
        }
        public virtual DbSet<DocDefinition> DocDefinitions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return docDefinitions;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                docDefinitions = value;
            }
        }
        public virtual DbSet<DocRecord> DocRecords
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return docRecords;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                docRecords = value;
            }
        }
        public virtual DbSet<FootContact> FootContacts
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return footContacts;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                footContacts = value;
            }
        }
        public virtual DbSet<FootSupport> FootSupports
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return footSupports;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                footSupports = value;
            }
        }
        public virtual DbSet<GaitReference> GaitReferences
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return gaitReferences;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                gaitReferences = value;
            }
        }
        public virtual DbSet<GaitRefTest> GaitRefTests
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return gaitRefTests;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                gaitRefTests = value;
            }
        }
        public virtual DbSet<GlobalGaitParam> GlobalGaitParams
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return globalGaitParams;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                globalGaitParams = value;
            }
        }
        public virtual DbSet<MeasureSystem> MeasureSystems
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return measureSystems;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                measureSystems = value;
            }
        }
        public virtual DbSet<Organization> Organizations
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return organizations;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                organizations = value;
            }
        }
        public virtual DbSet<Patient> Patients
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return patients;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                patients = value;
            }
        }
        public virtual DbSet<Profession> Professions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return professions;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                professions = value;
            }
        }
        public virtual DbSet<Referent> Referents
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return referents;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                referents = value;
            }
        }
        public virtual DbSet<SharedDefinition> SharedDefinitions
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return sharedDefinitions;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                sharedDefinitions = value;
            }
        }
        public virtual DbSet<ShoeSize> ShoeSizes
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return shoeSizes;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                shoeSizes = value;
            }
        }
        public virtual DbSet<SpatioTempParam> SpatioTempParams
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return spatioTempParams;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                spatioTempParams = value;
            }
        }
        public virtual DbSet<SpatioTempParamRef> SpatioTempParamRefs
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return spatioTempParamRefs;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                spatioTempParamRefs = value;
            }
        }
        public virtual DbSet<SubjectCategory> SubjectCategories
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return subjectCategories;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                subjectCategories = value;
            }
        }
        public virtual DbSet<Test> Tests
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return tests;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                tests = value;
            }
        }
        public virtual DbSet<TestType> TestTypes
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return testTypes;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                testTypes = value;
            }
        }
        public virtual DbSet<View> Views
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return views;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                views = value;
            }
        }
        public virtual DbSet<ViewTest> ViewTests
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return viewTests;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                viewTests = value;
            }
        }
        /// <summary>
        /// Typed options; like the untyped constructor, it leaves name, path and engine unset and
        /// makes OnConfiguring return early.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public EFcBioModel(DbContextOptions<EFcBioModel> options)
        : base(options)
        {
        }
        /// <summary>
        /// Returns when a constructor already supplied options. Otherwise a temporary
        /// engine-specific context is created to configure this builder with its provider and is
        /// disposed afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            if (optionsBuilder.IsConfigured)
                return;
            // A plain EFcBioModel takes the provider of the engine chosen in the settings; its model
            // is cached per provider, since one process may open several engines.
            using (EFcBioModel engineModel = new SQLengine(DBSetupForm.DBSettings.EngineType, DataBaseName, DbPath).GetAppDbContext())
                engineModel.OnConfiguring(optionsBuilder);
            // EF's default cache key is the context type, so without this factory the model first
            // built for EFcBioModel would be reused whatever provider a later context uses.
            optionsBuilder.ReplaceService<Microsoft.EntityFrameworkCore.Infrastructure.IModelCacheKeyFactory, ProviderModelCacheKeyFactory>();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigureSpatioTempParam(ModelBuilder modelBuilder)
        {
            // Parameters of a spatio-temporal set are deleted with it.
            modelBuilder.Entity<SpatioTempParam>().HasMany(s => s.Parameters).WithOne()
                .HasForeignKey(p => p.SpatioTempParamId).OnDelete(DeleteBehavior.Cascade);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ConfigureSpatioTempParamRef(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<SpatioTempParamRef>().HasMany(s => s.Parameters).WithOne()
                .HasForeignKey(p => p.SpatioTempParamRefId).OnDelete(DeleteBehavior.Cascade);
            // Parameter sets of a gait reference are deleted with it, as are their parameters
            // through the rule above.
            modelBuilder.Entity<GaitReference>().HasMany(g => g.SpatioTempParamRefs).WithOne().OnDelete(DeleteBehavior.Cascade);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Declared once per cached model, so the PostgreSQL enum mapping depends on the
            // provider and on this setting when the model is first built; otherwise no enum type
            // is declared here.
            if (Database.IsNpgsql() && DBSetupForm.DBSettings.PostgreSQLEnhancementsUsed)
            {
                modelBuilder.HasPostgresEnum<Gender>();
                modelBuilder.HasPostgresEnum<ShoeKind>();
                modelBuilder.HasPostgresEnum<ShoeSizeUnit>();
                modelBuilder.HasPostgresEnum<Side>();
            }
            // Addresses are owned types: their columns sit in the owner's table and they have no
            // set of their own.
            modelBuilder.Entity<Person>().OwnsOne(p => p.Address);
            modelBuilder.Entity<Patient>().OwnsOne(p => p.Address);
            modelBuilder.Entity<Organization>().OwnsOne(o => o.Address);
            // Restrict plus the required link means a person cannot be deleted while a patient or
            // referent points to it; the delete methods therefore remove patient or referent and
            // person in one save, so EF deletes the dependent row first.
            modelBuilder.Entity<Patient>().HasOne(p => p.Person).WithMany().IsRequired().OnDelete(DeleteBehavior.Restrict);
            modelBuilder.Entity<Referent>().HasOne(r => r.Person).WithMany().IsRequired().OnDelete(DeleteBehavior.Restrict);
            // Information links of a person are deleted with the person.
            modelBuilder.Entity<Person>().HasMany(p => p.PersonInformationLinks).WithOne(l => l.Person).OnDelete(DeleteBehavior.Cascade);
            // DBid is not mapped to a column.
            modelBuilder.Entity<DBInfo>().Ignore(d => d.DBid);

            // The four positions of a foot contact are owned types stored in the contact's table.
            modelBuilder.Entity<FootContact>().OwnsOne(f => f.StartPosition);
            modelBuilder.Entity<FootContact>().OwnsOne(f => f.EndPosition);
            modelBuilder.Entity<FootContact>().OwnsOne(f => f.ForeFootStartPosition);
            modelBuilder.Entity<FootContact>().OwnsOne(f => f.ForeFootEndPosition);
            // One-to-one link held in the shadow key FootSupportId on the contact; deleting a
            // support deletes its contact.
            modelBuilder.Entity<FootContact>().HasOne(f => f.FootSupport).WithOne(s => s.FootContact)
                .HasForeignKey<FootContact>("FootSupportId").OnDelete(DeleteBehavior.Cascade);

            // Restrict blocks deleting a patient that still has tests, which is why DeletePatient
            // deletes the tests first.
            modelBuilder.Entity<Test>().HasOne(t => t.Patient).WithMany(p => p.Tests).OnDelete(DeleteBehavior.Restrict);
            // Foot supports, global gait parameters and spatio-temporal sets belong to their test
            // and are deleted with it.
            modelBuilder.Entity<Test>().HasMany(t => t.FootSupports).WithOne().HasForeignKey(f => f.TestId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<Test>().HasMany(t => t.GlobalGaitParams).WithOne().HasForeignKey(g => g.TestId).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<Test>().HasMany(t => t.SpatioTempParams).WithOne().HasForeignKey(s => s.TestId).OnDelete(DeleteBehavior.Cascade);
            // Deleting a document record sets the test's reference to null rather than deleting
            // the test.
            modelBuilder.Entity<Test>().HasOne(t => t.DocRecord).WithMany().OnDelete(DeleteBehavior.SetNull);
            // Data entries are deleted with their record.
            modelBuilder.Entity<DocRecord>().HasMany(d => d.DocDataSet).WithOne(d => d.DocRecord).HasForeignKey(d => d.DocRecordId).OnDelete(DeleteBehavior.Cascade);
            // Definitions are deleted with their record.
            modelBuilder.Entity<DocRecord>().HasMany(d => d.DocDefinitionSet).WithOne().OnDelete(DeleteBehavior.Cascade);

            // Link tables: EF Core takes a composite key only from HasKey.
            modelBuilder.Entity<ViewTest>().HasKey(v => new { v.View_Id, v.Test_Id });
            // Link rows are deleted with either side, so RemoveView and the test deletes need no
            // separate clean-up of links.
            modelBuilder.Entity<ViewTest>().HasOne(v => v.View).WithMany(v => v.ViewTests).HasForeignKey(v => v.View_Id).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<ViewTest>().HasOne(v => v.Test).WithMany(t => t.ViewTests).HasForeignKey(v => v.Test_Id).OnDelete(DeleteBehavior.Cascade);
            // Gait reference links follow the same pattern: composite key, and deletion with
            // either side.
            modelBuilder.Entity<GaitRefTest>().HasKey(g => new { g.GaitReference_Id, g.Test_Id });
            modelBuilder.Entity<GaitRefTest>().HasOne(g => g.GaitReference).WithMany(r => r.GaitRefTests).HasForeignKey(g => g.GaitReference_Id).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<GaitRefTest>().HasOne(g => g.Test).WithMany(t => t.GaitRefTests).HasForeignKey(g => g.Test_Id).OnDelete(DeleteBehavior.Cascade);
            // Calibration links follow the same pattern, joining calibrations to document records.
            modelBuilder.Entity<CalibrationDocRecord>().HasKey(c => new { c.Calibration_Id, c.DocRecord_Id });
            modelBuilder.Entity<CalibrationDocRecord>().HasOne(c => c.Calibration).WithMany(c => c.CalibrationDocRecords).HasForeignKey(c => c.Calibration_Id).OnDelete(DeleteBehavior.Cascade);
            modelBuilder.Entity<CalibrationDocRecord>().HasOne(c => c.DocRecord).WithMany(d => d.CalibrationDocRecords).HasForeignKey(c => c.DocRecord_Id).OnDelete(DeleteBehavior.Cascade);

            // Ids made by the code itself rather than by the database.
            modelBuilder.Entity<AssistiveDevice>().Property(a => a.AssistiveDeviceId).ValueGeneratedNever();

            // Parameter relations are mapped after the main mapping above.
            ConfigureSpatioTempParam(modelBuilder);
            ConfigureSpatioTempParamRef(modelBuilder);
        }
        #region Helpers of the lookups above

        /// <summary>
        /// The persons behind patients and referents.
        /// </summary>
        public virtual DbSet<Person> Persons { get; set; }

        public virtual DbSet<PersonInformationLink> PersonInformationLinks { get; set; }

        public virtual DbSet<RealData4> RealData4s { get; set; }

        /// <summary>The video files of the tests, their file rows and the record thumbnails.</summary>
        public virtual DbSet<DatasetBinFile> BinFile { get; set; }
        public virtual DbSet<AnotherBinFile> AnotherBinFile { get; set; }
        public virtual DbSet<ThumbnailsStorage> ThumbnailsStorage { get; set; }

        // Singular names used by the entity classes and Test.
        public DbSet<Test> Test => Tests;
        /// <summary>
        /// Each alias returns the plural set, so both names reach the same tracked entities.
        /// </summary>
        public DbSet<Patient> Patient => Patients;
        public DbSet<Referent> Referent => Referents;
        public DbSet<ShoeSize> ShoeSize => ShoeSizes;
        public DbSet<DocRecord> DocRecord => DocRecords;
        public DbSet<DocData> DocData => DocDatas;
        public DbSet<FootSupport> FootSupport => FootSupports;
        public DbSet<GlobalGaitParam> GlobalGaitParam => GlobalGaitParams;
        public DbSet<SpatioTempParam> SpatioTempParam => SpatioTempParams;
        public DbSet<CaptureView> CaptureView => CaptureViews;
        public DbSet<AmbulatoryAid> AmbulatoryAid => AmbulatoryAids;
        public DbSet<AssistiveDevice> AssistiveDevice => AssistiveDevices;
        public DbSet<GaitReference> GaitReference => GaitReferences;
        public DbSet<ViewTest> ViewTest => ViewTests;

        private IQueryable<Referent> ReferentsWithPerson()
        {
            // Base query for referent lookups, with person, profession and organization loaded
            // eagerly.
            return Referents.Include(r => r.Person).Include(r => r.Profession).Include(r => r.Organization);
        }

        private IQueryable<Patient> PatientsWithPerson()
        {
            // Person only; callers add more includes where they need them.
            return Patients.Include(p => p.Person);
        }

        private IQueryable<Test> TestsWithPatient()
        {
            // Patient with its person, plus the test type that rows and filters show.
            return Tests.Include(t => t.Patient).ThenInclude(p => p.Person).Include(t => t.TestType);
        }

        private List<TestRow> TestRows(string filter)
        {
            // Every test is loaded into memory before filtering.
            IEnumerable<Test> tests = TestsWithPatient().AsEnumerable();
            // Case-insensitive substring test on patient name, reference, comment and type name
            // joined by spaces; a null part joins as empty text. Example: filter "gait" keeps a
            // test whose comment contains "Gait".
            if (!string.IsNullOrEmpty(filter))
                tests = tests.Where(t => ((t.Patient?.FullName ?? "") + " " + t.Reference + " " + t.Comment + " " + t.TestType?.TestTypeName)
                    .IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0);
            // The patient's full name is passed in because TestRow reads no navigation for it.
            return tests.Select(t => new TestRow(t, t.Patient?.FullName)).ToList();
        }

        /// <summary>
        /// Rows startIdx to startIdx + itemCount; all rows from startIdx when itemCount is 0.
        /// </summary>
        private static List<T> Page<T>(IEnumerable<T> rows, int itemCount, int startIdx)
        {
            // A negative start counts as 0. Example: with 10 rows, startIdx 8 and itemCount 5
            // return the last 2 rows.
            rows = rows.Skip(Math.Max(0, startIdx));
            // An itemCount of 0 or below takes the rest of the rows.
            return (itemCount > 0 ? rows.Take(itemCount) : rows).ToList();
        }

        /// <summary>
        /// Replaces the table's columns and rows with the public properties of the rows.
        /// </summary>
        private static void FillTable<T>(DataTable table, List<T> rows)
        {
            // Columns are rebuilt on every call, so one table can be refilled with another row
            // type.
            System.Reflection.PropertyInfo[] properties = typeof(T).GetProperties();
            // Rows are cleared before columns.
            table.Clear();
            table.Columns.Clear();
            foreach (System.Reflection.PropertyInfo property in properties)
                table.Columns.Add(property.Name, Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType);
            foreach (T row in rows)
                table.Rows.Add(properties.Select(p => p.GetValue(row) ?? DBNull.Value).ToArray());
        }

        /// <summary>
        /// Adds a row whose id is still the "not stored" -1 its constructor gives, so that the
        /// database makes its id.
        /// </summary>
        private T NewRow<T>(T row) where T : class
        {
            // The row is read through its tracking entry, which attaches it when it is not tracked
            // yet.
            Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<T> entry = Entry(row);
            // Only the first key property is considered.
            Microsoft.EntityFrameworkCore.Metadata.IProperty key = entry.Metadata.FindPrimaryKey().Properties[0];
            // Only an int key below zero is reset to 0; keys of other types and nonnegative values
            // stay.
            if (key.ClrType == typeof(int) && (int)entry.Property(key.Name).CurrentValue < 0)
                entry.Property(key.Name).CurrentValue = 0;
            // Marked Added whatever its earlier state; returning the row lets callers assign it in
            // one expression.
            entry.State = EntityState.Added;
            return row;
        }

        /// <summary>
        /// Keys the cached model by context type and provider: the same context type builds a
        /// different model for SQLite, PostgreSQL or SQL Server.
        /// </summary>
        private class ProviderModelCacheKeyFactory : Microsoft.EntityFrameworkCore.Infrastructure.IModelCacheKeyFactory
        {
            /// <summary>
            /// A tuple compares by value, so contexts of one type share a model on the same
            /// provider and get separate models on different providers.
            /// </summary>
            public object Create(DbContext context)
            {
                return (context.GetType(), context.Database.ProviderName);
            }
        }

        #endregion

        /// <summary>
        /// Grid row for referents; FillTable turns its public properties into the table's columns.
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
                    return firstName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                firstName = value;
            }
            }
            public string LastName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return lastName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                lastName = value;
            }
            }
            public string Profession
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return profession;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                profession = value;
            }
            }
            public string Organization
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return organization;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                organization = value;
            }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public ReferentRow(Referent referent)
            {
                FirstName = referent.FirstName;
                LastName = referent.LastName;
                // A referent without profession or organization gets null here, which FillTable
                // stores as DBNull.
                Profession = referent.Profession?.ProfessionId;
                Organization = referent.Organization?.OrganizationId;
            }
        }
        /// <summary>
        /// Grid row for patients; Count holds the number of tests and is set by the two-argument
        /// constructor.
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
                    return firstName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                firstName = value;
            }
            }
            public string LastName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return lastName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                lastName = value;
            }
            }
            public DateTime BirthDate
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return birthDate;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                birthDate = value;
            }
            }
            public string CategoryName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return categoryName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                categoryName = value;
            }
            }
            public string Country
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return country;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                country = value;
            }
            }
            public int Count
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return count;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                count = value;
            }
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PatientRow(Patient patient)
            {
                FirstName = patient.FirstName;
                LastName = patient.LastName;
                BirthDate = patient.BirthDate;
                CategoryName = patient.SubjectCategory?.CategoryName;
                // The country shown comes from the patient's CountryName.
                Country = patient.CountryName;
            }
            /// <summary>
            /// Count is the patient's test count, computed by the caller.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public PatientRow(Patient patient, int count)
            : this(patient)
            {
                Count = count;
            }
        }
        /// <summary>
        /// Grid row for tests; counts that are null on the test become 0, so the columns hold plain
        /// ints.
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
                    return testId;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                testId = value;
            }
            }
            public string PatientName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return patientName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                patientName = value;
            }
            }
            public string Reference
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return reference;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                reference = value;
            }
            }
            public DateTime DateTimeCreation
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return dateTimeCreation;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                dateTimeCreation = value;
            }
            }
            public string TestTypeName
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return testTypeName;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                testTypeName = value;
            }
            }
            public int VideoCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return videoCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                videoCount = value;
            }
            }
            public int BTChannelsCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return btChannelsCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                btChannelsCount = value;
            }
            }
            public int ADChannelsCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return adChannelsCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                adChannelsCount = value;
            }
            }
            public int ForcesPlatesCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return forcesPlatesCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                forcesPlatesCount = value;
            }
            }
            public int Marker3DCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return marker3DCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                marker3DCount = value;
            }
            }
            public int Marker2DCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return marker2DCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                marker2DCount = value;
            }
            }
            public int LeftSupportCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return leftSupportCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                leftSupportCount = value;
            }
            }
            public int RightSupportCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return rightSupportCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                rightSupportCount = value;
            }
            }
            public int AddedDocsCount
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return addedDocsCount;
                }
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
            {
                addedDocsCount = value;
            }
            }
            /// <summary>
            /// An empty row, whose properties keep their default values.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TestRow()
            {
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public TestRow(Test test, string patientName)
            {
                TestId = test.TestId;
                PatientName = patientName;
                Reference = test.Reference;
                DateTimeCreation = test.DateTimeCreation;
                TestTypeName = test.TestType?.TestTypeName;
                VideoCount = test.VideoCount;
                BTChannelsCount = test.BTChannelsCount ?? 0;
                ADChannelsCount = test.ADChannelsCount ?? 0;
                ForcesPlatesCount = test.ForcesPlatesCount ?? 0;
                Marker3DCount = test.Marker3DCount ?? 0;
                Marker2DCount = test.Marker2DCount ?? 0;
                LeftSupportCount = test.LeftSupportCount ?? 0;
                RightSupportCount = test.RightSupportCount ?? 0;
                // Counts AddedDocument entries only when the record and its data collection are
                // loaded on the test; otherwise the count is 0.
                AddedDocsCount = test.DocRecord?.DocDataSet?.Count(d => d.DataType == DataTypes.AddedDocument) ?? 0;
            }
        }
        /// <summary>
        /// Ordered so that each member loads at least what the one before it loads; GetTestFrom
        /// compares members with &gt;= and ==.
        /// </summary>
        public enum DocPartsToLoad
        {
            onlyDocumentCore,
            docAndFootSupports,
            all
        }
    }
}
