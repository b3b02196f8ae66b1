/*
 * Builds the first PostgreSQL schema for the AppDbContextNpgSQL context as an EF Core migration.
 * Up creates eleven tables, one CreateTable call each, most keyed by a database-generated int Id
 * and a few by an application-supplied Guid. It then adds the schema's only foreign key, from
 * RawSensorDataTest.DeviceId to SensorsTBL.Id, and an index on that column. Down drops the same
 * eleven tables, and it must drop RawSensorDataTest before SensorsTBL. EF Core runs Up when this
 * migration is applied and records the ID from the Migration attribute in its history table. Down
 * runs only when the database is reverted past that ID.
 */
using System;
using Ralralin.DB;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ralralin.Migrations.PostgreSQLMigrations
{
    [Migration("20200929155329_InitialCreate")]
    [DbContext(typeof(AppDbContextNpgSQL))]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates every table of the initial schema. Every table here stands alone except
        /// RawSensorDataTest, which references SensorsTBL. SensorsTBL is therefore created earlier
        /// in this method, and the foreign key can be resolved when RawSensorDataTest is built.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Id uses PostgreSQL's identity column in the BY DEFAULT form. The database generates
            // a value when none is given, but it also accepts an explicit Id. An explicit Id does
            // not advance the identity sequence, so a later generated value can collide with it.
            // The same rule applies to every int Id created with this annotation below.
            migrationBuilder.CreateTable(
                name: "Actiwave",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    WearTimeBallA = table.Column<int>(nullable: false),
                    WearTimeBallB = table.Column<int>(nullable: false),
                    WearTimeBallC = table.Column<int>(nullable: false),
                    WearTimeBallD = table.Column<int>(nullable: false),
                    WakeCountBallA = table.Column<int>(nullable: false),
                    WakeCountBallB = table.Column<int>(nullable: false),
                    WakeCountBallC = table.Column<int>(nullable: false),
                    WakeCountBallD = table.Column<int>(nullable: false),
                    WakeDataBallA = table.Column<byte[]>(nullable: false),
                    WakeDataBallB = table.Column<byte[]>(nullable: false),
                    WakeDataBallC = table.Column<byte[]>(nullable: false),
                    WakeDataBallD = table.Column<byte[]>(nullable: false),
                    SecondsWornArray1 = table.Column<byte[]>(nullable: false),
                    SecondsWornArray2 = table.Column<byte[]>(nullable: false),
                    SecondsWornArray3 = table.Column<byte[]>(nullable: false),
                    SecondsWornArray4 = table.Column<byte[]>(nullable: false),
                    StepsArray1 = table.Column<byte[]>(nullable: false),
                    StepsArray2 = table.Column<byte[]>(nullable: false),
                    StepsArray3 = table.Column<byte[]>(nullable: false),
                    StepsArray4 = table.Column<byte[]>(nullable: false)
                },
                constraints: table =>
                {
                    // The byte[] columns above map to bytea and are declared non-null. An empty
                    // array is accepted, but a null array makes the insert fail.
                    table.PrimaryKey("PK_Actiwave", x => x.Id);
                });

            // Holds the application-wide configuration, including database connection defaults and
            // service endpoints. Every string column is nullable, so an unset value is stored as
            // null, not as an empty string. The bool, int and float columns are non-null and have
            // no database default, so each insert must carry them. EF Core always sends the CLR
            // value, so a property left unset is stored as false or 0.
            migrationBuilder.CreateTable(
                name: "ApplicationProperties",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    defaultBackupPath = table.Column<string>(nullable: true),
                    showSessionProperties = table.Column<bool>(nullable: false),
                    loadDemoData = table.Column<bool>(nullable: false),
                    defaultProject = table.Column<string>(nullable: true),
                    defaultProtocol = table.Column<string>(nullable: true),
                    defaultExamineeNumberPrefix = table.Column<string>(nullable: true),
                    defaultLabName = table.Column<string>(nullable: true),
                    cameraCalibrationFile = table.Column<string>(nullable: true),
                    cameraUndistortedCalibrationFile = table.Column<string>(nullable: true),
                    moviaCrmsUrl = table.Column<string>(nullable: true),
                    useCrmsMessageing = table.Column<bool>(nullable: false),
                    moviaOfflineUrl = table.Column<string>(nullable: true),
                    isoBaseUrl = table.Column<string>(nullable: true),
                    isoSubscriptionKey = table.Column<string>(nullable: true),
                    samsUrl = table.Column<string>(nullable: true),
                    samsToken = table.Column<string>(nullable: true),
                    samsConfigUrl = table.Column<string>(nullable: true),
                    samsLogUrl = table.Column<string>(nullable: true),
                    samsStatusUrl = table.Column<string>(nullable: true),
                    applicationPath = table.Column<string>(nullable: true),
                    multiLayerPatientPrioritization = table.Column<bool>(nullable: false),
                    useRunStartTimeStamp = table.Column<bool>(nullable: false),
                    useTimeSyncModule = table.Column<bool>(nullable: false),
                    flipGravityVector = table.Column<bool>(nullable: false),
                    representativeAgesPath = table.Column<string>(nullable: true),
                    representativeAgesShape1 = table.Column<float>(nullable: false),
                    representativeAgesShape2 = table.Column<float>(nullable: false),
                    defaultDBHost = table.Column<string>(nullable: true),
                    defaultDBPort = table.Column<int>(nullable: false),
                    defaultDBName = table.Column<string>(nullable: true),
                    defaultDBUser = table.Column<string>(nullable: true),
                    defaultDBPassWord = table.Column<string>(nullable: true),
                    DBCountryCode = table.Column<string>(nullable: true),
                    DBLanguageCode = table.Column<string>(nullable: true),
                    IsOnline = table.Column<bool>(nullable: false),
                    EditedTimeStamp = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // EditedTimeStamp is non-null with no default. A row saved without setting it
                    // stores DateTime's minimum value, not the time of the save.
                    table.PrimaryKey("PK_ApplicationProperties", x => x.Id);
                });

            // Markers are time ranges with a UtcStart and UtcEnd. Both are non-null, and nothing
            // in the schema enforces that the start is not after the end.
            migrationBuilder.CreateTable(
                name: "Marker",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    UtcStart = table.Column<DateTime>(nullable: false),
                    UtcEnd = table.Column<DateTime>(nullable: false),
                    DeviceId = table.Column<int>(nullable: false),
                    Label = table.Column<string>(nullable: true),
                    Text = table.Column<string>(nullable: true),
                    Color = table.Column<int>(nullable: false),
                    Type = table.Column<string>(nullable: true),
                    AssociatedId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // AssociatedId and DeviceId carry no foreign key constraint. The database
                    // never checks that they point at an existing row, and deleting the row they
                    // name leaves them unchanged.
                    table.PrimaryKey("PK_Marker", x => x.Id);
                });

            // The Guid key has no value-generation annotation, so the database never fills it.
            // Each insert must supply an Id, and a duplicate Id fails on the primary key.
            migrationBuilder.CreateTable(
                name: "NotesTBL",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    Note = table.Column<string>(maxLength: 3200, nullable: true),
                    Timestamp = table.Column<DateTime>(nullable: false),
                    MetaString = table.Column<string>(nullable: true),
                    Type = table.Column<string>(nullable: true),
                    MetaUUID = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // Note is created as varchar(3200). PostgreSQL rejects a longer value with an
                    // error instead of truncating it, so callers must cut or split text beyond
                    // 3200 characters. MetaUUID is non-null and has no foreign key. An unlinked
                    // note stores an all-zero Guid rather than null.
                    table.PrimaryKey("PK_NotesTBL", x => x.Id);
                });

            // Each row keeps a StartDate per record, and StartDate is required.
            migrationBuilder.CreateTable(
                name: "RawSensorData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    TimeSync = table.Column<object>(nullable: true),
                    StartDate = table.Column<DateTime>(nullable: false),
                    AsZip = table.Column<object>(nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the only constraint on this table. Nothing makes
                    // StartDate unique, so several rows may share the same start. TimeSync and
                    // AsZip are nullable, so a row holding only a StartDate is valid. Despite the
                    // similar name, RawSensorDataTest has no key or constraint tied to this table,
                    // so rows here and rows there are linked only by whatever application code
                    // matches between them.
                    table.PrimaryKey("PK_RawSensorData", x => x.Id);
                });

            // A segment is a time span given by UtcTimeStart and UtcTimeEnd. FuzzyStart and
            // FuzzyEnd are stored as separate required flags beside the span. AssociatedGuid is
            // non-null and unconstrained. The database does not check it against any table, and an
            // unassociated segment must store some Guid value.
            migrationBuilder.CreateTable(
                name: "Segments",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    FuzzyStart = table.Column<bool>(nullable: false),
                    FuzzyEnd = table.Column<bool>(nullable: false),
                    UtcTimeStart = table.Column<DateTime>(nullable: false),
                    UtcTimeEnd = table.Column<DateTime>(nullable: false),
                    LabelFormattedString = table.Column<string>(nullable: true),
                    ColorArgbString = table.Column<string>(nullable: true),
                    LasciviaSegType = table.Column<string>(nullable: true),
                    Hierarchy = table.Column<int>(nullable: false),
                    SegmentDescription = table.Column<string>(nullable: true),
                    Notes = table.Column<string>(nullable: true),
                    AssociatedGuid = table.Column<Guid>(nullable: false),
                    Tags = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Tags and the label, colour and type strings are free text. The schema places
                    // no length limit or format on them, so any parsing happens in application
                    // code.
                    table.PrimaryKey("PK_Segments", x => x.Id);
                });

            // Like NotesTBL, the Guid key is not generated by the database, so the application
            // must assign it before insert. RawSensorDataTest refers to this key, so its rows
            // cannot be deleted while samples still point at them.
            migrationBuilder.CreateTable(
                name: "SensorsTBL",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    DeviceChannelName = table.Column<string>(nullable: true),
                    DeviceId = table.Column<Guid>(nullable: false),
                    DeviceName = table.Column<string>(nullable: true),
                    BorderString = table.Column<string>(nullable: true),
                    SerialNumberString = table.Column<string>(nullable: true),
                    IsGroup = table.Column<bool>(nullable: false),
                    ACTIVE = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // IsGroup and ACTIVE are required flags with no database default. A row
                    // inserted through EF Core without setting them stores false.
                    table.PrimaryKey("PK_SensorsTBL", x => x.Id);
                });

            // One wide row of analysis and import settings. The float columns map to PostgreSQL
            // real, which is single precision, so values such as 0.1 are not stored exactly.
            // Adding or renaming a setting needs a new migration rather than an edit here.
            migrationBuilder.CreateTable(
                name: "Settings",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    eyeWidth = table.Column<float>(nullable: false),
                    xLength = table.Column<float>(nullable: false),
                    eyeDistance = table.Column<float>(nullable: false),
                    eyeHeight = table.Column<float>(nullable: false),
                    xDistance = table.Column<float>(nullable: false),
                    hipHeight = table.Column<float>(nullable: false),
                    seatHeight = table.Column<float>(nullable: false),
                    trunkLength = table.Column<float>(nullable: false),
                    trunkHeight = table.Column<float>(nullable: false),
                    hipWidth = table.Column<float>(nullable: false),
                    feetOnGround = table.Column<bool>(nullable: false),
                    lowerLambdaX = table.Column<int>(nullable: false),
                    lowerLambdaY = table.Column<int>(nullable: false),
                    lowerWindowX = table.Column<int>(nullable: false),
                    lowerWindowY = table.Column<int>(nullable: false),
                    upperLambdaX = table.Column<int>(nullable: false),
                    upperLambdaY = table.Column<int>(nullable: false),
                    upperWindowX = table.Column<int>(nullable: false),
                    upperWindowY = table.Column<int>(nullable: false),
                    numberOfDataSets = table.Column<int>(nullable: false),
                    importRepIntervall = table.Column<int>(nullable: false),
                    startFrame = table.Column<int>(nullable: false),
                    hRangeMin = table.Column<int>(nullable: false),
                    hRangeMax = table.Column<int>(nullable: false),
                    vRangeMin = table.Column<int>(nullable: false),
                    vRangeMax = table.Column<int>(nullable: false),
                    dRangeMin = table.Column<int>(nullable: false),
                    dRangeMax = table.Column<int>(nullable: false),
                    joint_right_foot_order = table.Column<int>(nullable: false),
                    joint_left_foot_order = table.Column<int>(nullable: false),
                    joint_right_shoulder_order = table.Column<int>(nullable: false),
                    joint_left_shoulder_order = table.Column<int>(nullable: false),
                    plantarflexion_triplet = table.Column<object>(nullable: true),
                    dorsiflexion_triplet = table.Column<object>(nullable: true),
                    eversion_triplet = table.Column<object>(nullable: true),
                    inversion_triplet = table.Column<object>(nullable: true),
                    adduction_triplet = table.Column<object>(nullable: true),
                    abduction_triplet = table.Column<object>(nullable: true),
                    rot_internA_triplet = table.Column<object>(nullable: true),
                    rot_external_triplet = table.Column<object>(nullable: true),
                    toinglowarmsurvey_triplet = table.Column<object>(nullable: true),
                    toingelbowuparmsurvey_triplet = table.Column<object>(nullable: true),
                    ellbogenkniewinkelarmsurvey_triplet = table.Column<object>(nullable: true),
                    schulterabduktionsurvey_triplet = table.Column<object>(nullable: true),
                    schulteradduktionsurvey_triplet = table.Column<object>(nullable: true),
                    schulterflexionsurvey_triplet = table.Column<object>(nullable: true),
                    schulterextensionsurvey_triplet = table.Column<object>(nullable: true),
                    schulterrotinternsurvey_triplet = table.Column<object>(nullable: true),
                    schulterrotexternsurvey_triplet = table.Column<object>(nullable: true),
                    non_von_myses = table.Column<bool>(nullable: false),
                    non_von_mises_turnings = table.Column<object>(nullable: true),
                    shoulder_bundling = table.Column<bool>(nullable: false),
                    shoulder_transition_on = table.Column<object>(nullable: true),
                    shoulder_transition_off = table.Column<object>(nullable: true),
                    clusters_only = table.Column<bool>(nullable: false),
                    HalluxExternal_triplet = table.Column<object>(nullable: true),
                    HalluxRetro_triplet = table.Column<object>(nullable: true),
                    HalluxPro_triplet = table.Column<object>(nullable: true),
                    ShoulderSeperationFromLeft_triplet = table.Column<object>(nullable: true),
                    ShoulderSeperationFromRight_triplet = table.Column<object>(nullable: true),
                    ColBaseHorizontalPro_triplet = table.Column<object>(nullable: true),
                    ColBaseHorizontalRetro_triplet = table.Column<object>(nullable: true),
                    HipAbduction_triplet = table.Column<object>(nullable: true),
                    HipAdduction_triplet = table.Column<object>(nullable: true),
                    Wr1Ball_triplets = table.Column<object>(nullable: true),
                    Wr2Ball_triplets = table.Column<object>(nullable: true),
                    Wr3Ball_triplets = table.Column<object>(nullable: true),
                    Wr4Ball_triplets = table.Column<object>(nullable: true),
                    SgtAbduct_triplets = table.Column<object>(nullable: true),
                    SgtAdduct_triplets = table.Column<object>(nullable: true),
                    SgtFlex_triplets = table.Column<object>(nullable: true),
                    SgtRotExternal_triplets = table.Column<object>(nullable: true),
                    SgtRotInternal_triplets = table.Column<object>(nullable: true),
                    ExtendDataset = table.Column<bool>(nullable: false),
                    CutConGap_triplets = table.Column<object>(nullable: true),
                    qrcode = table.Column<int>(nullable: false),
                    effectToWrist = table.Column<int>(nullable: false),
                    effectToToe = table.Column<int>(nullable: false),
                    effectToKnee = table.Column<int>(nullable: false),
                    effectToHip = table.Column<int>(nullable: false),
                    liftCaseLHeight = table.Column<float>(nullable: false),
                    liftCaseSegmentLength = table.Column<float>(nullable: false),
                    LHeightInterval = table.Column<float>(nullable: false),
                    liftCaseDistanceCart = table.Column<float>(nullable: false),
                    LDistanceCartInterval = table.Column<float>(nullable: false),
                    liftCaseObjectMass = table.Column<float>(nullable: false),
                    liftCaseDepositingHeight = table.Column<float>(nullable: false),
                    liftCaseIsDepositingHight80 = table.Column<bool>(nullable: false),
                    liftCaseFrequency = table.Column<float>(nullable: false),
                    liftCaseScope = table.Column<float>(nullable: false),
                    liftCaseLumbarHeight = table.Column<float>(nullable: false),
                    SCReportTemplateFileName = table.Column<string>(nullable: true),
                    SCReportOutPutFileName = table.Column<string>(nullable: true),
                    SCReportLogOutPutFileName = table.Column<string>(nullable: true),
                    SCReportCustomerName = table.Column<string>(nullable: true),
                    SCReportCustomerLongName = table.Column<string>(nullable: true),
                    SCReportProjectName = table.Column<string>(nullable: true),
                    SCReportAnalysisName = table.Column<string>(nullable: true),
                    SaveRawData = table.Column<bool>(nullable: false),
                    add_six18_always = table.Column<bool>(nullable: false),
                    HijackMarkers = table.Column<bool>(nullable: false),
                    CalcBodyTemp = table.Column<bool>(nullable: false),
                    useSweatQuartil = table.Column<bool>(nullable: false),
                    prefereDeviceTimestamp = table.Column<bool>(nullable: false),
                    useLDCHalGitterShiftCart = table.Column<bool>(nullable: false),
                    usePowerSpectrum = table.Column<bool>(nullable: false),
                    CalcMetabolicRate = table.Column<bool>(nullable: false),
                    COHgbT = table.Column<float>(nullable: false),
                    SaO2T = table.Column<float>(nullable: false),
                    BarometricPressure = table.Column<float>(nullable: false),
                    BasalMetabolicRateEruption = table.Column<float>(nullable: false),
                    RQFAS = table.Column<float>(nullable: false),
                    PalPecValue = table.Column<float>(nullable: false),
                    ItemID = table.Column<object>(nullable: true),
                    profileID = table.Column<object>(nullable: true),
                    AssignCwaMonitorToLumbarAngle = table.Column<bool>(nullable: false),
                    Person1 = table.Column<bool>(nullable: false),
                    Person2 = table.Column<bool>(nullable: false),
                    Person3 = table.Column<bool>(nullable: false),
                    UPrevEyeHeight = table.Column<float>(nullable: false),
                    UEyeDistance = table.Column<float>(nullable: false),
                    UAnklexz = table.Column<float>(nullable: false),
                    UAneinander = table.Column<float>(nullable: false),
                    UEyeChinWidth = table.Column<float>(nullable: false),
                    UEyeChinDepth = table.Column<float>(nullable: false),
                    UHipSpineDistanceUpper = table.Column<float>(nullable: false),
                    UHipSpineDistanceLower = table.Column<float>(nullable: false),
                    ULeftRightEyeDistance = table.Column<float>(nullable: false),
                    UTrunkWidth = table.Column<float>(nullable: false),
                    UTrunkDepth = table.Column<float>(nullable: false),
                    UCoreDepth = table.Column<float>(nullable: false),
                    UToinglow = table.Column<float>(nullable: false),
                    RangeofIsoToeHeight = table.Column<float>(nullable: false),
                    RangeofIsoKneeHeight = table.Column<float>(nullable: false),
                    RangeOfIsoShoulderHeight = table.Column<float>(nullable: false),
                    RangeOfIsoHipHeight = table.Column<float>(nullable: false),
                    UKopflw = table.Column<float>(nullable: false),
                    UBrustTiefe = table.Column<float>(nullable: false),
                    UHüfte = table.Column<float>(nullable: false),
                    UT1xy = table.Column<float>(nullable: false),
                    UT3xy = table.Column<float>(nullable: false),
                    UCodepoints = table.Column<int>(nullable: false),
                    Uschulterbreite = table.Column<float>(nullable: false),
                    Ubeckenbreite = table.Column<float>(nullable: false),
                    UKnieabstand = table.Column<float>(nullable: false),
                    Ulaenge_knie_target = table.Column<float>(nullable: false),
                    Ulaenge_fuss_target = table.Column<float>(nullable: false),
                    Ulaenge_target_a40 = table.Column<float>(nullable: false),
                    Ulaenge_target_a50 = table.Column<float>(nullable: false),
                    Ulaenge_target_a60 = table.Column<float>(nullable: false),
                    Ulaenge_target_a70 = table.Column<float>(nullable: false),
                    UschritthoheHöheL = table.Column<float>(nullable: false),
                    UschritthoheHöheR = table.Column<float>(nullable: false),
                    UschritthoheProjektionL = table.Column<float>(nullable: false),
                    UschritthoheProjektionR = table.Column<float>(nullable: false),
                    GenTurnCenter = table.Column<bool>(nullable: false),
                    ImportStop = table.Column<float>(nullable: false),
                    Usphje = table.Column<float>(nullable: false),
                    Uhorh = table.Column<float>(nullable: false),
                    Axizstart = table.Column<bool>(nullable: false),
                    Axisstarttime = table.Column<bool>(nullable: false),
                    AxiszOffset = table.Column<bool>(nullable: false),
                    AxisStartFrame = table.Column<bool>(nullable: false),
                    Axisendtime = table.Column<bool>(nullable: false),
                    AxisDTime = table.Column<bool>(nullable: false),
                    AxisdDTimeds = table.Column<bool>(nullable: false),
                    AxisDdTimeds = table.Column<bool>(nullable: false),
                    customWorkerHeight = table.Column<float>(nullable: false),
                    Hmw = table.Column<float>(nullable: false),
                    AxisStoprate = table.Column<float>(nullable: false),
                    AxisStopBSL = table.Column<bool>(nullable: false),
                    AxisStopBSL2 = table.Column<bool>(nullable: false),
                    GenericBA = table.Column<bool>(nullable: false),
                    AxisBA = table.Column<bool>(nullable: false),
                    AxisPocketTurnout = table.Column<float>(nullable: false),
                    AxisPocketNonCaseInterval = table.Column<float>(nullable: false),
                    DontLoadAxis = table.Column<bool>(nullable: false),
                    AxisRHEARefrenceTran = table.Column<bool>(nullable: false),
                    SkipAxis = table.Column<bool>(nullable: false),
                    AxisStoprateFirstInterval = table.Column<bool>(nullable: false),
                    MaEiXFolder = table.Column<string>(nullable: true),
                    IkinemaConsolePath = table.Column<string>(nullable: true),
                    IkinemaConfigurationFile = table.Column<string>(nullable: true),
                    MaEiXRuntime = table.Column<float>(nullable: false),
                    MaEiXRate = table.Column<float>(nullable: false),
                    Gesture_threshold = table.Column<float>(nullable: false),
                    Gesture_min_len = table.Column<float>(nullable: false),
                    Gesture_max_len = table.Column<float>(nullable: false),
                    ignore_device_changes = table.Column<bool>(nullable: false),
                    UI_use_thread = table.Column<bool>(nullable: false),
                    UI_print_device_ids = table.Column<bool>(nullable: false),
                    UI_timeout = table.Column<float>(nullable: false),
                    UI_skip_file_on_error = table.Column<bool>(nullable: false),
                    UI_skip_message_printing = table.Column<bool>(nullable: false),
                    ESD_threshold_min_margin = table.Column<float>(nullable: false)
                },
                constraints: table =>
                {
                    // Several column names are not plain ASCII or use mixed case, for example
                    // UHüfte. Npgsql quotes identifiers, so hand-written SQL must quote them with
                    // the exact spelling and case.
                    table.PrimaryKey("PK_Settings", x => x.Id);
                });

            // Subject records hold personal and health data. Hydrated, ControlledMeasurement,
            // Gender and manualTiltSign are nullable bools, so each has three states, and null
            // means not recorded rather than false. dateOfBirth is required, so an unknown date
            // cannot be stored as null.
            migrationBuilder.CreateTable(
                name: "SubjectData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    patientId = table.Column<string>(nullable: true),
                    firstName = table.Column<string>(nullable: true),
                    lastName = table.Column<string>(nullable: true),
                    sex = table.Column<string>(nullable: true),
                    dateOfBirth = table.Column<DateTime>(nullable: false),
                    comments = table.Column<string>(nullable: true),
                    hemogram = table.Column<float>(nullable: false),
                    AfterEffectDuration = table.Column<float>(nullable: false),
                    specialStudy = table.Column<string>(nullable: true),
                    Height = table.Column<float>(nullable: false),
                    SpecificMass = table.Column<float>(nullable: false),
                    Bodymass = table.Column<float>(nullable: false),
                    age = table.Column<float>(nullable: false),
                    hr = table.Column<float>(nullable: false),
                    WorkingShift = table.Column<float>(nullable: false),
                    Hydrated = table.Column<bool>(nullable: true),
                    ControlledMeasurement = table.Column<bool>(nullable: true),
                    Gender = table.Column<bool>(nullable: true),
                    HrIsEnabled = table.Column<bool>(nullable: false),
                    HrUseConustantValue = table.Column<bool>(nullable: false),
                    IsIntakingCellDivisionBlockers = table.Column<bool>(nullable: false),
                    IsAccoustomedToWork = table.Column<bool>(nullable: false),
                    IsRelevantForOccupationalMedical = table.Column<bool>(nullable: false),
                    InvolvementTemp = table.Column<int>(nullable: false),
                    InvolvementHRTemp = table.Column<int>(nullable: false),
                    SpO2Env = table.Column<int>(nullable: false),
                    BreakType = table.Column<string>(nullable: true),
                    BreakQuality = table.Column<string>(nullable: true),
                    WorkType = table.Column<double>(nullable: false),
                    leftSignLang = table.Column<bool>(nullable: false),
                    manualTiltSign = table.Column<bool>(nullable: true),
                    customIndex = table.Column<int>(nullable: false),
                    FKCreateTime = table.Column<DateTime>(nullable: false),
                    FKUpdateTime = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // FKCreateTime and FKUpdateTime are plain required timestamps. The database
                    // does not set or update them, so the application must write both on every
                    // insert and update.
                    table.PrimaryKey("PK_SubjectData", x => x.Id);
                });

            // B1ID, B2ID and B3ID are plain integers with no foreign keys. The database does not
            // check that the referenced items exist.
            migrationBuilder.CreateTable(
                name: "TripleBundles",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", Npgsql.EntityFrameworkCore.PostgreSQL.Metadata.NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    TripleID = table.Column<int>(nullable: false),
                    BundleID = table.Column<int>(nullable: false),
                    B1ID = table.Column<int>(nullable: false),
                    B2ID = table.Column<int>(nullable: false),
                    B3ID = table.Column<int>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    BundleType = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Only the generated Id is unique. Nothing stops two rows from sharing a
                    // TripleID, a BundleID or both, so a lookup by either can return several
                    // bundles. BundleType is a plain integer with no check on its range.
                    // RawSensorDataTest.TriBundle is also an unconstrained integer with no foreign
                    // key to this table. Deleting or renumbering a bundle therefore leaves any
                    // sample that names it unchanged.
                    table.PrimaryKey("PK_TripleBundles", x => x.Id);
                });

            // Samples of wearable sensors, one row per reading. DeviceId is the only column tied
            // to another table. SensorId and DeviceIndex are unconstrained integers. The byte
            // columns map to smallint because PostgreSQL has no one-byte integer type, so values
            // outside 0 to 255 are accepted by the database but cannot be read back into a byte
            // property.
            migrationBuilder.CreateTable(
                name: "RawSensorDataTest",
                columns: table => new
                {
                    DeviceTime = table.Column<double>(nullable: false),
                    timestamp = table.Column<DateTime>(nullable: false),
                    Quart_X = table.Column<float>(nullable: false),
                    Quart_Y = table.Column<float>(nullable: false),
                    Quart_Z = table.Column<float>(nullable: false),
                    Quart_W = table.Column<float>(nullable: false),
                    Temp_1 = table.Column<int>(nullable: false),
                    Temp_2 = table.Column<int>(nullable: false),
                    Temp_3 = table.Column<int>(nullable: false),
                    Temp_4 = table.Column<int>(nullable: false),
                    Temp_5 = table.Column<int>(nullable: false),
                    Temp_6 = table.Column<int>(nullable: false),
                    Temp_7 = table.Column<int>(nullable: false),
                    Temp_8 = table.Column<int>(nullable: false),
                    HR = table.Column<int>(nullable: false),
                    SPO2 = table.Column<int>(nullable: false),
                    Dilation = table.Column<int>(nullable: false),
                    LeftBlink = table.Column<int>(nullable: false),
                    RightBlink = table.Column<int>(nullable: false),
                    SweatLevel = table.Column<int>(nullable: false),
                    VibrationsCount = table.Column<int>(nullable: false),
                    DeviceMarkerCount = table.Column<int>(nullable: false),
                    DevicePowerState = table.Column<int>(nullable: false),
                    QHealth_Activity_Level = table.Column<int>(nullable: false),
                    Position = table.Column<float>(nullable: false),
                    OrientX = table.Column<float>(nullable: false),
                    OrientY = table.Column<float>(nullable: false),
                    OrientZ = table.Column<float>(nullable: false),
                    GyroX = table.Column<float>(nullable: false),
                    GyroY = table.Column<float>(nullable: false),
                    GyroZ = table.Column<float>(nullable: false),
                    LAccX = table.Column<float>(nullable: false),
                    LAccY = table.Column<float>(nullable: false),
                    LAccZ = table.Column<float>(nullable: false),
                    PositionX = table.Column<float>(nullable: false),
                    PositionY = table.Column<float>(nullable: false),
                    PositionZ = table.Column<float>(nullable: false),
                    VelocityX = table.Column<float>(nullable: false),
                    VelocityY = table.Column<float>(nullable: false),
                    VelocityZ = table.Column<float>(nullable: false),
                    FootContacts_LlcF = table.Column<byte>(nullable: false),
                    FootContacts_LlcT = table.Column<byte>(nullable: false),
                    FootContacts_LlmF = table.Column<byte>(nullable: false),
                    FootContacts_LlmT = table.Column<byte>(nullable: false),
                    FootContacts_RlcF = table.Column<byte>(nullable: false),
                    FootContacts_RlcT = table.Column<byte>(nullable: false),
                    FootContacts_RlmF = table.Column<byte>(nullable: false),
                    FootContacts_RlmT = table.Column<byte>(nullable: false),
                    ToffLeft = table.Column<int>(nullable: false),
                    ToffRight = table.Column<int>(nullable: false),
                    DevicePowerStatus = table.Column<int>(nullable: false),
                    Temp8 = table.Column<int>(nullable: false),
                    DevicePowerPercentage = table.Column<int>(nullable: false),
                    devicesynctime = table.Column<int>(nullable: false),
                    Quart_X_2 = table.Column<float>(nullable: false),
                    Quart_Y_2 = table.Column<float>(nullable: false),
                    Quart_Z_2 = table.Column<float>(nullable: false),
                    Quart_W_2 = table.Column<float>(nullable: false),
                    curveAngle = table.Column<float>(nullable: false),
                    curveAngleX = table.Column<float>(nullable: false),
                    curveAngleY = table.Column<float>(nullable: false),
                    curveAngleZ = table.Column<float>(nullable: false),
                    curveAngleAlphaZ = table.Column<float>(nullable: false),
                    Relief = table.Column<int>(nullable: false),
                    bodypercent = table.Column<int>(nullable: false),
                    HRvariability = table.Column<int>(nullable: false),
                    Handlink = table.Column<int>(nullable: false),
                    Links = table.Column<byte>(nullable: false),
                    Rechts = table.Column<byte>(nullable: false),
                    sum = table.Column<float>(nullable: false),
                    Qhealth_Steps = table.Column<int>(nullable: false),
                    Mrodelta = table.Column<float>(nullable: false),
                    Reserve3 = table.Column<int>(nullable: false),
                    Reserve4 = table.Column<int>(nullable: false),
                    Reserve5 = table.Column<int>(nullable: false),
                    Reserve6 = table.Column<int>(nullable: false),
                    Reserve7 = table.Column<int>(nullable: false),
                    Reserve8 = table.Column<int>(nullable: false),
                    Reserve9 = table.Column<int>(nullable: false),
                    Reserve10 = table.Column<int>(nullable: false),
                    Reserve11 = table.Column<int>(nullable: false),
                    Reserve12 = table.Column<int>(nullable: false),
                    Reserve13 = table.Column<int>(nullable: false),
                    Reserve14 = table.Column<int>(nullable: false),
                    Reserve15 = table.Column<int>(nullable: false),
                    Reserve16 = table.Column<int>(nullable: false),
                    nic1 = table.Column<int>(nullable: false),
                    nic2 = table.Column<int>(nullable: false),
                    nic3 = table.Column<int>(nullable: false),
                    SensorCounter = table.Column<int>(nullable: false),
                    HaMoCounter = table.Column<int>(nullable: false),
                    reserve18 = table.Column<int>(nullable: false),
                    hd = table.Column<float>(nullable: false),
                    ds = table.Column<float>(nullable: false),
                    HighPotential = table.Column<int>(nullable: false),
                    highPotentialPostBL = table.Column<int>(nullable: false),
                    betaMDS = table.Column<float>(nullable: false),
                    betaAbs = table.Column<float>(nullable: false),
                    beta = table.Column<float>(nullable: false),
                    qheatlth2 = table.Column<float>(nullable: false),
                    sweatquart = table.Column<byte>(nullable: false),
                    VibrationXYZ = table.Column<float>(nullable: false),
                    reserve20 = table.Column<int>(nullable: false),
                    DeviceAcceleration = table.Column<float>(nullable: false),
                    DeviceAndroidBattery = table.Column<int>(nullable: false),
                    DeviceAndroidStatus = table.Column<string>(nullable: true),
                    DeviceAndroidAdcVoltage = table.Column<int>(nullable: false),
                    AccX = table.Column<float>(nullable: false),
                    AccY = table.Column<float>(nullable: false),
                    AccZ = table.Column<float>(nullable: false),
                    countdown = table.Column<int>(nullable: false),
                    stepperMin = table.Column<int>(nullable: false),
                    stepperMax = table.Column<int>(nullable: false),
                    DeviceId = table.Column<Guid>(nullable: false),
                    SensorId = table.Column<int>(nullable: false),
                    DrahtLoHi = table.Column<float>(nullable: false),
                    SagaTricep19 = table.Column<int>(nullable: false),
                    oximeterQuality = table.Column<int>(nullable: false),
                    HRLoHi = table.Column<float>(nullable: false),
                    Mronew = table.Column<int>(nullable: false),
                    HRSample = table.Column<float>(nullable: false),
                    hrq = table.Column<float>(nullable: false),
                    HRSample2 = table.Column<float>(nullable: false),
                    VibrationsCount2 = table.Column<int>(nullable: false),
                    hrInterval = table.Column<int>(nullable: false),
                    data1 = table.Column<int>(nullable: false),
                    data2 = table.Column<int>(nullable: false),
                    data3 = table.Column<int>(nullable: false),
                    timeOffset = table.Column<int>(nullable: false),
                    pressure = table.Column<int>(nullable: false),
                    RelHumid = table.Column<int>(nullable: false),
                    reserve24 = table.Column<int>(nullable: false),
                    Id = table.Column<Guid>(nullable: false),
                    ModSize = table.Column<int>(nullable: false),
                    ChargingTicks = table.Column<int>(nullable: false),
                    RaLevel = table.Column<int>(nullable: false),
                    synctime = table.Column<double>(nullable: false),
                    loopcounter = table.Column<double>(nullable: false),
                    DeviceStatus = table.Column<int>(nullable: false),
                    MRW = table.Column<float>(nullable: false),
                    Threshold = table.Column<int>(nullable: false),
                    NIC1 = table.Column<int>(nullable: false),
                    AnkleState = table.Column<int>(nullable: false),
                    ShiftCounter = table.Column<int>(nullable: false),
                    ShiftState = table.Column<int>(nullable: false),
                    SadScore = table.Column<int>(nullable: false),
                    Authorized = table.Column<int>(nullable: false),
                    AlarmState = table.Column<int>(nullable: false),
                    SadLevel = table.Column<int>(nullable: false),
                    SensorChecksum = table.Column<int>(nullable: false),
                    NICA = table.Column<int>(nullable: false),
                    NICB = table.Column<int>(nullable: false),
                    NICC = table.Column<int>(nullable: false),
                    DevPowerPer = table.Column<int>(nullable: false),
                    MRO = table.Column<int>(nullable: false),
                    Relaxed = table.Column<int>(nullable: false),
                    ZeroCorr = table.Column<int>(nullable: false),
                    OximeterIndex = table.Column<int>(nullable: false),
                    OximeterMask = table.Column<int>(nullable: false),
                    NIC4 = table.Column<int>(nullable: false),
                    L5S1Support = table.Column<int>(nullable: false),
                    GPS_X = table.Column<int>(nullable: false),
                    GPS_Y = table.Column<int>(nullable: false),
                    GPS_Z = table.Column<int>(nullable: false),
                    DeviceIndex = table.Column<int>(nullable: false),
                    TriBundle = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Restrict stops a SensorsTBL row from being deleted while any
                    // RawSensorDataTest row still points at it through DeviceId. The rows that
                    // point at it have to be removed or moved first. Changing the action to
                    // Cascade would silently delete the recorded samples along with the sensor.
                    table.ForeignKey(
                        name: "FK_RawSensorDataTest_SensorsTBL_DeviceId",
                        column: x => x.DeviceId,
                        principalTable: "SensorsTBL",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // The foreign key column gets its own index. Without it, every lookup of a device's
            // samples would scan the whole table. So would the Restrict check that runs when a
            // SensorsTBL row is deleted. Down does not drop this index separately because dropping
            // its table removes it.
            migrationBuilder.CreateIndex(
                name: "IX_RawSensorDataTest_DeviceId",
                table: "RawSensorDataTest",
                column: "DeviceId");
        }

        /// <summary>
        /// Undoes Up by dropping every table, which deletes all stored subjects, sessions, sensor
        /// samples and settings. Nothing is kept or backed up here.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The remaining tables have no foreign keys between them, so their drop order among
            // themselves does not matter.
            migrationBuilder.DropTable(
                name: "Actiwave");

            // Dropping this table removes the stored configuration rows, including the database
            // connection defaults, service URLs and tokens. In PostgreSQL an identity sequence
            // belongs to its column and is dropped with the table. If Up runs again, the recreated
            // table is empty and its generated Ids start over from the beginning, so every setting
            // has to be inserted again.
            migrationBuilder.DropTable(
                name: "ApplicationProperties");

            // Marker has no foreign key in either direction, so it can be dropped before or after
            // any other table. The DeviceId and AssociatedId values it held were never checked
            // against other rows, so dropping the tables those values may have named raises no
            // error here.
            migrationBuilder.DropTable(
                name: "Marker");

            // The Guid Id of NotesTBL is supplied by the application, and no sequence is involved.
            // If Up recreates the table and notes are inserted again, they keep whatever Ids the
            // application gives them. The varchar(3200) limit on Note is restored with the table.
            migrationBuilder.DropTable(
                name: "NotesTBL");

            // This drop is independent of RawSensorDataTest, because neither table references the
            // other. It can therefore come before or after the dependent pair below without
            // affecting them. Every stored StartDate and its TimeSync and AsZip payloads are lost.
            migrationBuilder.DropTable(
                name: "RawSensorData");

            // RawSensorDataTest has to be dropped before SensorsTBL. Its foreign key references
            // SensorsTBL, and PostgreSQL refuses to drop a table that another table's constraint
            // still depends on. Dropping it also removes its index and foreign key.
            migrationBuilder.DropTable(
                name: "RawSensorDataTest");

            // Segments neither references nor is referenced by another table, so it can be dropped
            // at any point in Down. Its AssociatedGuid values are not checked against anything.
            // Whatever rows they described elsewhere are left untouched, even though the segments
            // themselves are gone.
            migrationBuilder.DropTable(
                name: "Segments");

            // This is safe at this point only because RawSensorDataTest, the only table that
            // refers to SensorsTBL, was dropped above. If this drop is moved before that one, Down
            // fails.
            migrationBuilder.DropTable(
                name: "SensorsTBL");

            // Dropping the wide Settings table deletes every stored analysis, import and report
            // setting in one step. If Up is run again, the same columns come back with the same
            // quoted spellings. The table starts with no rows and a fresh identity sequence, so
            // any code that reads a settings row finds nothing until one is inserted.
            migrationBuilder.DropTable(
                name: "Settings");

            // This removes every subject record, including personal and health data, and
            // PostgreSQL keeps no copy after the drop. The identity sequence goes with the table.
            // Subjects inserted after Up runs again can therefore receive Ids that earlier
            // subjects held, and any value kept outside this table under an old Id may then match
            // a different subject.
            migrationBuilder.DropTable(
                name: "SubjectData");

            // After this last drop, none of the eleven tables created in Up remains. This method
            // does not touch EF Core's migration history row for this migration. The migrations
            // runner removes that row itself once Down completes.
            migrationBuilder.DropTable(
                name: "TripleBundles");
        }
    }
}
