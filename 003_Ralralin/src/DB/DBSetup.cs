using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows.Forms;


namespace Ralralin.DB
{
    /// <summary>
    /// Provides setup values for database transactions. After that, the user just
    /// creates a new DBSetup instance, configures it, and calls Ralralin's DB API.
    /// </summary>
    public class DBSetup
    {
        /// <summary>
        /// Holds the engine choice; the connection, account, schema and blob-storage settings below
        /// are read with this engine in mind.
        /// </summary>
        internal SQLengine sqlEngine;
        /// <summary>
        /// Gets or sets an SQL database base engine to be used.
        /// </summary>
        public SQLengine SqlEngine
        {
            // NoInlining keeps each accessor a separate call that the JIT never folds into the
            // caller, so it still shows as its own frame in stack traces and profiles. Every
            // accessor and method in this class carries the same attribute.
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return sqlEngine; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlEngine = value; }
        }


        /// <summary>
        /// The field name differs from the property it sits above; it holds the value for the root
        /// folder of the per-subject tables.
        /// </summary>
        internal string databasesRootFolder;
        /// <summary>
        /// Gets the database engine folder.
        /// </summary>
        public string DatabaseEngineFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return DataBasesRootFolder;
            }
        }

        internal string databaseName;
        /// <summary>
        /// Gets or sets the database name to be used to store or retrieve data to/from.
        /// </summary>
        public string DatabaseName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return databaseName;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { databaseName = value; }

        }


        internal string databasePW;

        /// <summary>
        /// Gets or sets the database password.
        /// </summary>
        public string DatabasePW
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return databasePW;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { databasePW = value; }
        }

        /// <summary>
        /// Gets or sets the folder where the Ralralin tables reside that store
        /// data for each subject.
        /// </summary>
        public string DatabasesRootFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return DataBasesRootFolder;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { DataBasesRootFolder = value; }
        }

        internal string databaseBlobsFolder;
        /// <summary>
        /// Gets or sets the database blobs folder where data resides that are not
        /// stored in an SQL table.
        /// </summary>
        public string DatabaseBlobsFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return databaseBlobsFolder; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { databaseBlobsFolder = value; }
        }

        /// <summary>
        /// Gets the database management system root folder.
        /// </summary>
        public string DbmsRootFolder
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return DataBasesRootFolder; }
        }

        /// <summary>
        /// Gets the database folder.
        /// </summary>
        public string DatabaseFolder
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return DataBasesRootFolder; }
        }


        /// <summary>
        /// Per the property description, this setting matters only when the engine is SQL Server.
        /// </summary>
        internal DatabaseBlobsStorageMethods databaseBlobsStorageMethod;
        /// <summary>
        /// Gets or sets the way database blobs are stored, under Microsoft SQL Server.
        /// </summary>
        public DatabaseBlobsStorageMethods DatabaseBlobsStorageMethod
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return databaseBlobsStorageMethod;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { databaseBlobsStorageMethod = value; }
        }

        /// <summary>
        /// Starts true, so videos go through the temporary folder unless the user turns it off.
        /// </summary>
        internal bool alwaysUseTempVideoFolder = true;
        /// <summary>
        /// Sets whether or not to use a temporary video folder to load videos from in order to display data;
        /// RECOMMENDED: by using a temporary folder, putting it onto a RAMdisk will automatically accelerate
        /// load speed of videos.
        /// </summary>
        public bool AlwaysUseTempVideoFolder
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return alwaysUseTempVideoFolder; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { alwaysUseTempVideoFolder = value; }
        }

        /// <summary>
        /// Gets the video folder where the AVI files are stored that were or are to be acquired.
        /// </summary>
        public string VideoStorageFolder
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return Path.Combine(DatabaseBlobsFolder, "Videos");
            }
        }

        /// <summary>
        /// Gets the video subfolder of the video source or target folder where AVI lateral movie data
        /// are stored in and loaded from.
        /// </summary>
        public string VideoFolder
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return Path.Combine(DatabaseBlobsFolder, "Videos"); }
        }

        /// <summary>
        /// Starts true, so temporary local video copies are removed on exit by default.
        /// </summary>
        internal bool deleteTempLocalVideoFiles = true;
        /// <summary>
        /// Determines whether to delete temporary video files upon exit of the program.
        /// </summary>
        public bool DeleteTempLocalVideoFiles
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return deleteTempLocalVideoFiles; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { deleteTempLocalVideoFiles = value; }
        }

        /// <summary>
        /// Gets the folder where added documents are stored.
        /// </summary>
        public string AddedDocStorageFolder
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return Path.Combine(DatabaseBlobsFolder, "AddedDocuments");
            }
        }

        /// <summary>
        /// Gets the added video and other documents folder (within database blobs folder) for storing/retrieving actual binary blob; the database holds only the link of it.
        /// </summary>
        public string AddedDocumentsFolder
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return Path.Combine(DatabaseBlobsFolder, "AddedDocuments"); }
        }

        /// <summary>
        /// Starts true, so a fresh instance targets a local installation rather than a TCP/IP
        /// server address.
        /// </summary>
        internal bool localConnection = true;

        /// <summary>
        /// Gets or sets whether or not to connect to a local SQL Server installation (default = true, local).
        /// </summary>
        public bool LocalConnection
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return localConnection; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { localConnection = value; }
        }

        /// <summary>
        /// Starts true; the account, password and hash-algorithm settings below are described as
        /// applying only when this is false.
        /// </summary>
        internal bool winAuthentication = true;

        /// <summary>
        /// Gets or sets whether or not to use Windows authentication (default = true).
        /// </summary>
        public bool WinAuthentication
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return winAuthentication; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { winAuthentication = value; }
        }

        /// <summary>
        /// The name is generic, but this field holds the PostgreSQL port. The SQL Server port is
        /// kept separately in sqlServerPort, so the two engines can hold different ports side by
        /// side.
        /// </summary>
        internal int sqlPort;

        /// <summary>
        /// Gets or sets the TCP/IP Port that Postgresql Server uses.
        /// Only used when the TCP/IP connection method is chosen, not local connection.
        /// </summary>
        public int PostgresqlPort
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return sqlPort; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlPort = value; }
        }

        internal int sqlServerPort;

        /// <summary>
        /// Holds the TCP/IP port for SQL Server, kept apart from the PostgreSQL port.
        /// </summary>
        public int SqlServerPort
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return sqlServerPort; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlServerPort = value; }
        }

        internal string sqlServerLocalString;

        /// <summary>
        /// Holds the text used to address a local SQL Server installation, which applies when
        /// LocalConnection is true.
        /// </summary>
        public string SqlServerLocalString
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return sqlServerLocalString; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlServerLocalString = value; }
        }

        /// <summary>
        /// The superuser and normal-user accounts are two separate pairs of name and password. Keep
        /// each name paired with its own password field when loading or saving.
        /// </summary>
        internal string sqlSuperUser;
        /// <summary>
        /// Gets or sets the Postgresql super user account.
        /// </summary>
        public string PostgresqlSuperUser
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return sqlSuperUser;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlSuperUser = value; }
        }

        internal string sqlSuperUserPW;
        /// <summary>
        /// Gets or sets the Postgresql super user account password.
        /// </summary>
        public string PostgresqlSuperUserPW
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return sqlSuperUserPW;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlSuperUserPW = value; }
        }

        internal string sqlUser;
        /// <summary>
        /// Postgresql normal user account to handle the database.
        /// </summary>
        public string PostgresqlUser
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return sqlUser;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlUser = value; }
        }

        internal string sqlUserPwd;
        /// <summary>
        /// Gets or sets the Postgresql normal account password.
        /// </summary>
        public string PostgresqlUserPwd
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return sqlUserPwd;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { sqlUserPwd = value; }
        }

        internal string serverAddress;

        /// <summary>
        /// Gets or sets the server address when connecting to the Postgresql server via TCP/IP.
        /// </summary>
        public string ServerAddress
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return serverAddress;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { serverAddress = value; }
        }

        /// <summary>
        /// Starts true. Its description links it to UseDefaultSchema and DatabaseSchema, which
        /// together choose the schema used under PostgreSQL.
        /// </summary>
        internal bool postgreSQL_enhancementsUsed = true;

        /// <summary>
        /// Gets or sets whether or not to use the Postgresql enhancements.
        /// </summary>
        /// <see cref="UseDefaultSchema"/>
        /// <see cref="DatabaseSchema"/>
        public bool PostgreSQLEnhancementsUsed
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return postgreSQL_enhancementsUsed; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { postgreSQL_enhancementsUsed = value; }
        }

        private bool useDefaultSchema = true;

        /// <summary>
        /// Gets or sets whether or not to use the default (Ralralin) schema.
        /// </summary>
        public bool UseDefaultSchema
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return useDefaultSchema;
            }

            // The setter is private, so outside code cannot switch the schema choice directly.
            // Only this class, for example while loading settings, may change it.
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            private set { useDefaultSchema = value; }
        }

        /// <summary>
        /// This value is meaningful only while UseDefaultSchema is false. With the default schema
        /// in use, it is not the schema applied.
        /// </summary>
        private string databaseSchema;

        /// <summary>
        /// Gets/sets the database schema used when <see cref="UseDefaultSchema"/> = false.
        /// </summary>
        public string DatabaseSchema
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return databaseSchema; }

            // The setter is private for the same reason as UseDefaultSchema; the schema name and
            // the flag should change together inside this class.
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            private set { databaseSchema = value; }
        }

        private int connectionTimeOut;

        /// <summary>
        /// Gets/sets the connection time out.
        /// </summary>
        public int ConnectionTimeOut
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return connectionTimeOut;
            }

            // The setter is private, so callers can read the timeout but only this class may
            // assign it.
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            private set { connectionTimeOut = value; }
        }

        /// <summary>
        /// Gets the connection description.
        /// </summary>
        public string ConnectionDescription
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return $"{EngineType}: {DatabaseLogin}@{DatabaseHost}:{DatabasePort}/{DatabaseName}"; }
        }


        /// <summary>
        /// The initial value is the enum's zero member. Its description ties it to accounts that do
        /// not use Windows authentication.
        /// </summary>
        internal HashAlgorithms oneWayEncryptionAlgorithm = default(HashAlgorithms);

        /// <summary>
        /// If not using Windows authentication, the one-way hash encryption for the server account.
        /// </summary>
        public HashAlgorithms HashAlgorithm
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return oneWayEncryptionAlgorithm; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { oneWayEncryptionAlgorithm = value; }
        }

        /// <summary>
        /// The four filename flags below all start true, so every identity, birthdate, camera and
        /// test-type part is added to a proposed name until one is switched off.
        /// </summary>
        private bool addIdentityFilenameField = true;

        /// <summary>
        /// When a new data base is added, the file name proposed will be edited with additional identity data.
        /// </summary>
        public bool AddIdentityFilenameField
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return addIdentityFilenameField; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { addIdentityFilenameField = value; }
        }

        private bool addBirthdateFilenameField = true;

        /// <summary>
        /// When a new data base is added, the file name proposed will be edited with additional birthdate data.
        /// </summary>
        public bool AddBirthdateFilenameField
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return addBirthdateFilenameField; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { addBirthdateFilenameField = value; }
        }

        private bool addCameraAttributeFilenameField = true;

        /// <summary>
        /// When a new data base is added, the file name proposed will be edited with additional camera name data.
        /// </summary>
        public bool AddCameraAttributeFilenameField
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return addCameraAttributeFilenameField; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { addCameraAttributeFilenameField = value; }
        }

        private bool addTestTypeFilenameField = true;

        /// <summary>
        /// When a new data base is added, the file name proposed will be edited with additional test type data.
        /// </summary>
        public bool AddTestTypeFilenameField
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return addTestTypeFilenameField; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { addTestTypeFilenameField = value; }
        }

        /// <summary>
        /// Starts true, so the temporary local copy of a video is tried before the primary AVI
        /// folder.
        /// </summary>
        private bool loadLocalAviFilesFirst = true;
        /// <summary>
        /// Gets or sets whether or not to load videos (AVI files) from the temporary video files folder first
        /// as opposed to load videos from the primary database AVI files folder (RECOMMENDED).
        /// </summary>
        public bool LoadLocalAviFilesFirst
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return loadLocalAviFilesFirst; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { loadLocalAviFilesFirst = value; }
        }

        internal string defaultfirstName;

        /// <summary>
        /// Gets or sets the default first name when new data sets are added.
        /// </summary>
        public string DefaultFirstName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultfirstName; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultfirstName = value; }
        }

        internal string defaultLastName;

        /// <summary>
        /// Gets or sets the default last name when new data sets are added.
        /// </summary>
        public string DefaultLastName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultLastName; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultLastName = value; }

        }

        internal string defaultCountry;

        /// <summary>
        /// Gets or sets the default country when new data sets are added.
        /// </summary>
        public string DefaultCountry
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultCountry; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultCountry = value; }
        }

        /// <summary>
        /// Starts at the enum's zero member until it is set or loaded.
        /// </summary>
        internal Gender defaultGender_enum;

        /// <summary>
        /// Gets or sets the default gender when new data sets are added.
        /// </summary>
        public Gender DefaultGender
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return defaultGender_enum;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultGender_enum = value; }
        }

        internal string defaultOperatorFirstName;

        /// <summary>
        /// Gets or sets the 1st operators default first name when new data sets are added.
        /// </summary>
        public string Default1stOperatorFirstName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultOperatorFirstName; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultOperatorFirstName = value; }
        }


        internal string defaultOperatorLastName;

        /// <summary>
        /// Gets or sets the 1st operators default last name when new data sets are added.
        /// </summary>
        public string Default1stOperatorLastName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultOperatorLastName; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultOperatorLastName = value; }
        }


        internal string defaultTestType;

        /// <summary>
        /// Gets or sets the default test type to be used when new data bases are added.
        /// </summary>
        public string DefaultTestType
        {

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultTestType; }
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultTestType = value; }
        }

        internal string defaultMeasurementSystem;

        /// <summary>
        /// Gets or sets the default measurement system: metric or US.
        /// </summary>
        public string DefaultMeasurementSystem
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return defaultMeasurementSystem; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { defaultMeasurementSystem = value; }
        }

        private string referentName;

        /// <summary>
        /// Gets or sets the referent database name, which holds values that are common to all records on a data base subject basis.
        /// </summary>
        public string ReferentName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return referentName; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { referentName = value; }
        }

        private string referent2Name;

        /// <summary>
        /// Gets or sets the referent2 database name, which holds values that are common to all records on a data base subject basis.
        /// </summary>
        public string Referent2Name
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return referent2Name; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { referent2Name = value; }
        }

        private string patientName;

        /// <summary>
        /// Gets or sets the patient/subject's name for display of a subject-related database context: Patient, Kunde, Atleth or the like.
        /// </summary>
        public string PatientName
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return patientName; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { patientName = value; }
        }

        /// <summary>
        /// Starts true, so lists show the first name first even where the stored order is last name
        /// first.
        /// </summary>
        private string nameFirstNameOrder = "1";

        /// <summary>
        /// Gets or sets whether to list the first name first then the last name (also in cases where last name is first in THIS database:
        /// might be caused by an import of subject lists, etc.).
        /// </summary>
        public string NameFirstNameOrder
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return nameFirstNameOrder; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { nameFirstNameOrder = value; }
        }

        private MainListsDisplayModes mainListsDisplayMode;

        /// <summary>
        /// Gets or sets the main lists (patient and measurement lists) display mode (paged, non-paged).
        /// </summary>
        public MainListsDisplayModes MainListsDisplayMode
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return mainListsDisplayMode;
            }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { mainListsDisplayMode = value; }
        }

        /// <summary>
        /// Holds the page length used when MainListsDisplayMode selects paged display.
        /// </summary>
        private int mainListsPageLength;

        /// <summary>
        /// Gets or sets the page length (non-scrolling segment) of the main lists display.
        /// </summary>
        public int MainListsPageLength
        {
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return mainListsPageLength; }

            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            set { mainListsPageLength = value; }
        }

        /// <summary>
        /// Gets the SQL database context.
        /// </summary>
        public EFcBioModel DbContext
        {
            // Exposes the Entity Framework Core context built from these settings. Read it only
            // after the engine and connection values have been set.
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get
            {
                return SqlEngine?.GetAppDbContext();
            }
        }



        /// <summary>
        /// Checks whether or not the database folder is write-enabled and available.
        /// Otherwise an error string will be returned, if there was no error,
        /// String.Empty will be returned.
        /// </summary>
        /// <seealso cref="DatabaseFolder"/>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public string CheckDatabaseFolder()
        {
            // A return of String.Empty means success. Any other string is an error message, so
            // callers should test for emptiness rather than null.
            return CheckWritableFolder(DatabaseFolder);
        }

        /// <summary>
        /// Checks for write-privileges and available and enough space and potentially compacts the database BLOBs folder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public bool CheckDatabaseBlobsFolder()
        {
            return CheckWritableFolder(DatabaseBlobsFolder) == String.Empty;
        }

        private static string CheckWritableFolder(string folder)
        {
            try
            {
                Directory.CreateDirectory(folder);
                string probe = Path.Combine(folder, Guid.NewGuid().ToString("N") + ".tmp");
                File.WriteAllText(probe, "");
                File.Delete(probe);
                return String.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }


        #region Connection settings of the setup dialog

        /// <summary>
        /// The engine the settings are for.
        /// </summary>
        public SQLengineTypes EngineType { get; set; } = SQLengineTypes.SQLite;

        public string Host { get => serverAddress; set => serverAddress = value; }

        public string Port { get => sqlPort.ToString(); set => int.TryParse(value, out sqlPort); }

        public string UserName { get => sqlUser; set => sqlUser = value; }

        public string Password { get => databasePW; set => databasePW = value; }

        public string Pooling { get; set; } = "true";

        public string MinPoolSize { get; set; } = "1";

        public string MaxPoolSize { get; set; } = "60";

        public string TrustServerCertificate { get; set; } = "true";

        public string SSLMode { get; set; } = "Disable";

        public string ConnectionTimeout { get => connectionTimeOut.ToString(); set => int.TryParse(value, out connectionTimeOut); }

        /// <summary>
        /// What the provider contexts read.
        /// </summary>
        public string DatabaseHost => Host;

        public int DatabasePort => sqlPort;

        public string DatabaseLogin => UserName;

        /// <summary>
        /// The root folder chosen by the user; empty for the default one.
        /// </summary>
        public string DataBaseRootFolderOverrideValue { get; set; } = "";

        /// <summary>
        /// The folder holding the SQLite databases and the blobs; the override when one is set,
        /// else a folder beside the settings file.
        /// </summary>
        public string DataBasesRootFolder
        {
            get => string.IsNullOrEmpty(DataBaseRootFolderOverrideValue)
                ? Path.Combine(Path.GetDirectoryName(DBSetupForm.DBSettingsFilename), "Databases")
                : DataBaseRootFolderOverrideValue;
            set => DataBaseRootFolderOverrideValue = value;
        }

        public string DataBasesLocalWorkspacePath { get; set; }

        public bool CreateBackupOnClose { get; set; }

        public bool ServiceCounterActive { get; set; }

        public bool SetupSuccessfulDone { get; set; }

        public Guid ActiveUserGUID { get; set; }

        /// <summary>
        /// The engine in use; empty while none is connected.
        /// </summary>
        public Guid UsedServiceID => SqlEngine?.ServiceID ?? Guid.Empty;

        public int SelectednDbId { get; set; } = -1;

        /// <summary>
        /// The databases that can be selected, numbered from 1: the SQLite files of the root folder,
        /// or the database named in the settings on a server.
        /// </summary>
        public IEnumerable<DBInfo> DBinfos
        {
            get
            {
                if (EngineType != SQLengineTypes.SQLite)
                    return string.IsNullOrEmpty(DatabaseName) ? new DBInfo[0] : new[] { new DBInfo(DatabaseName) { DBid = 1 } };
                if (!Directory.Exists(DataBasesRootFolder))
                    return new DBInfo[0];
                return Directory.GetFiles(DataBasesRootFolder, "*" + SQLiteExtension).OrderBy(f => f)
                    .Select((f, i) => new DBInfo(Path.GetFileNameWithoutExtension(f)) { DBid = i + 1 }).ToList();
            }
        }

        public const string SQLiteExtension = ".db";

        /// <summary>
        /// The file of a SQLite database, or the database name on a server.
        /// </summary>
        public string GetDbPath(string databaseName)
        {
            return EngineType == SQLengineTypes.SQLite ? Path.Combine(DataBasesRootFolder, databaseName + SQLiteExtension) : databaseName;
        }

        /// <summary>
        /// An engine on the selected database (or on DatabaseName when none is listed), not yet
        /// connected.
        /// </summary>
        public SQLengine CreateSQLengine()
        {
            DBInfo selected = DBinfos.FirstOrDefault(o => o != null && o.DBid == SelectednDbId);
            string name = selected?.Name ?? DatabaseName;
            if (string.IsNullOrEmpty(name))
                return null;
            DatabaseName = name;
            return new SQLengine(EngineType, name, GetDbPath(name));
        }

        /// <summary>
        /// Creates the folders and an engine on DatabaseName, and connects it (creating the
        /// database when missing).
        /// </summary>
        public SQLengine InitDBSQLengine(out Exception exception)
        {
            exception = null;
            try
            {
                if (EngineType == SQLengineTypes.SQLite)
                    Directory.CreateDirectory(DataBasesRootFolder);
                if (!string.IsNullOrEmpty(DatabaseBlobsFolder))
                    Directory.CreateDirectory(DatabaseBlobsFolder);
                if (string.IsNullOrEmpty(DatabaseName))
                    throw new InvalidOperationException("No database name is set.");
                SQLengine engine = new SQLengine(EngineType, DatabaseName, GetDbPath(DatabaseName));
                if (engine.Connect(out exception))
                    return engine;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            return null;
        }

        /// <summary>
        /// Where added documents are stored: in the database records or in files.
        /// </summary>
        public DatabaseBlobsStorageMethods DocStorageMethod => DatabaseBlobsStorageMethod;

        /// <summary>
        /// Where added documents go with the blob storage chosen: database rows (BLOB), files of the
        /// blobs folder (File), or left where they are (FileSystem).
        /// </summary>
        public DocClasses.Subsystems DocSubsystemEnabled => DatabaseBlobsStorageMethod.UsesDatabaseRecords() ? DocClasses.Subsystems.BLOB
            : DatabaseBlobsStorageMethod.UsesDatabaseFiles() ? DocClasses.Subsystems.File : DocClasses.Subsystems.FileSystem;

        public string StorageDir => AddedDocumentsFolder;

        #endregion

        /// <summary>
        /// Gets the XML setting file storage key category.
        /// </summary>
        public static string XmlSettingsCategoryName
        {
            // This is the category key under which LoadSettings and SaveSettings group these
            // values in the XML settings file.
            [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

            get { return DBSetupForm.XmlSettingsCategoryName; }
        }

        /// <summary>
        /// Loads DB settings in XML format.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public void LoadSettings(XmlReader reader)
        {
        }

        /// <summary>
        /// Saves the DB settings in XML format.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(
System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]

        public void SaveSettings(XmlWriter writer)
        {
        }
    }
}
