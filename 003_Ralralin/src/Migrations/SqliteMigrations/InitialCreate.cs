/*
 * Sets up the first schema for the SQLite database used by AppDbContextSQLite. Up creates ten
 * independent tables, each keyed by a Guid Id, and Down drops the same ten. Entity Framework Core
 * runs Up when the database is migrated forward past this migration and Down when it is reverted.
 * It records the migration id from the attribute in its history table, which is how it decides
 * whether Up or Down still has to run. The tables refer to one another only through plain Guid
 * columns such as ProjectId, RecordingId or TrialId. No foreign keys or indexes are declared, so
 * no table depends on another being created or dropped first.
 */
using System;
using Ralralin.DB;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Ralralin.Migrations.SqliteMigrations
{
    [Migration("20200929154550_InitialCreate")]
    [DbContext(typeof(AppDbContextSQLite))]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates all ten tables in one pass. Columns declared with nullable: false become NOT
        /// NULL, so SQLite rejects any later insert that leaves such a value null, for example a
        /// null Name string. Editing a column here after this migration has been applied to a
        /// database does not change that database, because the history table marks it as done; a
        /// new migration is needed.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Holds one row per analog data file. FileName and PathFile are required and
            // Description may be null. ChannelCount, SamplingFrequency and LengthMs are 32-bit
            // integers, so LengthMs tops out at 2147483647 ms, about 24.8 days.
            migrationBuilder.CreateTable(
                name: "AnalogDatas",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    Name = table.Column<string>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    FileName = table.Column<string>(nullable: false),
                    PathFile = table.Column<string>(nullable: false),
                    ChannelCount = table.Column<int>(nullable: false),
                    SamplingFrequency = table.Column<int>(nullable: false),
                    LengthMs = table.Column<int>(nullable: false),
                    CreatedDate = table.Column<DateTime>(nullable: false),
                    ModifiedDate = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // The Guid Id is the only key and the only constraint on this table, so two
                    // rows may share the same FileName or PathFile.
                    table.PrimaryKey("PK_AnalogDatas", x => x.Id);
                });

            // Every column of this recording table is required. DeviceType and SampleUnit are
            // stored as integers rather than text, so a stored number keeps its meaning only as
            // long as the code reading it interprets those numbers the same way.
            migrationBuilder.CreateTable(
                name: "EmgRecordings",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    PathFile = table.Column<string>(nullable: false),
                    FileName = table.Column<string>(nullable: false),
                    Date = table.Column<DateTime>(nullable: false),
                    DeviceType = table.Column<int>(nullable: false),
                    DataLength = table.Column<int>(nullable: false),
                    ChannelCount = table.Column<int>(nullable: false),
                    SamplingFrequency = table.Column<int>(nullable: false),
                    SampleUnit = table.Column<int>(nullable: false),
                    CreatedDate = table.Column<DateTime>(nullable: false),
                    ModifiedDate = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Keyed on Id alone; no unique constraint ties a row to its PathFile, so the
                    // same file can be registered more than once.
                    table.PrimaryKey("PK_EmgRecordings", x => x.Id);
                });

            // Each row points to a recording through RecordingId, but no foreign key backs that
            // link, so deleting a recording row leaves these rows in place. StartIndex and
            // EndIndex are 32-bit while StartTime and EndTime are 64-bit. At 1000 samples per
            // second, an int index runs out after about 24.8 days of samples. Label, Comment and
            // Color may be null here, unlike Color in Trials.
            migrationBuilder.CreateTable(
                name: "EmgTrials",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    RecordingId = table.Column<Guid>(nullable: false),
                    TrialNo = table.Column<int>(nullable: false),
                    UseAsRepeat = table.Column<bool>(nullable: false),
                    ExcludeFromRepeat = table.Column<bool>(nullable: false),
                    Label = table.Column<string>(nullable: true),
                    Comment = table.Column<string>(nullable: true),
                    StartIndex = table.Column<int>(nullable: false),
                    EndIndex = table.Column<int>(nullable: false),
                    StartTime = table.Column<long>(nullable: false),
                    EndTime = table.Column<long>(nullable: false),
                    IsOpen = table.Column<bool>(nullable: false),
                    IsOutlier = table.Column<bool>(nullable: false),
                    SelectOutLier = table.Column<bool>(nullable: false),
                    Color = table.Column<string>(nullable: true),
                    Number_Part = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on Id only; TrialNo is not unique, so two rows with the same
                    // RecordingId may share a trial number.
                    table.PrimaryKey("PK_EmgTrials", x => x.Id);
                });

            // Each row carries FileRecordingId and ItemId, neither enforced by a foreign key, and
            // every measurement column is a required decimal. A row with a missing reading must
            // therefore store some number rather than null. The same measurement column list is
            // repeated in SplittedData_Groups and SplittedData_Trials, so adding or renaming a
            // column here needs the same change there to keep the three layouts identical.
            migrationBuilder.CreateTable(
                name: "LogFileRecordings",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    FileRecordingId = table.Column<Guid>(nullable: false),
                    ItemId = table.Column<Guid>(nullable: false),
                    Count = table.Column<int>(nullable: false),
                    Temperature = table.Column<decimal>(nullable: false),
                    UTCTime = table.Column<DateTime>(nullable: false),
                    LocalTime = table.Column<DateTime>(nullable: false),
                    Bat_VC_X = table.Column<decimal>(nullable: false),
                    Bat_VC_Y = table.Column<decimal>(nullable: false),
                    Bat_VC_Z = table.Column<decimal>(nullable: false),
                    Bat_DC_X = table.Column<decimal>(nullable: false),
                    Bat_DC_Y = table.Column<decimal>(nullable: false),
                    Bat_DC_Z = table.Column<decimal>(nullable: false),
                    IC_X = table.Column<decimal>(nullable: false),
                    IC_Y = table.Column<decimal>(nullable: false),
                    IC_Z = table.Column<decimal>(nullable: false),
                    Cap_VV_X = table.Column<decimal>(nullable: false),
                    Cap_VV_Y = table.Column<decimal>(nullable: false),
                    Cap_VV_Z = table.Column<decimal>(nullable: false),
                    Cap_VV_Ch = table.Column<decimal>(nullable: false),
                    Cap_VIO_X = table.Column<decimal>(nullable: false),
                    Cap_VIO_Y = table.Column<decimal>(nullable: false),
                    Cap_VIO_Z = table.Column<decimal>(nullable: false),
                    Cap_VIO_Ch = table.Column<decimal>(nullable: false),
                    Cap_VO_X = table.Column<decimal>(nullable: false),
                    Cap_VO_Y = table.Column<decimal>(nullable: false),
                    Cap_VO_Z = table.Column<decimal>(nullable: false),
                    Cap_VO_Ch = table.Column<decimal>(nullable: false),
                    Cap_RS_X = table.Column<decimal>(nullable: false),
                    Cap_RS_Y = table.Column<decimal>(nullable: false),
                    Cap_RS_Z = table.Column<decimal>(nullable: false),
                    Cap_RS_Ch = table.Column<decimal>(nullable: false),
                    Cap_SI_X = table.Column<decimal>(nullable: false),
                    Cap_SI_Y = table.Column<decimal>(nullable: false),
                    Cap_SI_Z = table.Column<decimal>(nullable: false),
                    Cap_SI_Ch = table.Column<decimal>(nullable: false),
                    Cap_VI_X = table.Column<decimal>(nullable: false),
                    Cap_VI_Y = table.Column<decimal>(nullable: false),
                    Cap_VI_Z = table.Column<decimal>(nullable: false),
                    Cap_VI_Ch = table.Column<decimal>(nullable: false),
                    Cap_VIO_V2 = table.Column<decimal>(nullable: false),
                    Cap_VIO_Ch_V2 = table.Column<decimal>(nullable: false),
                    Cap_RS_V2 = table.Column<decimal>(nullable: false),
                    Cap_RS_Ch_V2 = table.Column<decimal>(nullable: false),
                    Spare_X = table.Column<decimal>(nullable: false),
                    Spare_Y = table.Column<decimal>(nullable: false),
                    Spare_Z = table.Column<decimal>(nullable: false),
                    Spare_ch = table.Column<decimal>(nullable: false),
                    Ecg = table.Column<decimal>(nullable: false),
                    Resp = table.Column<decimal>(nullable: false),
                    EMG = table.Column<decimal>(nullable: false),
                    EEG = table.Column<decimal>(nullable: false),
                    Bat2_IZ = table.Column<decimal>(nullable: false),
                    Bat2_DZ = table.Column<decimal>(nullable: false),
                    Pico_M = table.Column<decimal>(nullable: false),
                    ISqrt_IT = table.Column<decimal>(nullable: false),
                    Pico_P = table.Column<decimal>(nullable: false),
                    PicoT = table.Column<decimal>(nullable: false),
                    ColumnRalralin19 = table.Column<decimal>(nullable: false),
                    ColumnRalralin20 = table.Column<decimal>(nullable: false),
                    ColumnRalralin21 = table.Column<decimal>(nullable: false),
                    ColumnRalralin22 = table.Column<decimal>(nullable: false),
                    ColumnRalralin23 = table.Column<decimal>(nullable: false),
                    ColumnRalralin24 = table.Column<decimal>(nullable: false),
                    ColumnRalralin25 = table.Column<decimal>(nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key, and this migration creates no index on FileRecordingId
                    // or ItemId, so queries filtering on those columns are not backed by an index.
                    table.PrimaryKey("PK_LogFileRecordings", x => x.Id);
                });

            // Unlike AnalogDatas, every column here is required, including Description, so saving
            // a project with a null Description fails. DeviceType is text here, while
            // EmgRecordings stores DeviceType as an integer, so the two columns cannot be compared
            // directly in a query.
            migrationBuilder.CreateTable(
                name: "Projects",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    Name = table.Column<string>(nullable: false),
                    Description = table.Column<string>(nullable: false),
                    CreatedOn = table.Column<DateTime>(nullable: false),
                    ModifiedOn = table.Column<DateTime>(nullable: false),
                    DeviceType = table.Column<string>(nullable: false),
                    SamplingFrequency = table.Column<int>(nullable: false),
                    WorkspaceType = table.Column<string>(nullable: false),
                    AnalysFileLocation = table.Column<string>(nullable: false),
                    ProjectPath = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by Id; Name is not unique, so two projects may share a name.
                    table.PrimaryKey("PK_Projects", x => x.Id);
                });

            // Rows are linked to a project by ProjectId without a foreign key. RowType and
            // SampleNumber are required text. EventData, RawData and the summary and block columns
            // are nullable text, so a row can exist with only its numeric settings filled. Minimum
            // and Maximum are doubles, and StartTime and EndTime are 64-bit, like the trial
            // tables.
            migrationBuilder.CreateTable(
                name: "ResultOfAnalyses",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    ProjectId = table.Column<Guid>(nullable: false),
                    RowType = table.Column<string>(nullable: false),
                    SampleNumber = table.Column<string>(nullable: false),
                    Category = table.Column<string>(nullable: true),
                    Columns = table.Column<string>(nullable: true),
                    MethodType = table.Column<int>(nullable: false),
                    EventData = table.Column<string>(nullable: true),
                    RawData = table.Column<string>(nullable: true),
                    AVBlock = table.Column<string>(nullable: true),
                    TrialSummary = table.Column<string>(nullable: true),
                    GroupTrialdata = table.Column<string>(nullable: true),
                    GroupTrialSummary = table.Column<string>(nullable: true),
                    GroupAVBlock = table.Column<string>(nullable: true),
                    Performance = table.Column<int>(nullable: false),
                    SampleRateASN = table.Column<int>(nullable: false),
                    Trialno = table.Column<int>(nullable: false),
                    AsVector = table.Column<int>(nullable: false),
                    DataFile = table.Column<string>(nullable: true),
                    GraphType = table.Column<string>(nullable: true),
                    RepeatNo = table.Column<int>(nullable: false),
                    Offset = table.Column<int>(nullable: false),
                    Overlap = table.Column<int>(nullable: false),
                    StartTime = table.Column<long>(nullable: false),
                    EndTime = table.Column<long>(nullable: false),
                    SampleRate = table.Column<int>(nullable: false),
                    Minimum = table.Column<double>(nullable: false),
                    Maximum = table.Column<double>(nullable: false),
                    CreatedDate = table.Column<DateTime>(nullable: false),
                    ModifiedDate = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key, so nothing stops several rows sharing the same ProjectId,
                    // MethodType and Trialno.
                    table.PrimaryKey("PK_ResultOfAnalyses", x => x.Id);
                });

            // Pairs a ProjectId with a RecordingFileId under its own Guid Id instead of a
            // composite key. Inserting the same project and recording pair twice therefore
            // produces two rows; the table itself does not reject the duplicate.
            migrationBuilder.CreateTable(
                name: "SelectedRecordingProjects",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    ProjectId = table.Column<Guid>(nullable: false),
                    RecordingFileId = table.Column<Guid>(nullable: false),
                    Date = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on the separate Id only; removing a Projects row does not remove
                    // matching rows here, since no foreign key links the tables.
                    table.PrimaryKey("PK_SelectedRecordingProjects", x => x.Id);
                });

            // Uses the LogFileRecordings layout, but replaces FileRecordingId with
            // LogFileRecordingId and adds TrialId beside ItemId. The three ids are independent
            // required Guids, and the schema does not check that any referenced row exists.
            migrationBuilder.CreateTable(
                name: "SplittedData_Groups",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    LogFileRecordingId = table.Column<Guid>(nullable: false),
                    TrialId = table.Column<Guid>(nullable: false),
                    ItemId = table.Column<Guid>(nullable: false),
                    Count = table.Column<int>(nullable: false),
                    Temperature = table.Column<decimal>(nullable: false),
                    UTCTime = table.Column<DateTime>(nullable: false),
                    LocalTime = table.Column<DateTime>(nullable: false),
                    Bat_VC_X = table.Column<decimal>(nullable: false),
                    Bat_VC_Y = table.Column<decimal>(nullable: false),
                    Bat_VC_Z = table.Column<decimal>(nullable: false),
                    Bat_DC_X = table.Column<decimal>(nullable: false),
                    Bat_DC_Y = table.Column<decimal>(nullable: false),
                    Bat_DC_Z = table.Column<decimal>(nullable: false),
                    IC_X = table.Column<decimal>(nullable: false),
                    IC_Y = table.Column<decimal>(nullable: false),
                    IC_Z = table.Column<decimal>(nullable: false),
                    Cap_VV_X = table.Column<decimal>(nullable: false),
                    Cap_VV_Y = table.Column<decimal>(nullable: false),
                    Cap_VV_Z = table.Column<decimal>(nullable: false),
                    Cap_VV_Ch = table.Column<decimal>(nullable: false),
                    Cap_VIO_X = table.Column<decimal>(nullable: false),
                    Cap_VIO_Y = table.Column<decimal>(nullable: false),
                    Cap_VIO_Z = table.Column<decimal>(nullable: false),
                    Cap_VIO_Ch = table.Column<decimal>(nullable: false),
                    Cap_VO_X = table.Column<decimal>(nullable: false),
                    Cap_VO_Y = table.Column<decimal>(nullable: false),
                    Cap_VO_Z = table.Column<decimal>(nullable: false),
                    Cap_VO_Ch = table.Column<decimal>(nullable: false),
                    Cap_RS_X = table.Column<decimal>(nullable: false),
                    Cap_RS_Y = table.Column<decimal>(nullable: false),
                    Cap_RS_Z = table.Column<decimal>(nullable: false),
                    Cap_RS_Ch = table.Column<decimal>(nullable: false),
                    Cap_SI_X = table.Column<decimal>(nullable: false),
                    Cap_SI_Y = table.Column<decimal>(nullable: false),
                    Cap_SI_Z = table.Column<decimal>(nullable: false),
                    Cap_SI_Ch = table.Column<decimal>(nullable: false),
                    Cap_VI_X = table.Column<decimal>(nullable: false),
                    Cap_VI_Y = table.Column<decimal>(nullable: false),
                    Cap_VI_Z = table.Column<decimal>(nullable: false),
                    Cap_VI_Ch = table.Column<decimal>(nullable: false),
                    Cap_VIO_V2 = table.Column<decimal>(nullable: false),
                    Cap_VIO_Ch_V2 = table.Column<decimal>(nullable: false),
                    Cap_RS_V2 = table.Column<decimal>(nullable: false),
                    Cap_RS_Ch_V2 = table.Column<decimal>(nullable: false),
                    Spare_X = table.Column<decimal>(nullable: false),
                    Spare_Y = table.Column<decimal>(nullable: false),
                    Spare_Z = table.Column<decimal>(nullable: false),
                    Spare_ch = table.Column<decimal>(nullable: false),
                    Ecg = table.Column<decimal>(nullable: false),
                    Resp = table.Column<decimal>(nullable: false),
                    EMG = table.Column<decimal>(nullable: false),
                    EEG = table.Column<decimal>(nullable: false),
                    Bat2_IZ = table.Column<decimal>(nullable: false),
                    Bat2_DZ = table.Column<decimal>(nullable: false),
                    Pico_M = table.Column<decimal>(nullable: false),
                    ISqrt_IT = table.Column<decimal>(nullable: false),
                    Pico_P = table.Column<decimal>(nullable: false),
                    PicoT = table.Column<decimal>(nullable: false),
                    ColumnRalralin19 = table.Column<decimal>(nullable: false),
                    ColumnRalralin20 = table.Column<decimal>(nullable: false),
                    ColumnRalralin21 = table.Column<decimal>(nullable: false),
                    ColumnRalralin22 = table.Column<decimal>(nullable: false),
                    ColumnRalralin23 = table.Column<decimal>(nullable: false),
                    ColumnRalralin24 = table.Column<decimal>(nullable: false),
                    ColumnRalralin25 = table.Column<decimal>(nullable: false)
                },
                constraints: table =>
                {
                    // Id is the key. The table keeps no order for rows sharing a TrialId, so a
                    // reader that needs a fixed order must add an ORDER BY.
                    table.PrimaryKey("PK_SplittedData_Groups", x => x.Id);
                });

            // Has the same columns and types as SplittedData_Groups; only the table name differs.
            // A column change in a later migration must be applied to this table,
            // SplittedData_Groups and LogFileRecordings alike.
            migrationBuilder.CreateTable(
                name: "SplittedData_Trials",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    LogFileRecordingId = table.Column<Guid>(nullable: false),
                    TrialId = table.Column<Guid>(nullable: false),
                    ItemId = table.Column<Guid>(nullable: false),
                    Count = table.Column<int>(nullable: false),
                    Temperature = table.Column<decimal>(nullable: false),
                    UTCTime = table.Column<DateTime>(nullable: false),
                    LocalTime = table.Column<DateTime>(nullable: false),
                    Bat_VC_X = table.Column<decimal>(nullable: false),
                    Bat_VC_Y = table.Column<decimal>(nullable: false),
                    Bat_VC_Z = table.Column<decimal>(nullable: false),
                    Bat_DC_X = table.Column<decimal>(nullable: false),
                    Bat_DC_Y = table.Column<decimal>(nullable: false),
                    Bat_DC_Z = table.Column<decimal>(nullable: false),
                    IC_X = table.Column<decimal>(nullable: false),
                    IC_Y = table.Column<decimal>(nullable: false),
                    IC_Z = table.Column<decimal>(nullable: false),
                    Cap_VV_X = table.Column<decimal>(nullable: false),
                    Cap_VV_Y = table.Column<decimal>(nullable: false),
                    Cap_VV_Z = table.Column<decimal>(nullable: false),
                    Cap_VV_Ch = table.Column<decimal>(nullable: false),
                    Cap_VIO_X = table.Column<decimal>(nullable: false),
                    Cap_VIO_Y = table.Column<decimal>(nullable: false),
                    Cap_VIO_Z = table.Column<decimal>(nullable: false),
                    Cap_VIO_Ch = table.Column<decimal>(nullable: false),
                    Cap_VO_X = table.Column<decimal>(nullable: false),
                    Cap_VO_Y = table.Column<decimal>(nullable: false),
                    Cap_VO_Z = table.Column<decimal>(nullable: false),
                    Cap_VO_Ch = table.Column<decimal>(nullable: false),
                    Cap_RS_X = table.Column<decimal>(nullable: false),
                    Cap_RS_Y = table.Column<decimal>(nullable: false),
                    Cap_RS_Z = table.Column<decimal>(nullable: false),
                    Cap_RS_Ch = table.Column<decimal>(nullable: false),
                    Cap_SI_X = table.Column<decimal>(nullable: false),
                    Cap_SI_Y = table.Column<decimal>(nullable: false),
                    Cap_SI_Z = table.Column<decimal>(nullable: false),
                    Cap_SI_Ch = table.Column<decimal>(nullable: false),
                    Cap_VI_X = table.Column<decimal>(nullable: false),
                    Cap_VI_Y = table.Column<decimal>(nullable: false),
                    Cap_VI_Z = table.Column<decimal>(nullable: false),
                    Cap_VI_Ch = table.Column<decimal>(nullable: false),
                    Cap_VIO_V2 = table.Column<decimal>(nullable: false),
                    Cap_VIO_Ch_V2 = table.Column<decimal>(nullable: false),
                    Cap_RS_V2 = table.Column<decimal>(nullable: false),
                    Cap_RS_Ch_V2 = table.Column<decimal>(nullable: false),
                    Spare_X = table.Column<decimal>(nullable: false),
                    Spare_Y = table.Column<decimal>(nullable: false),
                    Spare_Z = table.Column<decimal>(nullable: false),
                    Spare_ch = table.Column<decimal>(nullable: false),
                    Ecg = table.Column<decimal>(nullable: false),
                    Resp = table.Column<decimal>(nullable: false),
                    EMG = table.Column<decimal>(nullable: false),
                    EEG = table.Column<decimal>(nullable: false),
                    Bat2_IZ = table.Column<decimal>(nullable: false),
                    Bat2_DZ = table.Column<decimal>(nullable: false),
                    Pico_M = table.Column<decimal>(nullable: false),
                    ISqrt_IT = table.Column<decimal>(nullable: false),
                    Pico_P = table.Column<decimal>(nullable: false),
                    PicoT = table.Column<decimal>(nullable: false),
                    ColumnRalralin19 = table.Column<decimal>(nullable: false),
                    ColumnRalralin20 = table.Column<decimal>(nullable: false),
                    ColumnRalralin21 = table.Column<decimal>(nullable: false),
                    ColumnRalralin22 = table.Column<decimal>(nullable: false),
                    ColumnRalralin23 = table.Column<decimal>(nullable: false),
                    ColumnRalralin24 = table.Column<decimal>(nullable: false),
                    ColumnRalralin25 = table.Column<decimal>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key on Id; the same LogFileRecordingId and TrialId pair may appear
                    // in any number of rows.
                    table.PrimaryKey("PK_SplittedData_Trials", x => x.Id);
                });

            // Close to EmgTrials, but it links by RecordingFileId instead of RecordingId, has no
            // IsOutlier column and makes Color required. A row without a color is rejected here
            // even though the same data fits EmgTrials. Label and Comment stay nullable.
            migrationBuilder.CreateTable(
                name: "Trials",
                columns: table => new
                {
                    Id = table.Column<Guid>(nullable: false),
                    RecordingFileId = table.Column<Guid>(nullable: false),
                    TrialNo = table.Column<int>(nullable: false),
                    UseAsRepeat = table.Column<bool>(nullable: false),
                    ExcludeFromRepeat = table.Column<bool>(nullable: false),
                    Label = table.Column<string>(nullable: true),
                    Comment = table.Column<string>(nullable: true),
                    StartIndex = table.Column<int>(nullable: false),
                    EndIndex = table.Column<int>(nullable: false),
                    StartTime = table.Column<long>(nullable: false),
                    EndTime = table.Column<long>(nullable: false),
                    IsOpen = table.Column<bool>(nullable: false),
                    SelectOutLier = table.Column<bool>(nullable: false),
                    Color = table.Column<string>(nullable: false),
                    Number_Part = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Keyed by Id only; no check compares StartIndex with EndIndex, so a row with
                    // StartIndex 500 and EndIndex 100 is accepted.
                    table.PrimaryKey("PK_Trials", x => x.Id);
                });
        }

        /// <summary>
        /// Reverses Up by dropping all ten tables, which deletes every row they hold. Because Up
        /// declared no foreign keys, the drops can run in creation order without one table blocking
        /// another.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The name must match the one passed to CreateTable in Up exactly, or the drop fails
            // because SQLite finds no such table.
            migrationBuilder.DropTable(
                name: "AnalogDatas");

            // EmgRecordings goes before EmgTrials even though trial rows hold RecordingId values;
            // without a foreign key, SQLite lets this order through.
            migrationBuilder.DropTable(
                name: "EmgRecordings");

            migrationBuilder.DropTable(
                name: "EmgTrials");

            // Dropping this table discards all its measurement rows as well.
            migrationBuilder.DropTable(
                name: "LogFileRecordings");

            // Projects is dropped before ResultOfAnalyses and SelectedRecordingProjects, which
            // hold ProjectId values; this works because those columns carry no foreign key.
            migrationBuilder.DropTable(
                name: "Projects");

            migrationBuilder.DropTable(
                name: "ResultOfAnalyses");

            migrationBuilder.DropTable(
                name: "SelectedRecordingProjects");

            // SplittedData_Groups and SplittedData_Trials are dropped separately because Up
            // created them as two distinct tables despite their identical columns.
            migrationBuilder.DropTable(
                name: "SplittedData_Groups");

            migrationBuilder.DropTable(
                name: "SplittedData_Trials");

            // Trials is dropped last, matching its place at the end of Up; with no constraints
            // between tables, moving it elsewhere in this list would also work.
            migrationBuilder.DropTable(
                name: "Trials");
        }
    }
}
