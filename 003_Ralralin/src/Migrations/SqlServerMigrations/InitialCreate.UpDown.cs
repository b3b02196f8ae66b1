/*
 * Defines the first SQL Server schema through Entity Framework Core's migration API. Up creates
 * every table, key, foreign key and index, and Down removes them again. Up works in three phases:
 * standalone tables with no foreign keys, then dependent tables whose SourceDataId column points
 * at one of those by Id with cascading delete, then one non-unique index per foreign key column.
 * Down drops the dependents before the tables they reference, because SQL Server refuses to drop a
 * table that a foreign key constraint still references. Both methods only record operations on the
 * builder, and EF Core turns them into SQL when the migration is applied or reverted.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ralralin.Migrations.SqlServerMigrations
{
    public partial class InitialCreate : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Runs when the database is moved forward to this migration. The operations execute in the
        /// order they are added, so each principal table must appear before any CreateTable whose
        /// ForeignKey names it. If a dependent is moved above its principal, its CREATE TABLE fails
        /// because the referenced table does not exist yet. Columns without an explicit store type
        /// take the SQL Server provider's defaults: string becomes nvarchar(max), bool becomes bit,
        /// int stays int, double becomes float and DateTime becomes datetime2.
        /// </summary>
        protected override void Up(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Stores one row per accelerometer-style capture source, and Projects references it.
            // The set Name, Active, Description, DataCaptureSampleRate, DateStampLocal and
            // DateStampUTC recurs in every source data table below; some tables add type-specific
            // extras. The identity annotation with seed 1 and increment 1 gives the first inserted
            // row Id 1 and the next Id 2. A rolled-back insert still consumes its value, so gaps
            // can appear and ids are not reused. Non-nullable int, bool and DateTime columns have
            // no declared default, so a raw INSERT that leaves them out is rejected.
            migrationBuilder.CreateTable(
                name: "ACC_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Projects names Id as the principalColumn of its foreign key, and SQL Server
                    // requires the referenced column to carry a primary key or unique constraint.
                    // This key must therefore exist while Projects references the table. Unless
                    // told otherwise, SQL Server makes a primary key clustered, so rows are stored
                    // in Id order.
                    table.PrimaryKey("PK_ACC_SourceData", x => x.Id);
                });

            // Parent of EMG_result_data, with the same base columns as ACC_SourceData.
            // DataCaptureSampleRate is a plain NOT NULL int with no check constraint, so the
            // database stores zero or negative rates exactly as given.
            migrationBuilder.CreateTable(
                name: "EMG_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // FK_EMG_result_data_EMG_SourceData_SourceDataId targets this key. Deleting a
                    // row here removes every EMG_result_data row whose SourceDataId equals that
                    // row's Id.
                    table.PrimaryKey("PK_EMG_SourceData", x => x.Id);
                });

            // Parent of FORCE_result_data. Besides the base columns it has a nullable Gain column
            // stored as nvarchar(max) text rather than a number, so the database performs no
            // numeric check on it.
            migrationBuilder.CreateTable(
                name: "FORCE_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    Gain = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // FORCE_result_data references this key through SourceDataId with cascading
                    // delete. An insert into that table whose SourceDataId has no match here is
                    // rejected.
                    table.PrimaryKey("PK_FORCE_SourceData", x => x.Id);
                });

            // Parent of FT_result_data, which does not share this table's name prefix; apart from
            // the naming, the foreign key is the only link between the two. The columns match
            // FORCE_SourceData, including the text Gain column, but the two tables are independent
            // and share no key.
            migrationBuilder.CreateTable(
                name: "FORCE_TRACKING_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    Gain = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a row here cascades to the FT_result_data rows with the matching
                    // SourceDataId.
                    table.PrimaryKey("PK_FORCE_TRACKING_SourceData", x => x.Id);
                });

            // Parent of GENERIC_result_data, with only the shared base columns. Its dependent is
            // the one result table that stores its values in typed numeric columns instead of
            // text.
            migrationBuilder.CreateTable(
                name: "GENERIC_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Principal key for FK_GENERIC_result_data_GENERIC_SourceData_SourceDataId. A
                    // delete here removes all numeric rows stored under that source.
                    table.PrimaryKey("PK_GENERIC_SourceData", x => x.Id);
                });

            // Parent of IMU_result_data. It adds SensorOutput as nullable text, and the schema
            // places no limit on which values that column may hold.
            migrationBuilder.CreateTable(
                name: "IMU_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    SensorOutput = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // IMU_result_data references this key with cascading delete, so removing an
                    // IMU source removes its results in the same statement.
                    table.PrimaryKey("PK_IMU_SourceData", x => x.Id);
                });

            // Parent of KINEMATIC_result_data, with only the shared base columns. It is separate
            // from KINEMATIC_TRACKING_SourceData, whose rows feed KT_result_data instead.
            migrationBuilder.CreateTable(
                name: "KINEMATIC_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a row here removes its KINEMATIC_result_data rows. KT_result_data
                    // is not affected, because it hangs off a different parent.
                    table.PrimaryKey("PK_KINEMATIC_SourceData", x => x.Id);
                });

            // Parent of KT_result_data. The dependent uses the short KT_ prefix, so a search for
            // the full table name finds only the foreign key and index names, not the result table
            // itself.
            migrationBuilder.CreateTable(
                name: "KINEMATIC_TRACKING_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Principal key for
                    // FK_KT_result_data_KINEMATIC_TRACKING_SourceData_SourceDataId. A delete here
                    // cascades into KT_result_data.
                    table.PrimaryKey("PK_KINEMATIC_TRACKING_SourceData", x => x.Id);
                });

            // Parent of MT_result_data. It adds MetricUnit as free nullable text, stored once per
            // source rather than once per result row, and the schema does not restrict its values.
            migrationBuilder.CreateTable(
                name: "MARKER_TRACKING_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    MetricUnit = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a row here cascades to MT_result_data. Its MetricUnit value
                    // disappears together with the result rows that sit under it.
                    table.PrimaryKey("PK_MARKER_TRACKING_SourceData", x => x.Id);
                });

            // Parent of PRESSURE_result_data. Besides the base columns it stores LocalPath and
            // Subject as nullable text and PressureSensorCount as a NOT NULL int.
            // PRESSURE_result_data has its own PressureSensorCount column, and no constraint keeps
            // the two equal, so any agreement between them depends on the code that writes the
            // rows.
            migrationBuilder.CreateTable(
                name: "PRESSURE_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    LocalPath = table.Column<string>(nullable: true),
                    Subject = table.Column<string>(nullable: true),
                    PressureSensorCount = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Principal key for the PRESSURE_result_data foreign key. A delete here
                    // cascades to every matching result row, and each of those rows carries
                    // several hundred columns.
                    table.PrimaryKey("PK_PRESSURE_SourceData", x => x.Id);
                });

            // Parent of ROBOT_DEPTH_ARM_result_data, with only the shared base columns and no
            // type-specific extras.
            migrationBuilder.CreateTable(
                name: "ROBOT_DEPTH_ARM_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // ROBOT_DEPTH_ARM_result_data references this key with cascading delete, so
                    // removing a source also removes all of its Row1 to Row7 summaries.
                    table.PrimaryKey("PK_ROBOT_DEPTH_ARM_SourceData", x => x.Id);
                });

            // Standalone table with no foreign key in either direction. The schema relates its
            // rows neither to UserListElements nor to any source data table. Subscription is a NOT
            // NULL bit. The two text identifier columns are nullable and have no unique index, so
            // the database accepts both duplicates and missing values in them.
            migrationBuilder.CreateTable(
                name: "ShadowedUserData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    FirebaseUid = table.Column<string>(nullable: true),
                    ICanHazHeatUsername = table.Column<string>(nullable: true),
                    Subscription = table.Column<bool>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // The primary key on Id is the only constraint and the only index created for
                    // this table.
                    table.PrimaryKey("PK_ShadowedUserData", x => x.Id);
                });

            // Parent of SL_result_data. Unlike the other source tables, its name has no
            // underscore, and its dependent uses the short SL_ prefix. Its columns are the shared
            // base set.
            migrationBuilder.CreateTable(
                name: "SlipBenchFrictionSourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Deleting a row here cascades to the SL_result_data rows with the matching
                    // SourceDataId.
                    table.PrimaryKey("PK_SlipBenchFrictionSourceData", x => x.Id);
                });

            // Standalone table of user records with no foreign keys and none of the DateStamp
            // columns the other tables carry. IsLocked, IsProtected and accessLevel are NOT NULL
            // int columns, so the database accepts any integer, not only 0 and 1. Every text
            // column, including Email and Login, is nullable and has no unique index, so two rows
            // with the same Email are allowed. Date is stored as text rather than a date type, so
            // ordering by it follows string comparison, not chronology.
            migrationBuilder.CreateTable(
                name: "UserListElements",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Email = table.Column<string>(nullable: true),
                    password = table.Column<string>(nullable: true),
                    IsLocked = table.Column<int>(nullable: false),
                    IsProtected = table.Column<int>(nullable: false),
                    Firstname = table.Column<string>(nullable: true),
                    Lastname = table.Column<string>(nullable: true),
                    MobilePhone = table.Column<string>(nullable: true),
                    Salt = table.Column<string>(nullable: true),
                    Date = table.Column<string>(nullable: true),
                    Workarea = table.Column<string>(nullable: true),
                    Occupation = table.Column<string>(nullable: true),
                    AppLanguage = table.Column<string>(nullable: true),
                    Address = table.Column<string>(nullable: true),
                    Country = table.Column<string>(nullable: true),
                    Login = table.Column<string>(nullable: true),
                    State = table.Column<string>(nullable: true),
                    Zip = table.Column<string>(nullable: true),
                    City = table.Column<string>(nullable: true),
                    AddiInfo1 = table.Column<string>(nullable: true),
                    AddiInfo2 = table.Column<string>(nullable: true),
                    AddiInfo3 = table.Column<string>(nullable: true),
                    accessLevel = table.Column<int>(nullable: false),
                    loginType = table.Column<string>(nullable: true),
                    ProfilePhotoPath = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the only constraint here. A lookup by Email or Login has
                    // no supporting index and must scan the table.
                    table.PrimaryKey("PK_UserListElements", x => x.Id);
                });

            // Parent of VNA_result_data, with only the shared base columns. It is the last
            // standalone table, and every CreateTable after this one declares a foreign key to a
            // table created above.
            migrationBuilder.CreateTable(
                name: "VNA_SourceData",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    DataCaptureSampleRate = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Principal key for FK_VNA_result_data_VNA_SourceData_SourceDataId. A delete
                    // here cascades into VNA_result_data.
                    table.PrimaryKey("PK_VNA_SourceData", x => x.Id);
                });

            // Each row holds processing settings and is tied to exactly one ACC_SourceData row
            // through the NOT NULL SourceDataId. Every setting is a NOT NULL int or bit with no
            // check constraint, so the database stores whatever the application writes, including
            // zero and negative values. Because the settings are int, a fractional value cannot be
            // kept and would have to be rounded before saving. With no defaults declared, a raw
            // INSERT must supply all of these columns.
            migrationBuilder.CreateTable(
                name: "Projects",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Active = table.Column<bool>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    AccLPF = table.Column<int>(nullable: false),
                    AccHPF = table.Column<int>(nullable: false),
                    AccApplyTFOFilter = table.Column<bool>(nullable: false),
                    AccApplyResidualFilter = table.Column<bool>(nullable: false),
                    AccMaxResuidalType = table.Column<int>(nullable: false),
                    AccMaxResidualUpperLimit = table.Column<int>(nullable: false),
                    AccMinRESIDUALUPPERLIMIT = table.Column<int>(nullable: false),
                    AccFreqType = table.Column<int>(nullable: false),
                    AccMaxFrequencyUpperLimit = table.Column<int>(nullable: false),
                    AccMinFrequencyUpperLimit = table.Column<int>(nullable: false),
                    AccineryAlgorithm = table.Column<int>(nullable: false),
                    AccineryWindowTimeMs = table.Column<int>(nullable: false),
                    AccineryWindowStepSizeMs = table.Column<int>(nullable: false),
                    EmgDSAlgorithm = table.Column<int>(nullable: false),
                    EmgDSLPFTimeMs = table.Column<int>(nullable: false),
                    EmgDSBPF = table.Column<int>(nullable: false),
                    EmgDSBSF = table.Column<int>(nullable: false),
                    EmgDSRepeatCount = table.Column<int>(nullable: false),
                    EmgDSTHPercent = table.Column<int>(nullable: false),
                    EmgDSTHPercentCount = table.Column<int>(nullable: false),
                    EmgDSPreFilter = table.Column<int>(nullable: false),
                    EmgEMGAEnergyAlgorithm = table.Column<int>(nullable: false),
                    EmgEMGAEnergyWindowTimeMs = table.Column<int>(nullable: false),
                    EmgEMGAEnergyBPF = table.Column<int>(nullable: false),
                    EmgEMGAEnergyBSF = table.Column<int>(nullable: false),
                    EmgEMGAEnergyDetectWindowTimeMs = table.Column<int>(nullable: false),
                    IncludeDependencyPlot = table.Column<bool>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key. SourceDataId is not unique, so many projects can point
                    // at the same ACC_SourceData row.
                    table.PrimaryKey("PK_Projects", x => x.Id);
                    // Projects is linked to ACC_SourceData, not to a source table of its own. With
                    // Cascade, deleting an ACC_SourceData row deletes all of its projects in the
                    // same statement. Inserting a project whose SourceDataId matches no
                    // ACC_SourceData.Id fails with a constraint violation.
                    table.ForeignKey(
                        name: "FK_Projects_ACC_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "ACC_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Result rows for EMG sources, each owned by one EMG_SourceData row. Apart from Id,
            // SourceDataId and the date stamps, every column is nullable nvarchar(max) text.
            // Values stored here are therefore neither typed nor checked by the database and must
            // be parsed when read. The eleven emg_ columns have fixed names, so a row holds those
            // eleven named values plus the aggregate Result_ columns and no more.
            migrationBuilder.CreateTable(
                name: "EMG_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_Time = table.Column<string>(nullable: true),
                    Result_Force = table.Column<string>(nullable: true),
                    Result_CoPx = table.Column<string>(nullable: true),
                    Result_CoPy = table.Column<string>(nullable: true),
                    emg_da = table.Column<string>(nullable: true),
                    emg_dm = table.Column<string>(nullable: true),
                    emg_dp = table.Column<string>(nullable: true),
                    emg_dr = table.Column<string>(nullable: true),
                    emg_ga = table.Column<string>(nullable: true),
                    emg_ge = table.Column<string>(nullable: true),
                    emg_pm = table.Column<string>(nullable: true),
                    emg_rf = table.Column<string>(nullable: true),
                    emg_so = table.Column<string>(nullable: true),
                    emg_ta = table.Column<string>(nullable: true),
                    emg_tb = table.Column<string>(nullable: true),
                    Result_EMG_Channels = table.Column<string>(nullable: true),
                    Result_ChannelsIntensitySum = table.Column<string>(nullable: true),
                    Result_ChannelsIntensityAverage = table.Column<string>(nullable: true),
                    Result_ChannelMaxIntensity = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Only the primary key is declared here. The non-unique index on SourceDataId
                    // is created near the end of Up, after every table exists.
                    table.PrimaryKey("PK_EMG_result_data", x => x.Id);
                    // Cascade ties these rows to their EMG_SourceData row, so deleting the parent
                    // removes them without a separate call. Each dependent table in this migration
                    // has exactly one foreign key, so no table can be reached by two cascade
                    // paths, a case SQL Server would reject when creating the table.
                    table.ForeignKey(
                        name: "FK_EMG_result_data_EMG_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "EMG_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Result rows for FORCE_SourceData. The columns come in two mirrored sets prefixed LFT
            // and RFT, each with the same eight suffixes: X, Y, Z, Mx, My, Mz, MoNumAvg and
            // MoNumMax. A shared time column and the CoPx/CoPy pair complete the table, and every
            // value column is nullable text.
            migrationBuilder.CreateTable(
                name: "FORCE_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_ForceTime = table.Column<string>(nullable: true),
                    Result_LFTX = table.Column<string>(nullable: true),
                    Result_LFTY = table.Column<string>(nullable: true),
                    Result_LFTZ = table.Column<string>(nullable: true),
                    Result_LFTMx = table.Column<string>(nullable: true),
                    Result_LFTMy = table.Column<string>(nullable: true),
                    Result_LFTMz = table.Column<string>(nullable: true),
                    Result_LFTMoNumAvg = table.Column<string>(nullable: true),
                    Result_LFTMoNumMax = table.Column<string>(nullable: true),
                    Result_RFTX = table.Column<string>(nullable: true),
                    Result_RFTY = table.Column<string>(nullable: true),
                    Result_RFTZ = table.Column<string>(nullable: true),
                    Result_RFTMx = table.Column<string>(nullable: true),
                    Result_RFTMy = table.Column<string>(nullable: true),
                    Result_RFTMz = table.Column<string>(nullable: true),
                    Result_RFTMoNumAvg = table.Column<string>(nullable: true),
                    Result_RFTMoNumMax = table.Column<string>(nullable: true),
                    Result_CoPx = table.Column<string>(nullable: true),
                    Result_CoPy = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on the identity Id. Result rows are found by source only through
                    // the index created later in Up.
                    table.PrimaryKey("PK_FORCE_result_data", x => x.Id);
                    // Deleting a FORCE_SourceData row removes its result rows. An insert whose
                    // SourceDataId matches no parent fails.
                    table.ForeignKey(
                        name: "FK_FORCE_result_data_FORCE_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "FORCE_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for FORCE_TRACKING_SourceData, despite the different prefix. It keeps a
            // subset of the FORCE_result_data layout: the time column, the Z column for each side
            // and the CoP pair, all nullable text. The two tables share column names but no key,
            // so a row in one says nothing about the other.
            migrationBuilder.CreateTable(
                name: "FT_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_ForceTime = table.Column<string>(nullable: true),
                    Result_LFTZ = table.Column<string>(nullable: true),
                    Result_RFTZ = table.Column<string>(nullable: true),
                    Result_CoPx = table.Column<string>(nullable: true),
                    Result_CoPy = table.Column<string>(nullable: true),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key only. Lookups by source go through
                    // IX_FT_result_data_SourceDataId.
                    table.PrimaryKey("PK_FT_result_data", x => x.Id);
                    // The constraint name spells out the full parent, FORCE_TRACKING_SourceData. A
                    // cascade delete from that table reaches these rows.
                    table.ForeignKey(
                        name: "FK_FT_result_data_FORCE_TRACKING_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "FORCE_TRACKING_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for GENERIC_SourceData, and the only result table with typed values.
            // Result_Time is a NOT NULL int, the ten DataValueStream columns are NOT NULL float,
            // and besides the shared pair there are two more NOT NULL DateTime columns. No value
            // column allows NULL, so a row must carry all ten stream values even when fewer are
            // meaningful, and the schema has no place for an eleventh.
            migrationBuilder.CreateTable(
                name: "GENERIC_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Time = table.Column<int>(nullable: false),
                    DateTimeStamp = table.Column<DateTime>(nullable: false),
                    DateStampUtc = table.Column<DateTime>(nullable: false),
                    DataValueStream1 = table.Column<double>(nullable: false),
                    DataValueStream2 = table.Column<double>(nullable: false),
                    DataValueStream3 = table.Column<double>(nullable: false),
                    DataValueStream4 = table.Column<double>(nullable: false),
                    DataValueStream5 = table.Column<double>(nullable: false),
                    DataValueStream6 = table.Column<double>(nullable: false),
                    DataValueStream7 = table.Column<double>(nullable: false),
                    DataValueStream8 = table.Column<double>(nullable: false),
                    DataValueStream9 = table.Column<double>(nullable: false),
                    DataValueStream10 = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on Id. Many rows may share one SourceDataId.
                    table.PrimaryKey("PK_GENERIC_result_data", x => x.Id);
                    // Cascade from GENERIC_SourceData: removing a source deletes every numeric row
                    // recorded for it.
                    table.ForeignKey(
                        name: "FK_GENERIC_result_data_GENERIC_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "GENERIC_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for IMU_SourceData, with Result_IMUData and the statistics stored as
            // nullable text. The statistics come in three groups of four: unprefixed, T_ and S_.
            // Each group holds Avg and Max plus their _TO variants, so the schema fixes exactly
            // twelve such values per row.
            migrationBuilder.CreateTable(
                name: "IMU_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_IMUData = table.Column<string>(nullable: true),
                    AvgAccY = table.Column<string>(nullable: true),
                    MaxAccY = table.Column<string>(nullable: true),
                    AvgAccY_TO = table.Column<string>(nullable: true),
                    MaxAccY_TO = table.Column<string>(nullable: true),
                    T_AvgAccY = table.Column<string>(nullable: true),
                    T_MaxAccY = table.Column<string>(nullable: true),
                    T_AvgAccY_TO = table.Column<string>(nullable: true),
                    T_MaxAccY_TO = table.Column<string>(nullable: true),
                    S_AvgAccY = table.Column<string>(nullable: true),
                    S_MaxAccY = table.Column<string>(nullable: true),
                    S_AvgAccY_TO = table.Column<string>(nullable: true),
                    S_MaxAccY_TO = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on the identity Id; SourceDataId remains free to repeat.
                    table.PrimaryKey("PK_IMU_result_data", x => x.Id);
                    // Deleting an IMU_SourceData row removes its result rows. An orphan insert is
                    // rejected.
                    table.ForeignKey(
                        name: "FK_IMU_result_data_IMU_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "IMU_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for KINEMATIC_SourceData, with every value in a nullable text column. Names
            // such as LefttVSRight_ToeInToeOut and the double-underscore
            // AA_Kinematic_TransferPush__ columns are the stored names exactly as written, so raw
            // SQL and any entity mapping must use them verbatim.
            migrationBuilder.CreateTable(
                name: "KINEMATIC_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    AnteroPosteriorTilt = table.Column<string>(nullable: true),
                    LateralTilt = table.Column<string>(nullable: true),
                    Roller_Lean = table.Column<string>(nullable: true),
                    Toe_In_Toe_Out = table.Column<string>(nullable: true),
                    AverageADPT = table.Column<string>(nullable: true),
                    AverageLT = table.Column<string>(nullable: true),
                    LeftVSRight_RollerLean = table.Column<string>(nullable: true),
                    LefttVSRight_ToeInToeOut = table.Column<string>(nullable: true),
                    LeftVSRight_LeanToIncline = table.Column<string>(nullable: true),
                    LeftVSRight_PushingDistance = table.Column<string>(nullable: true),
                    LeftVSRight_Pushingmount = table.Column<string>(nullable: true),
                    LeftVSRight_avgnumber = table.Column<string>(nullable: true),
                    LeftVSRight_max = table.Column<string>(nullable: true),
                    SideoperationShift = table.Column<string>(nullable: true),
                    LTavgnumber = table.Column<string>(nullable: true),
                    TransferPush_StrokeRate = table.Column<string>(nullable: true),
                    TransferPush_DistancePerPushing = table.Column<string>(nullable: true),
                    TransferPush_Pushingmount = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush_Headerstring = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush__LeanToIncline = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush__RollerLean = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush__ToeInToeOut = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush__LTpush = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush__NumberOfPush = table.Column<string>(nullable: true),
                    AA_Kinematic_TransferPush_L_R = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on Id. The SourceDataId index follows once all tables are built.
                    table.PrimaryKey("PK_KINEMATIC_result_data", x => x.Id);
                    // Cascade from KINEMATIC_SourceData. Rows of KINEMATIC_TRACKING_SourceData
                    // have no link to this table.
                    table.ForeignKey(
                        name: "FK_KINEMATIC_result_data_KINEMATIC_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "KINEMATIC_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for KINEMATIC_TRACKING_SourceData. Besides the shared columns it holds a
            // header, Result_KinematicTime and eight more nullable text columns, LHipY through
            // Relboy.
            migrationBuilder.CreateTable(
                name: "KT_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_KinematicTime = table.Column<string>(nullable: true),
                    LHipY = table.Column<string>(nullable: true),
                    RHipY = table.Column<string>(nullable: true),
                    LShpY = table.Column<string>(nullable: true),
                    RShpY = table.Column<string>(nullable: true),
                    LKneeY = table.Column<string>(nullable: true),
                    RKneeY = table.Column<string>(nullable: true),
                    LElboy = table.Column<string>(nullable: true),
                    Relboy = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on the identity Id.
                    table.PrimaryKey("PK_KT_result_data", x => x.Id);
                    // The constraint name spells out the full parent,
                    // KINEMATIC_TRACKING_SourceData. A delete there removes the matching rows
                    // here.
                    table.ForeignKey(
                        name: "FK_KT_result_data_KINEMATIC_TRACKING_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "KINEMATIC_TRACKING_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for MARKER_TRACKING_SourceData: a header, Result_OTime and three Result_Om
            // columns with X, Y and Z suffixes, all nullable text. The parent row's MetricUnit is
            // the only unit field in this pair of tables.
            migrationBuilder.CreateTable(
                name: "MT_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_OTime = table.Column<string>(nullable: true),
                    Result_OmX = table.Column<string>(nullable: true),
                    Result_OmY = table.Column<string>(nullable: true),
                    Result_OmZ = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on Id, the only key this table declares.
                    table.PrimaryKey("PK_MT_result_data", x => x.Id);
                    // Cascade from MARKER_TRACKING_SourceData through SourceDataId.
                    table.ForeignKey(
                        name: "FK_MT_result_data_MARKER_TRACKING_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "MARKER_TRACKING_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // The widest table, with more than 350 columns, still within SQL Server's limit of
            // 1,024 columns for a regular table. It mixes typed NOT NULL values with nullable
            // text. The int columns include the fifteen Histogram bins, the counts and the
            // positions. The float columns include the scale limits, the gauge values, the
            // nine-slot Circle_Pressure Sum, Avg and Max groups, and the symmetry and center
            // values. Text holds the series and unit labels, followed by 250 generic columns AA1
            // to AA250. None of the NOT NULL columns has a default, so a raw INSERT must list
            // every one of them.
            migrationBuilder.CreateTable(
                name: "PRESSURE_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Timestamp = table.Column<int>(nullable: false),
                    Result_HeaderDateTimestamp = table.Column<string>(nullable: true),
                    Result_HeaderDateFromMovementDetectedFile = table.Column<string>(nullable: true),
                    Result_HeaderDateFromSummaryFile = table.Column<string>(nullable: true),
                    Result_PressureSensorLocation = table.Column<string>(nullable: true),
                    Result_PressureScaleMin = table.Column<double>(nullable: false),
                    Result_PressureScaleMax = table.Column<double>(nullable: false),
                    Result_PressureUnitConvertedFrommmHgkPa = table.Column<string>(nullable: true),
                    PressureSensorCount = table.Column<int>(nullable: false),
                    PressureSensorMaskScaleMax = table.Column<int>(nullable: false),
                    Histogram_bin1 = table.Column<int>(nullable: false),
                    Histogram_bin2 = table.Column<int>(nullable: false),
                    Histogram_bin3 = table.Column<int>(nullable: false),
                    Histogram_bin4 = table.Column<int>(nullable: false),
                    Histogram_bin5 = table.Column<int>(nullable: false),
                    Histogram_bin6 = table.Column<int>(nullable: false),
                    Histogram_bin7 = table.Column<int>(nullable: false),
                    Histogram_bin8 = table.Column<int>(nullable: false),
                    Histogram_bin9 = table.Column<int>(nullable: false),
                    Histogram_bin10 = table.Column<int>(nullable: false),
                    Histogram_bin11 = table.Column<int>(nullable: false),
                    Histogram_bin12 = table.Column<int>(nullable: false),
                    Histogram_bin13 = table.Column<int>(nullable: false),
                    Histogram_bin14 = table.Column<int>(nullable: false),
                    Histogram_bin15 = table.Column<int>(nullable: false),
                    TranslatedLeft = table.Column<int>(nullable: false),
                    TranslatedRight = table.Column<int>(nullable: false),
                    Brightness = table.Column<int>(nullable: false),
                    StatisticCount = table.Column<int>(nullable: false),
                    TransferPush = table.Column<int>(nullable: false),
                    Result_Pressure_MaxGaugeValue = table.Column<double>(nullable: false),
                    MaxGaugeValue = table.Column<double>(nullable: false),
                    Result_PressureAveragePeakValue = table.Column<double>(nullable: false),
                    AveragePeakValue = table.Column<double>(nullable: false),
                    GaugeAverage = table.Column<double>(nullable: false),
                    MaxBarPos = table.Column<int>(nullable: false),
                    DataCountInMask = table.Column<int>(nullable: false),
                    pressureSensorGridDistribution = table.Column<string>(nullable: true),
                    AACoPLateralWeightShiftUnit = table.Column<string>(nullable: true),
                    AACoPAnteroPosteriorLengthUnit = table.Column<string>(nullable: true),
                    AACoPMovementLengthUnit = table.Column<string>(nullable: true),
                    Result_FilledFrame = table.Column<string>(nullable: true),
                    Result_UnfilledFrame = table.Column<string>(nullable: true),
                    Result_NoDataFrame = table.Column<string>(nullable: true),
                    Result_DataStatisticFrame = table.Column<string>(nullable: true),
                    Circle_Pressure_Sum_1 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_2 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_3 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_4 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_5 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_6 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_7 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_8 = table.Column<double>(nullable: false),
                    Circle_Pressure_Sum_9 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_1 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_2 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_3 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_4 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_5 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_6 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_7 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_8 = table.Column<double>(nullable: false),
                    Circle_Pressure_Avg_9 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_1 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_2 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_3 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_4 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_5 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_6 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_7 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_8 = table.Column<double>(nullable: false),
                    Circle_Pressure_Max_9 = table.Column<double>(nullable: false),
                    Left_Right_Sym = table.Column<double>(nullable: false),
                    Ant_Post_Sym = table.Column<double>(nullable: false),
                    center_gravityAlgorithm2x = table.Column<double>(nullable: false),
                    center_gravityAlgorithm2y = table.Column<double>(nullable: false),
                    Result_PressureTime = table.Column<string>(nullable: true),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_BarPosition = table.Column<string>(nullable: true),
                    Result_LineGraph = table.Column<string>(nullable: true),
                    Result_LineGraph2 = table.Column<string>(nullable: true),
                    Result_CoPxNew1 = table.Column<string>(nullable: true),
                    Result_CoPyNew1 = table.Column<string>(nullable: true),
                    Result_CoPxNew2 = table.Column<string>(nullable: true),
                    Result_CoPyNew2 = table.Column<string>(nullable: true),
                    Result_CoPx1 = table.Column<string>(nullable: true),
                    Result_CoPy1 = table.Column<string>(nullable: true),
                    Result_CoPx2 = table.Column<string>(nullable: true),
                    Result_CoPy2 = table.Column<string>(nullable: true),
                    Result_Pressure = table.Column<string>(nullable: true),
                    Result_PressurePeakArea = table.Column<string>(nullable: true),
                    Result_ContactAreaPercent = table.Column<string>(nullable: true),
                    Result_CoPArea = table.Column<string>(nullable: true),
                    Result_CentralShift = table.Column<string>(nullable: true),
                    Result_PixelNumber = table.Column<string>(nullable: true),
                    Result_SymmetryX = table.Column<string>(nullable: true),
                    Result_SymmetryY = table.Column<string>(nullable: true),
                    Result_PartLoad = table.Column<string>(nullable: true),
                    Result_GaugeContactArea = table.Column<string>(nullable: true),
                    Result_PressureArea = table.Column<string>(nullable: true),
                    AA1 = table.Column<string>(nullable: true),
                    AA2 = table.Column<string>(nullable: true),
                    AA3 = table.Column<string>(nullable: true),
                    AA4 = table.Column<string>(nullable: true),
                    AA5 = table.Column<string>(nullable: true),
                    AA6 = table.Column<string>(nullable: true),
                    AA7 = table.Column<string>(nullable: true),
                    AA8 = table.Column<string>(nullable: true),
                    AA9 = table.Column<string>(nullable: true),
                    AA10 = table.Column<string>(nullable: true),
                    AA11 = table.Column<string>(nullable: true),
                    AA12 = table.Column<string>(nullable: true),
                    AA13 = table.Column<string>(nullable: true),
                    AA14 = table.Column<string>(nullable: true),
                    AA15 = table.Column<string>(nullable: true),
                    AA16 = table.Column<string>(nullable: true),
                    AA17 = table.Column<string>(nullable: true),
                    AA18 = table.Column<string>(nullable: true),
                    AA19 = table.Column<string>(nullable: true),
                    AA20 = table.Column<string>(nullable: true),
                    AA21 = table.Column<string>(nullable: true),
                    AA22 = table.Column<string>(nullable: true),
                    AA23 = table.Column<string>(nullable: true),
                    AA24 = table.Column<string>(nullable: true),
                    AA25 = table.Column<string>(nullable: true),
                    AA26 = table.Column<string>(nullable: true),
                    AA27 = table.Column<string>(nullable: true),
                    AA28 = table.Column<string>(nullable: true),
                    AA29 = table.Column<string>(nullable: true),
                    AA30 = table.Column<string>(nullable: true),
                    AA31 = table.Column<string>(nullable: true),
                    AA32 = table.Column<string>(nullable: true),
                    AA33 = table.Column<string>(nullable: true),
                    AA34 = table.Column<string>(nullable: true),
                    AA35 = table.Column<string>(nullable: true),
                    AA36 = table.Column<string>(nullable: true),
                    AA37 = table.Column<string>(nullable: true),
                    AA38 = table.Column<string>(nullable: true),
                    AA39 = table.Column<string>(nullable: true),
                    AA40 = table.Column<string>(nullable: true),
                    AA41 = table.Column<string>(nullable: true),
                    AA42 = table.Column<string>(nullable: true),
                    AA43 = table.Column<string>(nullable: true),
                    AA44 = table.Column<string>(nullable: true),
                    AA45 = table.Column<string>(nullable: true),
                    AA46 = table.Column<string>(nullable: true),
                    AA47 = table.Column<string>(nullable: true),
                    AA48 = table.Column<string>(nullable: true),
                    AA49 = table.Column<string>(nullable: true),
                    AA50 = table.Column<string>(nullable: true),
                    AA51 = table.Column<string>(nullable: true),
                    AA52 = table.Column<string>(nullable: true),
                    AA53 = table.Column<string>(nullable: true),
                    AA54 = table.Column<string>(nullable: true),
                    AA55 = table.Column<string>(nullable: true),
                    AA56 = table.Column<string>(nullable: true),
                    AA57 = table.Column<string>(nullable: true),
                    AA58 = table.Column<string>(nullable: true),
                    AA59 = table.Column<string>(nullable: true),
                    AA60 = table.Column<string>(nullable: true),
                    AA61 = table.Column<string>(nullable: true),
                    AA62 = table.Column<string>(nullable: true),
                    AA63 = table.Column<string>(nullable: true),
                    AA64 = table.Column<string>(nullable: true),
                    AA65 = table.Column<string>(nullable: true),
                    AA66 = table.Column<string>(nullable: true),
                    AA67 = table.Column<string>(nullable: true),
                    AA68 = table.Column<string>(nullable: true),
                    AA69 = table.Column<string>(nullable: true),
                    AA70 = table.Column<string>(nullable: true),
                    AA71 = table.Column<string>(nullable: true),
                    AA72 = table.Column<string>(nullable: true),
                    AA73 = table.Column<string>(nullable: true),
                    AA74 = table.Column<string>(nullable: true),
                    AA75 = table.Column<string>(nullable: true),
                    AA76 = table.Column<string>(nullable: true),
                    AA77 = table.Column<string>(nullable: true),
                    AA78 = table.Column<string>(nullable: true),
                    AA79 = table.Column<string>(nullable: true),
                    AA80 = table.Column<string>(nullable: true),
                    AA81 = table.Column<string>(nullable: true),
                    AA82 = table.Column<string>(nullable: true),
                    AA83 = table.Column<string>(nullable: true),
                    AA84 = table.Column<string>(nullable: true),
                    AA85 = table.Column<string>(nullable: true),
                    AA86 = table.Column<string>(nullable: true),
                    AA87 = table.Column<string>(nullable: true),
                    AA88 = table.Column<string>(nullable: true),
                    AA89 = table.Column<string>(nullable: true),
                    AA90 = table.Column<string>(nullable: true),
                    AA91 = table.Column<string>(nullable: true),
                    AA92 = table.Column<string>(nullable: true),
                    AA93 = table.Column<string>(nullable: true),
                    AA94 = table.Column<string>(nullable: true),
                    AA95 = table.Column<string>(nullable: true),
                    AA96 = table.Column<string>(nullable: true),
                    AA97 = table.Column<string>(nullable: true),
                    AA98 = table.Column<string>(nullable: true),
                    AA99 = table.Column<string>(nullable: true),
                    AA100 = table.Column<string>(nullable: true),
                    AA101 = table.Column<string>(nullable: true),
                    AA102 = table.Column<string>(nullable: true),
                    AA103 = table.Column<string>(nullable: true),
                    AA104 = table.Column<string>(nullable: true),
                    AA105 = table.Column<string>(nullable: true),
                    AA106 = table.Column<string>(nullable: true),
                    AA107 = table.Column<string>(nullable: true),
                    AA108 = table.Column<string>(nullable: true),
                    AA109 = table.Column<string>(nullable: true),
                    AA110 = table.Column<string>(nullable: true),
                    AA111 = table.Column<string>(nullable: true),
                    AA112 = table.Column<string>(nullable: true),
                    AA113 = table.Column<string>(nullable: true),
                    AA114 = table.Column<string>(nullable: true),
                    AA115 = table.Column<string>(nullable: true),
                    AA116 = table.Column<string>(nullable: true),
                    AA117 = table.Column<string>(nullable: true),
                    AA118 = table.Column<string>(nullable: true),
                    AA119 = table.Column<string>(nullable: true),
                    AA120 = table.Column<string>(nullable: true),
                    AA121 = table.Column<string>(nullable: true),
                    AA122 = table.Column<string>(nullable: true),
                    AA123 = table.Column<string>(nullable: true),
                    AA124 = table.Column<string>(nullable: true),
                    AA125 = table.Column<string>(nullable: true),
                    AA126 = table.Column<string>(nullable: true),
                    AA127 = table.Column<string>(nullable: true),
                    AA128 = table.Column<string>(nullable: true),
                    AA129 = table.Column<string>(nullable: true),
                    AA130 = table.Column<string>(nullable: true),
                    AA131 = table.Column<string>(nullable: true),
                    AA132 = table.Column<string>(nullable: true),
                    AA133 = table.Column<string>(nullable: true),
                    AA134 = table.Column<string>(nullable: true),
                    AA135 = table.Column<string>(nullable: true),
                    AA136 = table.Column<string>(nullable: true),
                    AA137 = table.Column<string>(nullable: true),
                    AA138 = table.Column<string>(nullable: true),
                    AA139 = table.Column<string>(nullable: true),
                    AA140 = table.Column<string>(nullable: true),
                    AA141 = table.Column<string>(nullable: true),
                    AA142 = table.Column<string>(nullable: true),
                    AA143 = table.Column<string>(nullable: true),
                    AA144 = table.Column<string>(nullable: true),
                    AA145 = table.Column<string>(nullable: true),
                    AA146 = table.Column<string>(nullable: true),
                    AA147 = table.Column<string>(nullable: true),
                    AA148 = table.Column<string>(nullable: true),
                    AA149 = table.Column<string>(nullable: true),
                    AA150 = table.Column<string>(nullable: true),
                    AA151 = table.Column<string>(nullable: true),
                    AA152 = table.Column<string>(nullable: true),
                    AA153 = table.Column<string>(nullable: true),
                    AA154 = table.Column<string>(nullable: true),
                    AA155 = table.Column<string>(nullable: true),
                    AA156 = table.Column<string>(nullable: true),
                    AA157 = table.Column<string>(nullable: true),
                    AA158 = table.Column<string>(nullable: true),
                    AA159 = table.Column<string>(nullable: true),
                    AA160 = table.Column<string>(nullable: true),
                    AA161 = table.Column<string>(nullable: true),
                    AA162 = table.Column<string>(nullable: true),
                    AA163 = table.Column<string>(nullable: true),
                    AA164 = table.Column<string>(nullable: true),
                    AA165 = table.Column<string>(nullable: true),
                    AA166 = table.Column<string>(nullable: true),
                    AA167 = table.Column<string>(nullable: true),
                    AA168 = table.Column<string>(nullable: true),
                    AA169 = table.Column<string>(nullable: true),
                    AA170 = table.Column<string>(nullable: true),
                    AA171 = table.Column<string>(nullable: true),
                    AA172 = table.Column<string>(nullable: true),
                    AA173 = table.Column<string>(nullable: true),
                    AA174 = table.Column<string>(nullable: true),
                    AA175 = table.Column<string>(nullable: true),
                    AA176 = table.Column<string>(nullable: true),
                    AA177 = table.Column<string>(nullable: true),
                    AA178 = table.Column<string>(nullable: true),
                    AA179 = table.Column<string>(nullable: true),
                    AA180 = table.Column<string>(nullable: true),
                    AA181 = table.Column<string>(nullable: true),
                    AA182 = table.Column<string>(nullable: true),
                    AA183 = table.Column<string>(nullable: true),
                    AA184 = table.Column<string>(nullable: true),
                    AA185 = table.Column<string>(nullable: true),
                    AA186 = table.Column<string>(nullable: true),
                    AA187 = table.Column<string>(nullable: true),
                    AA188 = table.Column<string>(nullable: true),
                    AA189 = table.Column<string>(nullable: true),
                    AA190 = table.Column<string>(nullable: true),
                    AA191 = table.Column<string>(nullable: true),
                    AA192 = table.Column<string>(nullable: true),
                    AA193 = table.Column<string>(nullable: true),
                    AA194 = table.Column<string>(nullable: true),
                    AA195 = table.Column<string>(nullable: true),
                    AA196 = table.Column<string>(nullable: true),
                    AA197 = table.Column<string>(nullable: true),
                    AA198 = table.Column<string>(nullable: true),
                    AA199 = table.Column<string>(nullable: true),
                    AA200 = table.Column<string>(nullable: true),
                    AA201 = table.Column<string>(nullable: true),
                    AA202 = table.Column<string>(nullable: true),
                    AA203 = table.Column<string>(nullable: true),
                    AA204 = table.Column<string>(nullable: true),
                    AA205 = table.Column<string>(nullable: true),
                    AA206 = table.Column<string>(nullable: true),
                    AA207 = table.Column<string>(nullable: true),
                    AA208 = table.Column<string>(nullable: true),
                    AA209 = table.Column<string>(nullable: true),
                    AA210 = table.Column<string>(nullable: true),
                    AA211 = table.Column<string>(nullable: true),
                    AA212 = table.Column<string>(nullable: true),
                    AA213 = table.Column<string>(nullable: true),
                    AA214 = table.Column<string>(nullable: true),
                    AA215 = table.Column<string>(nullable: true),
                    AA216 = table.Column<string>(nullable: true),
                    AA217 = table.Column<string>(nullable: true),
                    AA218 = table.Column<string>(nullable: true),
                    AA219 = table.Column<string>(nullable: true),
                    AA220 = table.Column<string>(nullable: true),
                    AA221 = table.Column<string>(nullable: true),
                    AA222 = table.Column<string>(nullable: true),
                    AA223 = table.Column<string>(nullable: true),
                    AA224 = table.Column<string>(nullable: true),
                    AA225 = table.Column<string>(nullable: true),
                    AA226 = table.Column<string>(nullable: true),
                    AA227 = table.Column<string>(nullable: true),
                    AA228 = table.Column<string>(nullable: true),
                    AA229 = table.Column<string>(nullable: true),
                    AA230 = table.Column<string>(nullable: true),
                    AA231 = table.Column<string>(nullable: true),
                    AA232 = table.Column<string>(nullable: true),
                    AA233 = table.Column<string>(nullable: true),
                    AA234 = table.Column<string>(nullable: true),
                    AA235 = table.Column<string>(nullable: true),
                    AA236 = table.Column<string>(nullable: true),
                    AA237 = table.Column<string>(nullable: true),
                    AA238 = table.Column<string>(nullable: true),
                    AA239 = table.Column<string>(nullable: true),
                    AA240 = table.Column<string>(nullable: true),
                    AA241 = table.Column<string>(nullable: true),
                    AA242 = table.Column<string>(nullable: true),
                    AA243 = table.Column<string>(nullable: true),
                    AA244 = table.Column<string>(nullable: true),
                    AA245 = table.Column<string>(nullable: true),
                    AA246 = table.Column<string>(nullable: true),
                    AA247 = table.Column<string>(nullable: true),
                    AA248 = table.Column<string>(nullable: true),
                    AA249 = table.Column<string>(nullable: true),
                    AA250 = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on Id. Any column added to this table later counts toward the
                    // same 1,024-column limit.
                    table.PrimaryKey("PK_PRESSURE_result_data", x => x.Id);
                    // Cascade from PRESSURE_SourceData: deleting one source row deletes all of its
                    // wide result rows in the same statement.
                    table.ForeignKey(
                        name: "FK_PRESSURE_result_data_PRESSURE_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "PRESSURE_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for ROBOT_DEPTH_ARM_SourceData, all in nullable text. After the per-row
            // series and the totals, one block of ten columns repeats for Row1 to Row7. Each block
            // holds AvgDepth, StdDepth, CountDepth, NumberOfCompressions, three AvgImpulse columns
            // and three CountImpulse columns, 70 block columns in all. The number of row groups is
            // fixed in the schema, so an eighth group would need new columns.
            migrationBuilder.CreateTable(
                name: "ROBOT_DEPTH_ARM_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    Result_Times = table.Column<string>(nullable: true),
                    Depth = table.Column<string>(nullable: true),
                    ForceDivision = table.Column<string>(nullable: true),
                    ImpulseX = table.Column<string>(nullable: true),
                    ImpulseY = table.Column<string>(nullable: true),
                    ImpulseZ = table.Column<string>(nullable: true),
                    AvgDepth = table.Column<string>(nullable: true),
                    NumberOfCompressions = table.Column<string>(nullable: true),
                    Avg_ImpulseX = table.Column<string>(nullable: true),
                    Avg_ImpulseY = table.Column<string>(nullable: true),
                    Avg_ImpulseZ = table.Column<string>(nullable: true),
                    Sum_ImpulseX = table.Column<string>(nullable: true),
                    Sum_ImpulseY = table.Column<string>(nullable: true),
                    Sum_ImpulseZ = table.Column<string>(nullable: true),
                    Avg_ForceDivision = table.Column<string>(nullable: true),
                    Row1_AvgDepth = table.Column<string>(nullable: true),
                    Row1_StdDepth = table.Column<string>(nullable: true),
                    Row1_CountDepth = table.Column<string>(nullable: true),
                    Row1_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row1_AvgImpulseX = table.Column<string>(nullable: true),
                    Row1_AvgImpulseY = table.Column<string>(nullable: true),
                    Row1_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row1_CountImpulseX = table.Column<string>(nullable: true),
                    Row1_CountImpulseY = table.Column<string>(nullable: true),
                    Row1_CountImpulseZ = table.Column<string>(nullable: true),
                    Row2_AvgDepth = table.Column<string>(nullable: true),
                    Row2_StdDepth = table.Column<string>(nullable: true),
                    Row2_CountDepth = table.Column<string>(nullable: true),
                    Row2_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row2_AvgImpulseX = table.Column<string>(nullable: true),
                    Row2_AvgImpulseY = table.Column<string>(nullable: true),
                    Row2_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row2_CountImpulseX = table.Column<string>(nullable: true),
                    Row2_CountImpulseY = table.Column<string>(nullable: true),
                    Row2_CountImpulseZ = table.Column<string>(nullable: true),
                    Row3_AvgDepth = table.Column<string>(nullable: true),
                    Row3_StdDepth = table.Column<string>(nullable: true),
                    Row3_CountDepth = table.Column<string>(nullable: true),
                    Row3_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row3_AvgImpulseX = table.Column<string>(nullable: true),
                    Row3_AvgImpulseY = table.Column<string>(nullable: true),
                    Row3_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row3_CountImpulseX = table.Column<string>(nullable: true),
                    Row3_CountImpulseY = table.Column<string>(nullable: true),
                    Row3_CountImpulseZ = table.Column<string>(nullable: true),
                    Row4_AvgDepth = table.Column<string>(nullable: true),
                    Row4_StdDepth = table.Column<string>(nullable: true),
                    Row4_CountDepth = table.Column<string>(nullable: true),
                    Row4_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row4_AvgImpulseX = table.Column<string>(nullable: true),
                    Row4_AvgImpulseY = table.Column<string>(nullable: true),
                    Row4_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row4_CountImpulseX = table.Column<string>(nullable: true),
                    Row4_CountImpulseY = table.Column<string>(nullable: true),
                    Row4_CountImpulseZ = table.Column<string>(nullable: true),
                    Row5_AvgDepth = table.Column<string>(nullable: true),
                    Row5_StdDepth = table.Column<string>(nullable: true),
                    Row5_CountDepth = table.Column<string>(nullable: true),
                    Row5_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row5_AvgImpulseX = table.Column<string>(nullable: true),
                    Row5_AvgImpulseY = table.Column<string>(nullable: true),
                    Row5_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row5_CountImpulseX = table.Column<string>(nullable: true),
                    Row5_CountImpulseY = table.Column<string>(nullable: true),
                    Row5_CountImpulseZ = table.Column<string>(nullable: true),
                    Row6_AvgDepth = table.Column<string>(nullable: true),
                    Row6_StdDepth = table.Column<string>(nullable: true),
                    Row6_CountDepth = table.Column<string>(nullable: true),
                    Row6_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row6_AvgImpulseX = table.Column<string>(nullable: true),
                    Row6_AvgImpulseY = table.Column<string>(nullable: true),
                    Row6_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row6_CountImpulseX = table.Column<string>(nullable: true),
                    Row6_CountImpulseY = table.Column<string>(nullable: true),
                    Row6_CountImpulseZ = table.Column<string>(nullable: true),
                    Row7_AvgDepth = table.Column<string>(nullable: true),
                    Row7_StdDepth = table.Column<string>(nullable: true),
                    Row7_CountDepth = table.Column<string>(nullable: true),
                    Row7_NumberOfCompressions = table.Column<string>(nullable: true),
                    Row7_AvgImpulseX = table.Column<string>(nullable: true),
                    Row7_AvgImpulseY = table.Column<string>(nullable: true),
                    Row7_AvgImpulseZ = table.Column<string>(nullable: true),
                    Row7_CountImpulseX = table.Column<string>(nullable: true),
                    Row7_CountImpulseY = table.Column<string>(nullable: true),
                    Row7_CountImpulseZ = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on the identity Id.
                    table.PrimaryKey("PK_ROBOT_DEPTH_ARM_result_data", x => x.Id);
                    // Cascade from ROBOT_DEPTH_ARM_SourceData. Because the parent and the
                    // dependent share a prefix, this constraint name repeats it.
                    table.ForeignKey(
                        name: "FK_ROBOT_DEPTH_ARM_result_data_ROBOT_DEPTH_ARM_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "ROBOT_DEPTH_ARM_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for SlipBenchFrictionSourceData. The columns fall into a left set (LF_) and
            // a right set (RF_) with mostly matching suffixes, plus combined Result_ series and
            // COF values, and every value column is nullable text. The left set has LF_RightLeft
            // while the right set has RF_LeftRight, so code that builds a name by swapping the
            // prefix will miss one of them.
            migrationBuilder.CreateTable(
                name: "SL_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_SlipTime = table.Column<string>(nullable: true),
                    Result_Header = table.Column<string>(nullable: true),
                    LFSide = table.Column<string>(nullable: true),
                    RFSide = table.Column<string>(nullable: true),
                    LF_Sum = table.Column<string>(nullable: true),
                    LF_Avg = table.Column<string>(nullable: true),
                    LF_Max = table.Column<string>(nullable: true),
                    LF_Min = table.Column<string>(nullable: true),
                    LF_AvgRSquare = table.Column<string>(nullable: true),
                    LF_AvgFrontElevation = table.Column<string>(nullable: true),
                    LF_RightLeft = table.Column<string>(nullable: true),
                    LF_MaxUtilAngle = table.Column<string>(nullable: true),
                    LF_AvgUtilAngle = table.Column<string>(nullable: true),
                    LF_PeakUtilAngleNormalForce = table.Column<string>(nullable: true),
                    LF_AvgDecelerationSlope = table.Column<string>(nullable: true),
                    LF_PeakDecelerationSlope = table.Column<string>(nullable: true),
                    LF_PeakInitialVelocity = table.Column<string>(nullable: true),
                    LF_FrictionEfficiency = table.Column<string>(nullable: true),
                    RF_Sum = table.Column<string>(nullable: true),
                    RF_Avg = table.Column<string>(nullable: true),
                    RF_Max = table.Column<string>(nullable: true),
                    RF_Min = table.Column<string>(nullable: true),
                    RF_AvgRSquare = table.Column<string>(nullable: true),
                    RF_AvgFrontElevation = table.Column<string>(nullable: true),
                    RF_LeftRight = table.Column<string>(nullable: true),
                    RF_MaxUtilAngle = table.Column<string>(nullable: true),
                    RF_AvgUtilAngle = table.Column<string>(nullable: true),
                    RF_PeakUtilAngleNormalForce = table.Column<string>(nullable: true),
                    RF_AvgDecelerationSlope = table.Column<string>(nullable: true),
                    RF_PeakDecelerationSlope = table.Column<string>(nullable: true),
                    RF_PeakInitialVelocity = table.Column<string>(nullable: true),
                    RF_FrictionEfficiency = table.Column<string>(nullable: true),
                    LF_ForceCoPx = table.Column<string>(nullable: true),
                    LF_ForceCoPy = table.Column<string>(nullable: true),
                    LF_COF_Y = table.Column<string>(nullable: true),
                    LF_Displacement = table.Column<string>(nullable: true),
                    RF_ForceCoPx = table.Column<string>(nullable: true),
                    RF_ForceCoPy = table.Column<string>(nullable: true),
                    RF_COF_Y = table.Column<string>(nullable: true),
                    RF_Displacement = table.Column<string>(nullable: true),
                    Left_Right_Sym = table.Column<string>(nullable: true),
                    Ant_Post_Sym = table.Column<string>(nullable: true),
                    Result_Times = table.Column<string>(nullable: true),
                    Result_ForceTime = table.Column<string>(nullable: true),
                    Result_ForceX = table.Column<string>(nullable: true),
                    Result_ForceY = table.Column<string>(nullable: true),
                    Result_ForceZ = table.Column<string>(nullable: true),
                    Result_ForceTotalX = table.Column<string>(nullable: true),
                    Result_ForceTotalY = table.Column<string>(nullable: true),
                    Result_ForceTotalZ = table.Column<string>(nullable: true),
                    Result_ForceUtilizationAngle = table.Column<string>(nullable: true),
                    Result_ForceUtilizationAngleR2 = table.Column<string>(nullable: true),
                    Result_ForceTotalMovementAngle = table.Column<string>(nullable: true),
                    Result_ForceTotalMovementAngleR2 = table.Column<string>(nullable: true),
                    Result_CoPx = table.Column<string>(nullable: true),
                    Result_CoPy = table.Column<string>(nullable: true),
                    Result_Displacement = table.Column<string>(nullable: true),
                    Result_COF_X = table.Column<string>(nullable: true),
                    Result_COF_Y = table.Column<string>(nullable: true),
                    Result_COF_Magnitude = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on Id; SourceDataId repeats across the rows of one source.
                    table.PrimaryKey("PK_SL_result_data", x => x.Id);
                    // The constraint name spells out the full parent, SlipBenchFrictionSourceData.
                    // A delete there removes the matching rows here.
                    table.ForeignKey(
                        name: "FK_SL_result_data_SlipBenchFrictionSourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "SlipBenchFrictionSourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Results for VNA_SourceData: a header, five R-prefixed columns, Force, two intensity
            // aggregates and vna_time, all nullable text.
            migrationBuilder.CreateTable(
                name: "VNA_result_data",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SourceDataId = table.Column<int>(nullable: false),
                    DateStampLocal = table.Column<DateTime>(nullable: false),
                    DateStampUTC = table.Column<DateTime>(nullable: false),
                    Result_Header = table.Column<string>(nullable: true),
                    RHS = table.Column<string>(nullable: true),
                    RM = table.Column<string>(nullable: true),
                    RH = table.Column<string>(nullable: true),
                    RR = table.Column<string>(nullable: true),
                    RBT = table.Column<string>(nullable: true),
                    Force = table.Column<string>(nullable: true),
                    IntensitySumAll = table.Column<string>(nullable: true),
                    IntensityAllChannelAvg = table.Column<string>(nullable: true),
                    vna_time = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Primary key on the identity Id.
                    table.PrimaryKey("PK_VNA_result_data", x => x.Id);
                    // This is the last foreign key in Up. From here on every dependent table
                    // exists, so the index calls below find their tables.
                    table.ForeignKey(
                        name: "FK_VNA_result_data_VNA_SourceData_SourceDataId",
                        column: x => x.SourceDataId,
                        principalTable: "VNA_SourceData",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Non-unique index on the foreign key column. SQL Server does not index foreign key
            // columns on its own, so without it both a lookup of one source's results and the
            // cascade delete from EMG_SourceData would scan the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_EMG_result_data_SourceDataId",
                table: "EMG_result_data",
                column: "SourceDataId");

            // Backs lookups of FORCE_result_data by source and the cascade delete from
            // FORCE_SourceData. It is non-unique because one source owns many rows.
            migrationBuilder.CreateIndex(
                name: "IX_FORCE_result_data_SourceDataId",
                table: "FORCE_result_data",
                column: "SourceDataId");

            // Index for FT_result_data.SourceDataId, which the cascade from
            // FORCE_TRACKING_SourceData uses to find the rows to delete.
            migrationBuilder.CreateIndex(
                name: "IX_FT_result_data_SourceDataId",
                table: "FT_result_data",
                column: "SourceDataId");

            // Index for GENERIC_result_data.SourceDataId. It lets a query read one source's
            // numeric rows without scanning the others.
            migrationBuilder.CreateIndex(
                name: "IX_GENERIC_result_data_SourceDataId",
                table: "GENERIC_result_data",
                column: "SourceDataId");

            // Index for IMU_result_data.SourceDataId, used by the cascade delete and by filtering
            // on a source.
            migrationBuilder.CreateIndex(
                name: "IX_IMU_result_data_SourceDataId",
                table: "IMU_result_data",
                column: "SourceDataId");

            // Index for KINEMATIC_result_data.SourceDataId. It is non-unique, so it does not
            // restrict a source to a single result row.
            migrationBuilder.CreateIndex(
                name: "IX_KINEMATIC_result_data_SourceDataId",
                table: "KINEMATIC_result_data",
                column: "SourceDataId");

            // Index for KT_result_data.SourceDataId, the link to KINEMATIC_TRACKING_SourceData.
            migrationBuilder.CreateIndex(
                name: "IX_KT_result_data_SourceDataId",
                table: "KT_result_data",
                column: "SourceDataId");

            // Index for MT_result_data.SourceDataId, the link to MARKER_TRACKING_SourceData.
            migrationBuilder.CreateIndex(
                name: "IX_MT_result_data_SourceDataId",
                table: "MT_result_data",
                column: "SourceDataId");

            // Index for PRESSURE_result_data.SourceDataId. Since every row of that table is wide,
            // avoiding a full scan here matters most.
            migrationBuilder.CreateIndex(
                name: "IX_PRESSURE_result_data_SourceDataId",
                table: "PRESSURE_result_data",
                column: "SourceDataId");

            // Index for Projects.SourceDataId. A delete from ACC_SourceData uses it to find the
            // projects to cascade to.
            migrationBuilder.CreateIndex(
                name: "IX_Projects_SourceDataId",
                table: "Projects",
                column: "SourceDataId");

            // Index for ROBOT_DEPTH_ARM_result_data.SourceDataId, used by the cascade and by
            // lookups per source.
            migrationBuilder.CreateIndex(
                name: "IX_ROBOT_DEPTH_ARM_result_data_SourceDataId",
                table: "ROBOT_DEPTH_ARM_result_data",
                column: "SourceDataId");

            // Index for SL_result_data.SourceDataId, the link to SlipBenchFrictionSourceData.
            migrationBuilder.CreateIndex(
                name: "IX_SL_result_data_SourceDataId",
                table: "SL_result_data",
                column: "SourceDataId");

            // Index for VNA_result_data.SourceDataId. It is the last of the thirteen, one per
            // foreign key declared above.
            migrationBuilder.CreateIndex(
                name: "IX_VNA_result_data_SourceDataId",
                table: "VNA_result_data",
                column: "SourceDataId");
        }

        /// <summary>
        /// Runs when this migration is reverted, and it removes every table Up created together
        /// with all of its data. Every table holding a foreign key is dropped before the table it
        /// references. The two user tables, which neither reference nor are referenced, sit among
        /// the dependents. Dropping a table also drops its indexes and constraints, so no DropIndex
        /// or DropForeignKey calls are needed.
        /// </summary>
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // EMG_result_data must go before EMG_SourceData, because SQL Server will not drop a
            // table that a foreign key still references.
            migrationBuilder.DropTable(
                name: "EMG_result_data");

            // Dropping FORCE_result_data also removes its SourceDataId index and foreign key,
            // which releases FORCE_SourceData for its later drop.
            migrationBuilder.DropTable(
                name: "FORCE_result_data");

            // FT_result_data must be gone before FORCE_TRACKING_SourceData, for the same foreign
            // key reason.
            migrationBuilder.DropTable(
                name: "FT_result_data");

            // Removes the numeric result table. GENERIC_SourceData can then be dropped further
            // down.
            migrationBuilder.DropTable(
                name: "GENERIC_result_data");

            // Removes IMU_result_data and with it the constraint that ties IMU_SourceData.
            migrationBuilder.DropTable(
                name: "IMU_result_data");

            // KINEMATIC_result_data goes before KINEMATIC_SourceData.
            migrationBuilder.DropTable(
                name: "KINEMATIC_result_data");

            // KT_result_data goes before KINEMATIC_TRACKING_SourceData, its parent despite the
            // short prefix.
            migrationBuilder.DropTable(
                name: "KT_result_data");

            // MT_result_data goes before MARKER_TRACKING_SourceData.
            migrationBuilder.DropTable(
                name: "MT_result_data");

            // Drops the widest table and all of its data, which frees PRESSURE_SourceData.
            migrationBuilder.DropTable(
                name: "PRESSURE_result_data");

            // Projects references ACC_SourceData, so it must be gone before ACC_SourceData is
            // dropped further down.
            migrationBuilder.DropTable(
                name: "Projects");

            // ROBOT_DEPTH_ARM_result_data goes before its source table.
            migrationBuilder.DropTable(
                name: "ROBOT_DEPTH_ARM_result_data");

            // SL_result_data goes before SlipBenchFrictionSourceData.
            migrationBuilder.DropTable(
                name: "SL_result_data");

            // No foreign key involves ShadowedUserData, so its place in this order does not
            // matter.
            migrationBuilder.DropTable(
                name: "ShadowedUserData");

            // UserListElements has no foreign keys either. Dropping it deletes every stored user
            // row.
            migrationBuilder.DropTable(
                name: "UserListElements");

            // Last of the dependents; after this, no foreign key constraint remains in the schema.
            migrationBuilder.DropTable(
                name: "VNA_result_data");

            // From here on only principal tables remain, and none references another, so their
            // relative order does not matter.
            migrationBuilder.DropTable(
                name: "EMG_SourceData");

            // FORCE_SourceData has been free since FORCE_result_data was dropped.
            migrationBuilder.DropTable(
                name: "FORCE_SourceData");

            // Possible only after FT_result_data was dropped above.
            migrationBuilder.DropTable(
                name: "FORCE_TRACKING_SourceData");

            // GENERIC_SourceData, with no dependents left.
            migrationBuilder.DropTable(
                name: "GENERIC_SourceData");

            // IMU_SourceData, with no dependents left.
            migrationBuilder.DropTable(
                name: "IMU_SourceData");

            // KINEMATIC_SourceData, with no dependents left.
            migrationBuilder.DropTable(
                name: "KINEMATIC_SourceData");

            // Possible only after KT_result_data was dropped above.
            migrationBuilder.DropTable(
                name: "KINEMATIC_TRACKING_SourceData");

            // Possible only after MT_result_data was dropped above; the MetricUnit values go with
            // it.
            migrationBuilder.DropTable(
                name: "MARKER_TRACKING_SourceData");

            // PRESSURE_SourceData, with its LocalPath, Subject and PressureSensorCount columns.
            migrationBuilder.DropTable(
                name: "PRESSURE_SourceData");

            // Possible only because Projects was dropped earlier, since Projects held the only
            // foreign key to this table.
            migrationBuilder.DropTable(
                name: "ACC_SourceData");

            // ROBOT_DEPTH_ARM_SourceData, with no dependents left.
            migrationBuilder.DropTable(
                name: "ROBOT_DEPTH_ARM_SourceData");

            // SlipBenchFrictionSourceData, with no dependents left.
            migrationBuilder.DropTable(
                name: "SlipBenchFrictionSourceData");

            // Last drop; after it, none of the tables that Up created remain.
            migrationBuilder.DropTable(
                name: "VNA_SourceData");
        }
    }
}
