#pragma warning disable 1591

namespace Ralralin.Migrations.PostgreSQLMigrations
{
    using System;
    using Microsoft.EntityFrameworkCore.Migrations;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
    using Ralralin.DB;

    [DbContext(typeof(AppDbContextNpgSQL))]
    [Migration("20200929155329_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EF Core calls Up when this migration is applied to a database that has none of these
        /// tables. The operations run in the listed order, so each CreateTable that declares a
        /// foreign key must come after the table it points at; moving one above its principal would
        /// make the ALTER/CREATE on PostgreSQL fail for an unknown table. The CreateIndex calls
        /// come last because they name tables that must already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Integer key without an identity annotation, so PostgreSQL generates nothing here:
            // every insert must carry its own ID, and reusing an ID fails the primary key.
            // Testsystemkonfiguration_ID and Reihenfolgepruefung are plain required ints with no
            // foreign key, so the database accepts any value for them.
            migrationBuilder.CreateTable(
                name: "BM_Anferderungsklasse",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    IsIgnoriert = table.Column<bool>(nullable: false),
                    IstReihnenfolgeGeprueft = table.Column<bool>(nullable: false),
                    Testsystemkonfiguration_ID = table.Column<int>(nullable: false),
                    Reihenfolgepruefung = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Primary key names follow the pattern "PK_" plus the table name; a later
                    // migration that drops or renames one of these keys has to use exactly this
                    // string.
                    table.PrimaryKey("PK_BM_Anferderungsklasse", x => x.ID);
                });

            // Rows combine three required int columns and one nullable int. None of them has a
            // foreign key in this migration, so the database checks only the uniqueness rules
            // declared in the constraints block, not whether the IDs exist anywhere else.
            migrationBuilder.CreateTable(
                name: "BM_AngeforderteKlassen",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    IsIgnoriert = table.Column<bool>(nullable: false),
                    Anzahlprobanden = table.Column<int>(nullable: false),
                    Prüfmit_ID = table.Column<int>(nullable: false),
                    ProbandenKlasse_ID = table.Column<int>(nullable: false),
                    Testkonfiguration_ID = table.Column<int>(nullable: false),
                    Testkonfiguration_Testsystemkonfiguration_ID = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_AngeforderteKlassen", x => x.ID);
                    // Unique constraint on the same single column as the primary key. PostgreSQL
                    // backs each unique constraint with its own unique index, so an insert or key
                    // update on ID maintains two indexes here, and a duplicate ID is rejected by
                    // both.
                    table.UniqueConstraint("AK_BM_AngeforderteKlassen_ID", x => x.ID);
                    // A given ProbandenKlasse_ID may appear at most once per Testkonfiguration_ID.
                    // Example: inserting (ProbandenKlasse_ID 3, Testkonfiguration_ID 7) twice
                    // fails on the second row, while (3, 8) or (4, 7) is accepted.
                    table.UniqueConstraint("AK_BM_AngeforderteKlassen_ProbandenKlasse_ID_Testkonfiguration_ID", x => new { x.ProbandenKlasse_ID, x.Testkonfiguration_ID });
                    // Within one Testkonfiguration_ID each Prüfmit_ID may appear only once.
                    // Example: (Testkonfiguration_ID 7, Prüfmit_ID 2) followed by (7, 4) is
                    // accepted, a second (7, 2) is rejected. Combined with the ProbandenKlasse_ID
                    // pair rule, two rows for the same Testkonfiguration_ID must differ in both
                    // ProbandenKlasse_ID and Prüfmit_ID.
                    table.UniqueConstraint("AK_BM_AngeforderteKlassen_Testkonfiguration_ID_Prüfmit_ID", x => new { x.Testkonfiguration_ID, x.Prüfmit_ID });
                    // The first column is nullable, and PostgreSQL treats NULLs as distinct in
                    // unique constraints, so rows whose
                    // Testkonfiguration_Testsystemkonfiguration_ID is null never clash here.
                    // Because the ProbandenKlasse_ID/Testkonfiguration_ID pair is already unique,
                    // no two rows can match on all three columns either way. The "~" ending marks
                    // a name shortened to PostgreSQL's 63-byte identifier limit; later migrations
                    // must use it verbatim.
                    table.UniqueConstraint("AK_BM_AngeforderteKlassen_Testkonfiguration_Testsystemkonfiguratio~", x => new { x.Testkonfiguration_Testsystemkonfiguration_ID, x.Testkonfiguration_ID, x.ProbandenKlasse_ID });
                });

            // String-keyed table; BenutzerListeID is limited to 128 characters, so PostgreSQL
            // rejects a longer value on insert. The link table
            // BM_Versuchskombination_BM_Benutzerliste references this key.
            migrationBuilder.CreateTable(
                name: "BM_Benutzerliste",
                columns: table => new
                {
                    BenutzerListeID = table.Column<string>(maxLength: 128, nullable: false),
                    LetztesAenderung = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // Keys are compared as strings with PostgreSQL's ordinary equality, so two IDs
                    // that differ only in letter case are two separate rows, and the link table
                    // must match the case exactly.
                    table.PrimaryKey("PK_BM_Benutzerliste", x => x.BenutzerListeID);
                });

            // Holds nothing but its long key, which the database generates, so a row can be
            // inserted without supplying any value.
            migrationBuilder.CreateTable(
                name: "BM_Fehlercodeliste",
                columns: table => new
                {
                    Fehlercodeliste_ID = table.Column<long>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn)
                },
                constraints: table =>
                {
                    // The identity column is also the primary key, so generated values double as
                    // row identifiers for any code that stores them.
                    table.PrimaryKey("PK_BM_Fehlercodeliste", x => x.Fehlercodeliste_ID);
                });

            // Guid-keyed camera system settings. The key has no default, so the application must
            // create the Guid before inserting. All other columns are NOT NULL with no column
            // defaults, so a hand-written SQL insert must list every one of them.
            migrationBuilder.CreateTable(
                name: "BM_Kamerasystemkonfiguration",
                columns: table => new
                {
                    KamerasystemkonfigurationID = table.Column<Guid>(nullable: false),
                    NO_SYNC_OUT = table.Column<bool>(nullable: false),
                    Rate = table.Column<double>(nullable: false),
                    ResolutionHeight = table.Column<int>(nullable: false),
                    ResolutionWidth = table.Column<int>(nullable: false),
                    Standbymode = table.Column<bool>(nullable: false),
                    TriggerIn = table.Column<bool>(nullable: false),
                    Trigger_Present = table.Column<bool>(nullable: false),
                    UseStrobeSyncOut = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // Principal key for BM_Kamerasystemkonfiguration_Kameras, whose optional
                    // Kamerasystemkonfiguration_ID points here.
                    table.PrimaryKey("PK_BM_Kamerasystemkonfiguration", x => x.KamerasystemkonfigurationID);
                });

            // Guid-keyed coordinate system. BM_KoordinatensystemAxes references it through an
            // optional column and BM_Sensorkoordinaten through a required one. Description and
            // Name may be null.
            migrationBuilder.CreateTable(
                name: "BM_KoordinatenSystem",
                columns: table => new
                {
                    GUID = table.Column<Guid>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    IsMain = table.Column<bool>(nullable: false),
                    Name = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // The Guid key is supplied by the application; there is no database default
                    // for GUID.
                    table.PrimaryKey("PK_BM_KoordinatenSystem", x => x.GUID);
                });

            // Text-keyed table: the key has no maxLength, so it maps to an unbounded text column.
            // The many *_ID string columns here carry no foreign keys, so the database stores
            // whatever text they receive. Three tables reference this key through optional
            // Kraftmessplattformkonfiguration_Id_ID columns: BM_Componentconvartionfactor,
            // BM_Kraftmessplattformkonfiguration_Cablelengths and
            // BM_Kraftmessplattformkonfiguration_Calibrationplateform.
            migrationBuilder.CreateTable(
                name: "BM_Kraftmessplattformkonfiguration",
                columns: table => new
                {
                    Kraftmessplattformkonfiguration_Id = table.Column<string>(nullable: false),
                    Konfiguration_ID = table.Column<string>(nullable: true),
                    MaxLaenge = table.Column<double>(nullable: false),
                    MinLaenge = table.Column<double>(nullable: false),
                    NKFM_ID = table.Column<string>(nullable: true),
                    PlattformPosition = table.Column<string>(nullable: true),
                    Stromverbindung_ID = table.Column<string>(nullable: true),
                    SyncverbindungIn_ID = table.Column<string>(nullable: true),
                    SyncverbindungOut_ID = table.Column<string>(nullable: true),
                    Testsystemkonfiguration_ID = table.Column<string>(nullable: true),
                    Verstaerkungsfaktor = table.Column<string>(nullable: true),
                    Zugangsdaten_ID = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Principal key for three dependent tables; with Restrict on each, a row here
                    // cannot be deleted while any of them still holds its
                    // Kraftmessplattformkonfiguration_Id.
                    table.PrimaryKey("PK_BM_Kraftmessplattformkonfiguration", x => x.Kraftmessplattformkonfiguration_Id);
                });

            // Integer key without identity, so callers choose the ID. Four link tables point at
            // BM_Leveldata.ID: BM_BM_Leveldata2_Travektors,
            // BM_Leveldata2_Sensorkoordinaten_BM_Leveldata, BM_Leveldata2_Kameracalibrationsdatei
            // and BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata.
            migrationBuilder.CreateTable(
                name: "BM_Leveldata",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    DataBlobDirectory = table.Column<string>(nullable: true),
                    Erstelldatum = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Leveldata", x => x.ID);
                });

            // License records keyed by a caller-supplied long. DateWhenAdded is the only nullable
            // date; all flags, counts and the two license strings are required, so an insert
            // without LizensApplicationID or LizensCode fails with a NOT NULL violation.
            migrationBuilder.CreateTable(
                name: "BM_Lizenzeliste",
                columns: table => new
                {
                    LizenzListeID = table.Column<long>(nullable: false),
                    DateToAdd = table.Column<DateTime>(nullable: false),
                    DateWhenAdded = table.Column<DateTime>(nullable: true),
                    EndDate = table.Column<DateTime>(nullable: false),
                    Gültigkeitsdauer = table.Column<DateTime>(nullable: false),
                    IsAdded = table.Column<bool>(nullable: false),
                    IsDeleted = table.Column<bool>(nullable: false),
                    IsValid = table.Column<bool>(nullable: false),
                    IstLizenz = table.Column<bool>(nullable: false),
                    LizensApplicationID = table.Column<string>(nullable: false),
                    LizensCode = table.Column<string>(nullable: false),
                    Lizensanzahl = table.Column<int>(nullable: false),
                    Lizensnehmer = table.Column<int>(nullable: false),
                    LizenZeitraum = table.Column<int>(nullable: false),
                    ProjektpauschaleBool = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // The long key has no identity annotation, unlike BM_Fehlercodeliste, so the
                    // application must assign LizenzListeID itself.
                    table.PrimaryKey("PK_BM_Lizenzeliste", x => x.LizenzListeID);
                });

            // Integer-keyed file record with two optional address strings and an optional
            // directory string. BM_LSL3Datei_Testkonfigurationen links rows here to
            // BM_Testkonfiguration.
            migrationBuilder.CreateTable(
                name: "BM_LSL3Datei",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    DataBlobDirectory = table.Column<string>(nullable: true),
                    Erstelldatum = table.Column<DateTime>(nullable: false),
                    LSLFileAdress = table.Column<string>(nullable: true),
                    XDBFileAdress = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_LSL3Datei", x => x.ID);
                });

            // Integer key supplied by the caller, plus two required timestamps. Referenced by
            // BM_ReflektiveFussmarkenposition and by the SetupDataLevel2ID column of
            // BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata.
            migrationBuilder.CreateTable(
                name: "BM_Pruefgegenstandskonfiguration",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    Erstellungstimestamp = table.Column<DateTime>(nullable: false),
                    GeandertesDatum = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Pruefgegenstandskonfiguration", x => x.ID);
                });

            // Integer-keyed table. BearbeitendenBenutzerID, Testsystemkonfiguration_Id,
            // UsedSkeleton_ID and VersuchskombinationId are required ints without foreign keys, so
            // their values are not checked against other tables.
            migrationBuilder.CreateTable(
                name: "BM_Pruefung",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    BearbeitendenBenutzerID = table.Column<int>(nullable: false),
                    ErstelltTimeStamp = table.Column<DateTime>(nullable: false),
                    Hasadministrativdata = table.Column<bool>(nullable: false),
                    HasmedicalData = table.Column<bool>(nullable: false),
                    HasmetaData = table.Column<bool>(nullable: false),
                    PruefungName = table.Column<string>(nullable: true),
                    Testsystemkonfiguration_Id = table.Column<int>(nullable: false),
                    UsedSkeleton_ID = table.Column<int>(nullable: false),
                    VersuchskombinationId = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Principal key for BM_MusterbildFiles and BM_Pruefung_Sprachversion; with
                    // Restrict, a row cannot be deleted while either table still refers to it.
                    table.PrimaryKey("PK_BM_Pruefung", x => x.ID);
                });

            // No surrogate key: a row is identified by the person's names, birth date, height and
            // weight, as the composite primary key shows.
            migrationBuilder.CreateTable(
                name: "BM_Session",
                columns: table => new
                {
                    Alter = table.Column<int>(nullable: false),
                    GeburtsDatum = table.Column<DateTime>(nullable: false),
                    GewichtKg = table.Column<double>(nullable: false),
                    GroeßeCm = table.Column<double>(nullable: false),
                    Hasadministrativdata = table.Column<bool>(nullable: false),
                    HasmedicalData = table.Column<bool>(nullable: false),
                    HasmetaData = table.Column<bool>(nullable: false),
                    IsSessionFilled = table.Column<bool>(nullable: false),
                    IsSessionVerified = table.Column<bool>(nullable: false),
                    Nachname = table.Column<string>(nullable: true),
                    Notizen = table.Column<string>(nullable: true),
                    Vorname = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // PostgreSQL forces every primary key column to NOT NULL, so Vorname and
                    // Nachname must be given even though their columns are declared nullable. The
                    // doubles are compared exactly: two rows identical except for GroeßeCm 180.0
                    // versus 180.5 are separate sessions. Changing any of the five values changes
                    // the row's identity.
                    table.PrimaryKey("PK_BM_Session", x => new { x.Vorname, x.Nachname, x.GeburtsDatum, x.GroeßeCm, x.GewichtKg });
                });

            // Integer-keyed set of six required language flags; BM_Pruefung_Sprachversion links
            // rows here to BM_Pruefung.
            migrationBuilder.CreateTable(
                name: "BM_Sprachversion",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    IsDESelected = table.Column<bool>(nullable: false),
                    IsENSelected = table.Column<bool>(nullable: false),
                    IsFRSelected = table.Column<bool>(nullable: false),
                    IsJPSelected = table.Column<bool>(nullable: false),
                    IsPTSelected = table.Column<bool>(nullable: false),
                    iSSPSelected = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Sprachversion", x => x.ID);
                    // Second unique constraint over the primary key column; it adds another unique
                    // index, and a duplicate ID fails on both.
                    table.UniqueConstraint("AK_BM_Sprachversion_ID", x => x.ID);
                });

            // Integer key supplied by the caller. Testsystemkonfiguration_ID and Wurfläche_ID are
            // nullable and carry no foreign key in this table. Referenced by
            // BM_LSL3Datei_Testkonfigurationen and
            // BM_Testkonfiguration_Kraftmessplattformkonfiguration.
            migrationBuilder.CreateTable(
                name: "BM_Testkonfiguration",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    FreigegebenAus_ID = table.Column<int>(nullable: false),
                    GeändertesDatum = table.Column<DateTime>(nullable: false),
                    Kommentiert = table.Column<bool>(nullable: false),
                    LetzteVerarbeitung = table.Column<DateTime>(nullable: false),
                    NachVersucheVorhanden = table.Column<bool>(nullable: false),
                    RunsRepeated = table.Column<bool>(nullable: false),
                    Testsystemkonfiguration_ID = table.Column<int>(nullable: true),
                    VonVersucheVorhanden = table.Column<bool>(nullable: false),
                    Wurfläche_ID = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Testkonfiguration", x => x.ID);
                    table.UniqueConstraint("AK_BM_Testkonfiguration_ID", x => x.ID);
                    // Because ID alone is already unique, the (Testsystemkonfiguration_ID, ID)
                    // pair can never repeat. With a nullable first column, PostgreSQL treats rows
                    // holding null there as distinct, so they never clash under this constraint.
                    table.UniqueConstraint("AK_BM_Testkonfiguration_Testsystemkonfiguration_ID_ID", x => new { x.Testsystemkonfiguration_ID, x.ID });
                });

            // Integer-keyed system configuration. Formkonfiguration_ID and Grundkonfiguration_ID
            // are required ints with no foreign key. BM_Messtechnikkonfigurationen references this
            // table's ID through its required Testsystemkonfiguration_ID.
            migrationBuilder.CreateTable(
                name: "BM_Testsystemkonfiguration",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    Description = table.Column<string>(nullable: true),
                    Formkonfiguration_ID = table.Column<int>(nullable: false),
                    Grundkonfiguration_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Testsystemkonfiguration", x => x.ID);
                    // Alternate key on the primary key column, backed by its own unique index.
                    table.UniqueConstraint("AK_BM_Testsystemkonfiguration_ID", x => x.ID);
                });

            // Integer-keyed environment settings with four required doubles. BM_Umgebungsbedingung
            // rows point here through their optional Configuration_ID.
            migrationBuilder.CreateTable(
                name: "BM_Umgebungskonfiguration",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    Höhe = table.Column<double>(nullable: false),
                    Luftdruck = table.Column<double>(nullable: false),
                    Luftfeuchte = table.Column<double>(nullable: false),
                    Temperatur = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Umgebungskonfiguration", x => x.ID);
                });

            // Integer-keyed table with only a creation time. Three link tables reference
            // BM_Versuchsanordnung.ID: BM_Versuchsanordnung_BM_Pruefgegenstand,
            // BM_Versuchskombination_BM_Versuchsanordnung and
            // BM_Pruefgegenstand_Versuchsanordnung.
            migrationBuilder.CreateTable(
                name: "BM_Versuchsanordnung",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    ErstelltZeitpunkt = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Versuchsanordnung", x => x.ID);
                });

            // Integer-keyed table with one required timestamp. It is the principal for the link
            // tables to BM_Versuchsanordnung and BM_Benutzerliste.
            migrationBuilder.CreateTable(
                name: "BM_Versuchskombination",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    ErstelztTimeStamp = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Versuchskombination", x => x.ID);
                });

            // Integer key supplied by the caller. BM_Wurfobjektkonfiguration_BM_Wurfobjekt uses
            // this same ID as its own key, which makes the pair one-to-one.
            migrationBuilder.CreateTable(
                name: "BM_Wurfobjektkonfiguration",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    AngelegtesDatum = table.Column<DateTime>(nullable: false),
                    GeändertesDatum = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Wurfobjektkonfiguration", x => x.ID);
                    // Unique constraint on the key column; PostgreSQL keeps a separate unique
                    // index for it next to the primary key index.
                    table.UniqueConstraint("AK_BM_Wurfobjektkonfiguration_ID", x => x.ID);
                });

            // Per-camera rows of a camera system. GeraeteId is required text.
            // Kamerasystemkonfiguration_ID is optional: a null leaves the camera without an owning
            // configuration and is not checked by the foreign key.
            migrationBuilder.CreateTable(
                name: "BM_Kamerasystemkonfiguration_Kameras",
                columns: table => new
                {
                    Kamerasystemkonfiguration_Kameras_ID = table.Column<Guid>(nullable: false),
                    GeraeteId = table.Column<string>(nullable: false),
                    Kamerasystemkonfiguration_ID = table.Column<Guid>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Kamerasystemkonfiguration_Kameras", x => x.Kamerasystemkonfiguration_Kameras_ID);
                    // Restrict means deleting or re-keying a BM_Kamerasystemkonfiguration row
                    // fails while any camera still holds its ID. The dependent column gets its own
                    // index later in Up, which PostgreSQL does not create for foreign keys
                    // automatically.
                    table.ForeignKey(
                        name: "FK_BM_Kamerasystemkonfiguration_Kameras_BM_Kamerasystemkonfigu~",
                        column: x => x.Kamerasystemkonfiguration_ID,
                        principalTable: "BM_Kamerasystemkonfiguration",
                        principalColumn: "KamerasystemkonfigurationID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Axis definitions keyed by their own Guid. Axis, VonwoAusgehendDieKoordinatendort and
            // Wohinzeigen are required ints, and the remaining values are required doubles.
            migrationBuilder.CreateTable(
                name: "BM_KoordinatensystemAxes",
                columns: table => new
                {
                    GUID = table.Column<Guid>(nullable: false),
                    Axis = table.Column<int>(nullable: false),
                    KoordinatenSystemGuid = table.Column<Guid>(nullable: true),
                    VonwoAusgehendDieKoordinatendort = table.Column<int>(nullable: false),
                    Wohinzeigen = table.Column<int>(nullable: false),
                    Wohinzeigenwert = table.Column<double>(nullable: false),
                    XKoordinatevonSensor = table.Column<double>(nullable: false),
                    YKoordinatevonSensor = table.Column<double>(nullable: false),
                    ZKoordinatevonSensor = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_KoordinatensystemAxes", x => x.GUID);
                    // Optional link: an axis with a null KoordinatenSystemGuid belongs to no
                    // coordinate system. A non-null value must match an existing
                    // BM_KoordinatenSystem.GUID, and Restrict blocks deleting that system while
                    // axes still point at it.
                    table.ForeignKey(
                        name: "FK_BM_KoordinatensystemAxes_BM_KoordinatenSystem_KoordinatenSy~",
                        column: x => x.KoordinatenSystemGuid,
                        principalTable: "BM_KoordinatenSystem",
                        principalColumn: "GUID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed table with a required int Bezeichner. BM_Probandenklasse (via GehörTo_ID)
            // and BM_Pruefzeitfenster (via KonfiguriertInkl_ID) reference its key.
            migrationBuilder.CreateTable(
                name: "BM_Pruefgegenstand",
                columns: table => new
                {
                    PruefgegenstandID = table.Column<Guid>(nullable: false),
                    Bezeichner = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Pruefgegenstand", x => x.PruefgegenstandID);
                    // Bezeichner must be unique besides the Guid key: two rows with different
                    // Guids but Bezeichner 12 both present would violate this constraint, so the
                    // second insert fails.
                    table.UniqueConstraint("AK_BM_Pruefgegenstand_Bezeichner", x => x.Bezeichner);
                });

            // The ID is an identity column (generated by default), so inserts may omit it and
            // receive the next sequence value. Most other columns are required ints, dates and
            // bools. The two Probandenmodelgroup IDs and GehörTo_ID are the only nullable
            // non-string columns.
            migrationBuilder.CreateTable(
                name: "BM_Probandenklasse",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Actions_ID = table.Column<int>(nullable: false),
                    AnzahlAnfV = table.Column<int>(nullable: false),
                    Anzahldrops = table.Column<int>(nullable: false),
                    Anzahlgültigruns = table.Column<int>(nullable: false),
                    Anzahlleak = table.Column<int>(nullable: false),
                    Anzahlopen = table.Column<int>(nullable: false),
                    Anzahlructions = table.Column<int>(nullable: false),
                    Anzahlstarts = table.Column<int>(nullable: false),
                    AbgeschlossenesDatum = table.Column<DateTime>(nullable: false),
                    ClosingComment = table.Column<string>(nullable: true),
                    Comment = table.Column<string>(nullable: true),
                    ErinnerungInMonate = table.Column<int>(nullable: false),
                    ErlaubteToleranz = table.Column<int>(nullable: false),
                    Freigegeben = table.Column<bool>(nullable: false),
                    FreigegebenAus_ID = table.Column<int>(nullable: false),
                    FreigegebenFür_ID = table.Column<int>(nullable: false),
                    GeandertesDatum = table.Column<DateTime>(nullable: false),
                    GeständigkeitInMonaten = table.Column<int>(nullable: false),
                    GültigvonV = table.Column<DateTime>(nullable: false),
                    GültignachN = table.Column<DateTime>(nullable: false),
                    Probandenmodelgroup1_ID = table.Column<int>(nullable: true),
                    Probandenmodelgroup2_ID = table.Column<int>(nullable: true),
                    Schema_ID = table.Column<int>(nullable: false),
                    SorteAnfV = table.Column<int>(nullable: false),
                    GehörTo_ID = table.Column<Guid>(nullable: true),
                    Werfer_ID = table.Column<int>(nullable: false),
                    WFKonfig_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Probandenklasse", x => x.ID);
                    // Unique constraint on the identity key, kept as a second unique index
                    // alongside the primary key index.
                    table.UniqueConstraint("AK_BM_Probandenklasse_ID", x => x.ID);
                    // Optional link to BM_Pruefgegenstand: null means no owner. Four tables
                    // reference this table's ID in turn: BM_Probandenklasse_Probandenmodelgroup,
                    // BM_Probandenpfad, BM_Wurfbereitschaft and BM_Zeitfenster. That is why
                    // BM_Probandenklasse is created after BM_Pruefgegenstand and before those
                    // four.
                    table.ForeignKey(
                        name: "FK_BM_Probandenklasse_BM_Pruefgegenstand_GehörTo_ID",
                        column: x => x.GehörTo_ID,
                        principalTable: "BM_Pruefgegenstand",
                        principalColumn: "PruefgegenstandID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed window with required Von and Till timestamps. The database has no check
            // relating the two, so their order is left to the application.
            migrationBuilder.CreateTable(
                name: "BM_Pruefzeitfenster",
                columns: table => new
                {
                    PruefzeitfensterID = table.Column<Guid>(nullable: false),
                    KonfiguriertInkl_ID = table.Column<Guid>(nullable: true),
                    Von = table.Column<DateTime>(nullable: false),
                    Till = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Pruefzeitfenster", x => x.PruefzeitfensterID);
                    // Optional owner link to BM_Pruefgegenstand. Restrict keeps that row from
                    // being deleted while windows still reference it.
                    table.ForeignKey(
                        name: "FK_BM_Pruefzeitfenster_BM_Pruefgegenstand_KonfiguriertInkl_ID",
                        column: x => x.KonfiguriertInkl_ID,
                        principalTable: "BM_Pruefgegenstand",
                        principalColumn: "PruefgegenstandID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Two required int columns form the whole row. No foreign key is declared, so the
            // database checks only that the pair is unique, not that either ID exists elsewhere.
            migrationBuilder.CreateTable(
                name: "BM_Pruefgegenstand_Wurfobjektkonfig",
                columns: table => new
                {
                    Wurfobjektkonfig_ID = table.Column<int>(nullable: false),
                    Pruefgeganstand_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key's index starts with Pruefgeganstand_ID, so it serves lookups by that
                    // column. Lookups by Wurfobjektkonfig_ID alone use the separate index created
                    // near the end of Up.
                    table.PrimaryKey("PK_BM_Pruefgegenstand_Wurfobjektkonfig", x => new { x.Pruefgeganstand_ID, x.Wurfobjektkonfig_ID });
                });

            // Many-to-many link between BM_LSL3Datei and BM_Testkonfiguration; each row pairs one
            // file with one test configuration.
            migrationBuilder.CreateTable(
                name: "BM_LSL3Datei_Testkonfigurationen",
                columns: table => new
                {
                    Testkonfigurationen_ID = table.Column<int>(nullable: false),
                    LSL3DatenID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key stops a pair from being linked twice. Example: a second
                    // (LSL3DatenID 4, Testkonfigurationen_ID 9) row is rejected, while (4, 10) is
                    // accepted.
                    table.PrimaryKey("PK_BM_LSL3Datei_Testkonfigurationen", x => new { x.LSL3DatenID, x.Testkonfigurationen_ID });
                    // LSL3DatenID must name an existing BM_LSL3Datei row, and that file cannot be
                    // deleted while the link remains.
                    table.ForeignKey(
                        name: "FK_BM_LSL3Datei_Testkonfigurationen_BM_LSL3Datei_LSL3DatenID",
                        column: x => x.LSL3DatenID,
                        principalTable: "BM_LSL3Datei",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // Testkonfigurationen_ID must name an existing BM_Testkonfiguration.ID, and
                    // Restrict keeps that configuration in place while the link exists.
                    table.ForeignKey(
                        name: "FK_BM_LSL3Datei_Testkonfigurationen_BM_Testkonfiguration_Testkon~",
                        column: x => x.Testkonfigurationen_ID,
                        principalTable: "BM_Testkonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Links a test configuration to platform configuration IDs stored as required text.
            // Only TestkonfigurationID has a foreign key, so the text column is not checked
            // against BM_Kraftmessplattformkonfiguration.
            migrationBuilder.CreateTable(
                name: "BM_Testkonfiguration_Kraftmessplattformkonfiguration",
                columns: table => new
                {
                    TestkonfigurationID = table.Column<int>(nullable: false),
                    Kraftmessplattformkonfiguration_IDs = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // The key is the pair, so one test configuration can list many platform IDs,
                    // but each only once.
                    table.PrimaryKey("PK_BM_Testkonfiguration_Kraftmessplattformkonfiguration", x => new { x.TestkonfigurationID, x.Kraftmessplattformkonfiguration_IDs });
                    // Each row needs an existing BM_Testkonfiguration, and that configuration
                    // cannot be deleted while rows here reference it.
                    table.ForeignKey(
                        name: "FK_BM_Testkonfiguration_Kraftmessplattformkonfiguration_BM_Test~",
                        column: x => x.TestkonfigurationID,
                        principalTable: "BM_Testkonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Integer key supplied by the caller. Kalibrierdaten is a nullable byte[] stored as
            // PostgreSQL bytea. ProductionDB_ID is a required Guid with no foreign key.
            migrationBuilder.CreateTable(
                name: "BM_Messtechnikkonfigurationen",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false),
                    Kalibrierdaten = table.Column<byte[]>(nullable: true),
                    ProductionDB_ID = table.Column<Guid>(nullable: false),
                    Testsystemkonfiguration_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Messtechnikkonfigurationen", x => x.ID);
                    // Testsystemkonfiguration_ID is NOT NULL, so every row must point at an
                    // existing BM_Testsystemkonfiguration. BM_Geraeteinformationen in turn
                    // references this table's ID.
                    table.ForeignKey(
                        name: "FK_BM_Messtechnikkonfigurationen_BM_Testsystemkonfiguration_Te~",
                        column: x => x.Testsystemkonfiguration_ID,
                        principalTable: "BM_Testsystemkonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Many-to-many link between BM_Pruefung and BM_Sprachversion.
            migrationBuilder.CreateTable(
                name: "BM_Pruefung_Sprachversion",
                columns: table => new
                {
                    Sprachversionen_ID = table.Column<int>(nullable: false),
                    BM_Pruefung_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // Key order puts BM_Pruefung_ID first, so the key's index serves "languages of
                    // one Pruefung"; the reverse direction uses the separate Sprachversionen_ID
                    // index.
                    table.PrimaryKey("PK_BM_Pruefung_Sprachversion", x => new { x.BM_Pruefung_ID, x.Sprachversionen_ID });
                    // BM_Pruefung_ID must exist in BM_Pruefung; Restrict blocks deleting a
                    // Pruefung that still has language links.
                    table.ForeignKey(
                        name: "FK_BM_Pruefung_Sprachversion_BM_Pruefung_BM_Pruefung_ID",
                        column: x => x.BM_Pruefung_ID,
                        principalTable: "BM_Pruefung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // Sprachversionen_ID must exist in BM_Sprachversion; a language row cannot be
                    // removed while linked.
                    table.ForeignKey(
                        name: "FK_BM_Pruefung_Sprachversion_BM_Sprachversion_Sprachversionen_~",
                        column: x => x.Sprachversionen_ID,
                        principalTable: "BM_Sprachversion",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Rows are identified by the Name and Wert pair, not by the configuration they belong
            // to. Configuration_ID is optional.
            migrationBuilder.CreateTable(
                name: "BM_Umgebungsbedingung",
                columns: table => new
                {
                    Name = table.Column<string>(nullable: false),
                    Configuration_ID = table.Column<int>(nullable: true),
                    Wert = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    // The same Name may occur with different Wert values, but an identical pair
                    // may occur only once across the whole table, even for different
                    // configurations. Example: ("X", 1.5) and ("X", 2.0) coexist, while a second
                    // ("X", 1.5) is rejected.
                    table.PrimaryKey("PK_BM_Umgebungsbedingung", x => new { x.Name, x.Wert });
                    // A non-null Configuration_ID must match a BM_Umgebungskonfiguration.ID, and
                    // that configuration cannot be deleted while conditions still point at it.
                    table.ForeignKey(
                        name: "FK_BM_Umgebungsbedingung_BM_Umgebungskonfiguration_Configurati~",
                        column: x => x.Configuration_ID,
                        principalTable: "BM_Umgebungskonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Link table whose two int columns both reference BM_Versuchsanordnung.ID, as its two
            // foreign keys declare.
            migrationBuilder.CreateTable(
                name: "BM_Versuchsanordnung_BM_Pruefgegenstand",
                columns: table => new
                {
                    BM_Pruefgegenstandklasse_ID = table.Column<int>(nullable: false),
                    BM_Versuchsanordnung_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The pair is the key, so a given combination of the two IDs can appear only
                    // once.
                    table.PrimaryKey("PK_BM_Versuchsanordnung_BM_Pruefgegenstand", x => new { x.BM_Pruefgegenstandklasse_ID, x.BM_Versuchsanordnung_ID });
                    // BM_Versuchsanordnung_ID must name an existing BM_Versuchsanordnung row.
                    table.ForeignKey(
                        name: "FK_BM_Versuchsanordnung_BM_Pruefgegenstand_BM_Probandenklasse_B~",
                        column: x => x.BM_Versuchsanordnung_ID,
                        principalTable: "BM_Versuchsanordnung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // BM_Pruefgegenstandklasse_ID is also checked against BM_Versuchsanordnung.ID.
                    // A row therefore needs both of its IDs to exist in that one table, and
                    // neither referenced row can be deleted while the link remains.
                    table.ForeignKey(
                        name: "FK_BM_Versuchsanordnung_BM_Pruefgegenstand_BM_Versuchsanordnun~",
                        column: x => x.BM_Pruefgegenstandklasse_ID,
                        principalTable: "BM_Versuchsanordnung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Many-to-many link between BM_Versuchskombination and BM_Versuchsanordnung.
            migrationBuilder.CreateTable(
                name: "BM_Versuchskombination_BM_Versuchsanordnung",
                columns: table => new
                {
                    BM_Versuchskombination_ID = table.Column<int>(nullable: false),
                    Versuchsanordnung_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key forbids linking the same pair twice; its index leads with
                    // BM_Versuchskombination_ID.
                    table.PrimaryKey("PK_BM_Versuchskombination_BM_Versuchsanordnung", x => new { x.BM_Versuchskombination_ID, x.Versuchsanordnung_ID });
                    // BM_Versuchskombination_ID must exist in BM_Versuchskombination, and Restrict
                    // keeps that row while linked.
                    table.ForeignKey(
                        name: "FK_BM_Versuchskombination_BM_Versuchsanordnung_BM_Versuchsanor~",
                        column: x => x.BM_Versuchskombination_ID,
                        principalTable: "BM_Versuchskombination",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // Versuchsanordnung_ID must exist in BM_Versuchsanordnung. Lookups by this
                    // column use its own index, created near the end of Up.
                    table.ForeignKey(
                        name: "FK_BM_Versuchskombination_BM_Versuchsanordnung_Versuchsanordnu~",
                        column: x => x.Versuchsanordnung_ID,
                        principalTable: "BM_Versuchsanordnung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // The key is both an identity column and a foreign key to
            // BM_Wurfobjektkonfiguration.ID. Whatever value a row ends up with, generated or
            // supplied, must already exist there, or the insert fails. Every measurement and
            // tolerance column is a nullable double, so a row may leave any of them empty.
            migrationBuilder.CreateTable(
                name: "BM_Wurfobjektkonfiguration_BM_Wurfobjekt",
                columns: table => new
                {
                    Wurfobjektkonfiguration_ID = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    BallbounceangleTOLERANCE = table.Column<double>(nullable: true),
                    BallbounceangleTOLERANCEERSTEBALLBERUHRUNG = table.Column<double>(nullable: true),
                    Balldiameter = table.Column<double>(nullable: true),
                    Balldiameter_TOERANCE = table.Column<double>(nullable: true),
                    Ballmass = table.Column<double>(nullable: true),
                    Ballmass_TOLERANCE = table.Column<double>(nullable: true),
                    BallmaximaleFlugweite = table.Column<double>(nullable: true),
                    BallmaximaleFlugweite_TOLERANCE = table.Column<double>(nullable: true),
                    Ballshapewidth = table.Column<double>(nullable: true),
                    Ballshapewidth_TOLERANCE = table.Column<double>(nullable: true),
                    MaximaleFliegdauer = table.Column<double>(nullable: true),
                    MaximaleFliegdauer_TOLERANCE = table.Column<double>(nullable: true),
                    Maximallänge = table.Column<double>(nullable: true),
                    Maximallänge_TOLERANCE = table.Column<double>(nullable: true),
                    Maximalwinkelbeimbounce1 = table.Column<double>(nullable: true),
                    Maximalwinkelbeimbounce1_TOLERANCE = table.Column<double>(nullable: true),
                    Minimallänge = table.Column<double>(nullable: true),
                    Minimallänge_TOLERANCE = table.Column<double>(nullable: true),
                    Minimalmaximalewurfweite = table.Column<double>(nullable: true),
                    Minimalmaximalewurfweite_TOLERANCE = table.Column<double>(nullable: true),
                    Minimaleneigungswinkel = table.Column<double>(nullable: true),
                    Minimaleneigungswinkel_TOLERANCE = table.Column<double>(nullable: true),
                    Minimalwinkelbeimbounce2 = table.Column<double>(nullable: true),
                    Minimalwinkelbeimbounce2_TOLERANCE = table.Column<double>(nullable: true),
                    projectileZuschaltung = table.Column<double>(nullable: true),
                    ProjectileZuschaltung_TOLERANCE = table.Column<double>(nullable: true),
                    warmupzuschaltung = table.Column<double>(nullable: true),
                    WarmupZuschaltung_TOLERANCE = table.Column<double>(nullable: true)
                },
                constraints: table =>
                {
                    // Because the primary key is also the foreign key column, each
                    // BM_Wurfobjektkonfiguration row can have at most one row here.
                    table.PrimaryKey("PK_BM_Wurfobjektkonfiguration_BM_Wurfobjekt", x => x.Wurfobjektkonfiguration_ID);
                    // Restrict keeps a BM_Wurfobjektkonfiguration row from being deleted while its
                    // matching row here exists. BM_Iso1 in turn references this table.
                    table.ForeignKey(
                        name: "FK_BM_Wurfobjektkonfiguration_BM_Wurfobjekt_BM_Wurfobjektkonfi~",
                        column: x => x.Wurfobjektkonfiguration_ID,
                        principalTable: "BM_Wurfobjektkonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed calibration record. UnrectifiedCalibrationData is stored as a required
            // DateTime. Three tables reference this table's ID:
            // BM_Kameracalibrationsdatei_Musterbild, BM_Kameraposition and
            // BM_Leveldata2_Kameracalibrationsdatei.
            migrationBuilder.CreateTable(
                name: "BM_Kameracalibrationsdatei",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    Kaledit = table.Column<bool>(nullable: false),
                    Time = table.Column<DateTime>(nullable: false),
                    Kamerasystemkonfiguration_Kameras_ID = table.Column<Guid>(nullable: true),
                    UnrectifiedCalibrationData = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Kameracalibrationsdatei", x => x.ID);
                    // Optional link to one camera row of BM_Kamerasystemkonfiguration_Kameras;
                    // null means the file belongs to no camera.
                    table.ForeignKey(
                        name: "FK_BM_Kameracalibrationsdatei_BM_Kamerasystemkonfiguration_Kame~",
                        column: x => x.Kamerasystemkonfiguration_Kameras_ID,
                        principalTable: "BM_Kamerasystemkonfiguration_Kameras",
                        principalColumn: "Kamerasystemkonfiguration_Kameras_ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Link table whose two int columns both point at BM_Versuchsanordnung.ID, as declared
            // by its two foreign keys.
            migrationBuilder.CreateTable(
                name: "BM_Pruefgegenstand_Versuchsanordnung",
                columns: table => new
                {
                    Pruefgegenstandklasse_ID = table.Column<int>(nullable: false),
                    Versuchsanordnung_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key's index leads with Pruefgegenstandklasse_ID and also serves that
                    // foreign key; Versuchsanordnung_ID has no separate index in this migration.
                    table.PrimaryKey("PK_BM_Pruefgegenstand_Versuchsanordnung", x => new { x.Pruefgegenstandklasse_ID, x.Versuchsanordnung_ID });
                    // Versuchsanordnung_ID must exist in BM_Versuchsanordnung.
                    table.ForeignKey(
                        name: "FK_BM_Pruefgegenstand_Versuchsanordnung_BM_Probandenklasse_Prue~",
                        column: x => x.Versuchsanordnung_ID,
                        principalTable: "BM_Versuchsanordnung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // Pruefgegenstandklasse_ID is checked against BM_Versuchsanordnung.ID as well,
                    // so both referenced rows must exist, and neither can be deleted while the
                    // link remains.
                    table.ForeignKey(
                        name: "FK_BM_Pruefgegenstand_Versuchsanordnung_BM_Versuchsanordnung_VA~",
                        column: x => x.Pruefgegenstandklasse_ID,
                        principalTable: "BM_Versuchsanordnung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Many-to-many link between BM_Benutzerliste (text key) and BM_Versuchskombination
            // (int key).
            migrationBuilder.CreateTable(
                name: "BM_Versuchskombination_BM_Benutzerliste",
                columns: table => new
                {
                    BM_Benutzerliste_BenutzerListeID = table.Column<string>(nullable: false),
                    BM_Versuchskombination_ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key starts with the user list ID, so lookups by that column use the
                    // key's index; lookups by BM_Versuchskombination_ID use the extra index
                    // created later.
                    table.PrimaryKey("PK_BM_Versuchskombination_BM_Benutzerliste", x => new { x.BM_Benutzerliste_BenutzerListeID, x.BM_Versuchskombination_ID });
                    // The text column must match an existing BenutzerListeID exactly, including
                    // letter case.
                    table.ForeignKey(
                        name: "FK_BM_Versuchskombination_BM_Benutzerliste_BM_Benutzerliste_BM~",
                        column: x => x.BM_Benutzerliste_BenutzerListeID,
                        principalTable: "BM_Benutzerliste",
                        principalColumn: "BenutzerListeID",
                        onDelete: ReferentialAction.Restrict);
                    // BM_Versuchskombination_ID must name an existing BM_Versuchskombination row;
                    // Restrict blocks deleting it while linked.
                    table.ForeignKey(
                        name: "FK_BM_Versuchskombination_BM_Benutzerliste_BM_Versuchskombinat~",
                        column: x => x.BM_Versuchskombination_ID,
                        principalTable: "BM_Versuchskombination",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed conversion factor with required Amplifier, Axis and ConvartionFactor
            // values. The owning platform configuration is optional.
            migrationBuilder.CreateTable(
                name: "BM_Componentconvartionfactor",
                columns: table => new
                {
                    GUID = table.Column<Guid>(nullable: false),
                    Amplifier = table.Column<double>(nullable: false),
                    Axis = table.Column<int>(nullable: false),
                    ConvartionFactor = table.Column<double>(nullable: false),
                    Einheite = table.Column<string>(nullable: true),
                    Kraftmessplattformkonfiguration_Id_ID = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Componentconvartionfactor", x => x.GUID);
                    // A non-null Kraftmessplattformkonfiguration_Id_ID must match an existing text
                    // key in BM_Kraftmessplattformkonfiguration; a null leaves the factor
                    // unattached.
                    table.ForeignKey(
                        name: "FK_BM_Componentconvartionfactor_BM_Kraftmessplattformkonfigura~",
                        column: x => x.Kraftmessplattformkonfiguration_Id_ID,
                        principalTable: "BM_Kraftmessplattformkonfiguration",
                        principalColumn: "Kraftmessplattformkonfiguration_Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed rows of required doubles plus one bool. They are optionally attached to a
            // BM_Wurfobjektkonfiguration_BM_Wurfobjekt row.
            migrationBuilder.CreateTable(
                name: "BM_Iso1",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    Fr1ma = table.Column<double>(nullable: false),
                    Frrb1 = table.Column<double>(nullable: false),
                    Frrbca = table.Column<double>(nullable: false),
                    Frrbmax = table.Column<double>(nullable: false),
                    Frrbmin = table.Column<double>(nullable: false),
                    Test1 = table.Column<bool>(nullable: false),
                    Wurfobjektkonfiguration_Wurfobjekt_Wurfobjektkonfiguration_ID = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Iso1", x => x.ID);
                    // The long-named optional column points at the key of
                    // BM_Wurfobjektkonfiguration_BM_Wurfobjekt, which itself equals a
                    // BM_Wurfobjektkonfiguration.ID.
                    table.ForeignKey(
                        name: "FK_BM_Iso1_BM_Wurfobjektkonfiguration_BM_Wurfobjekt_Wurfobjekt~",
                        column: x => x.Wurfobjektkonfiguration_Wurfobjekt_Wurfobjektkonfiguration_ID,
                        principalTable: "BM_Wurfobjektkonfiguration_BM_Wurfobjekt",
                        principalColumn: "Wurfobjektkonfiguration_ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Identity-keyed rows. ProbandenklasseID and Probandenklasseid are two separate
            // columns: EF quotes identifiers for PostgreSQL, so names that differ only in case
            // stay distinct. Only ProbandenklasseID has a foreign key.
            migrationBuilder.CreateTable(
                name: "BM_Probandenklasse_Probandenmodelgroup",
                columns: table => new
                {
                    Id = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    ModelID = table.Column<int>(nullable: false),
                    MovellaID = table.Column<int>(nullable: false),
                    GroupID = table.Column<int>(nullable: false),
                    isgehirarcieholder = table.Column<bool>(nullable: false),
                    ProbandenklasseID = table.Column<int>(nullable: false),
                    Angelegt = table.Column<DateTime>(nullable: false),
                    Modifikation = table.Column<DateTime>(nullable: false),
                    Probandenklasseid = table.Column<int>(nullable: false),
                    Imagefrontend = table.Column<string>(nullable: true),
                    ImageSide = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Probandenklasse_Probandenmodelgroup", x => x.Id);
                    // ProbandenklasseID is required, so every row must belong to an existing
                    // BM_Probandenklasse, and Restrict blocks deleting that class while groups
                    // remain.
                    table.ForeignKey(
                        name: "FK_BM_Probandenklasse_Probandenmodelgroup_BM_Probandenklasse_P~",
                        column: x => x.ProbandenklasseID,
                        principalTable: "BM_Probandenklasse",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Self-referencing link table: both Guid columns point at BM_Pruefzeitfenster, so each
            // row pairs two windows.
            migrationBuilder.CreateTable(
                name: "BM_Pruefzeitfenster_Soll",
                columns: table => new
                {
                    BM_Pruefzeitfenster_ID = table.Column<Guid>(nullable: false),
                    BM_Zeitfenster_SollerZeit_ID = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    // The pair is unique. Nothing prevents both columns from holding the same
                    // Guid, so a window may be linked to itself once.
                    table.PrimaryKey("PK_BM_Pruefzeitfenster_Soll", x => new { x.BM_Pruefzeitfenster_ID, x.BM_Zeitfenster_SollerZeit_ID });
                    // BM_Pruefzeitfenster_ID must name an existing window, which then cannot be
                    // deleted while linked.
                    table.ForeignKey(
                        name: "FK_BM_Pruefzeitfenster_Soll_BM_Pruefzeitfenster_BM_Pruefzeitfe~",
                        column: x => x.BM_Pruefzeitfenster_ID,
                        principalTable: "BM_Pruefzeitfenster",
                        principalColumn: "PruefzeitfensterID",
                        onDelete: ReferentialAction.Restrict);
                    // The second column must also name an existing window. Both foreign keys use
                    // Restrict, so a window referenced on either side stays in place.
                    table.ForeignKey(
                        name: "FK_BM_Pruefzeitfenster_Soll_BM_Pruefzeitfenster_BM_Zeitfenster_~",
                        column: x => x.BM_Zeitfenster_SollerZeit_ID,
                        principalTable: "BM_Pruefzeitfenster",
                        principalColumn: "PruefzeitfensterID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed sensor position with a required ChannelID and three translations.
            migrationBuilder.CreateTable(
                name: "BM_Sensorkoordinaten",
                columns: table => new
                {
                    GUID = table.Column<Guid>(nullable: false),
                    ChannelID = table.Column<int>(nullable: false),
                    KoordinatenSystemGuid = table.Column<Guid>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Xtranslation = table.Column<double>(nullable: false),
                    Ytranslation = table.Column<double>(nullable: false),
                    Ztranslation = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Sensorkoordinaten", x => x.GUID);
                    // KoordinatenSystemGuid is NOT NULL, unlike in BM_KoordinatensystemAxes, so
                    // every sensor must belong to an existing coordinate system.
                    table.ForeignKey(
                        name: "FK_BM_Sensorkoordinaten_BM_KoordinatenSystem_KoordinatenSystemG~",
                        column: x => x.KoordinatenSystemGuid,
                        principalTable: "BM_KoordinatenSystem",
                        principalColumn: "GUID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Identity-keyed administrative record for a person. Most fields are optional strings;
            // Groesse and Gewicht are required doubles. SessionID1 is an optional int separate
            // from the SessionID key.
            migrationBuilder.CreateTable(
                name: "BM_AdministrativeParameter",
                columns: table => new
                {
                    SessionID = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    Erstelldatum = table.Column<DateTime>(nullable: true),
                    Geaendertesdatum = table.Column<DateTime>(nullable: true),
                    Notizen = table.Column<string>(nullable: true),
                    Probandenklasse = table.Column<string>(nullable: true),
                    Vorname = table.Column<string>(nullable: true),
                    Nachname = table.Column<string>(nullable: true),
                    Groesse = table.Column<double>(nullable: false),
                    Unternehmen = table.Column<string>(nullable: true),
                    Geburtsdatum = table.Column<DateTime>(nullable: true),
                    Gewicht = table.Column<double>(nullable: false),
                    Geschlecht = table.Column<string>(nullable: true),
                    Kundenreferenz = table.Column<string>(nullable: true),
                    Sportartmit = table.Column<string>(nullable: true),
                    Nationalitaet = table.Column<string>(nullable: true),
                    Alter = table.Column<string>(nullable: true),
                    CsvDateiName = table.Column<string>(nullable: true),
                    Jahre = table.Column<string>(nullable: true),
                    Institution = table.Column<string>(nullable: true),
                    Land = table.Column<string>(nullable: true),
                    Durchschnittlichetraining = table.Column<string>(nullable: true),
                    Mainhand = table.Column<string>(nullable: true),
                    Speed = table.Column<string>(nullable: true),
                    SessionID1 = table.Column<int>(nullable: true),
                    Team = table.Column<string>(nullable: true),
                    Turniername = table.Column<string>(nullable: true),
                    Turniernumber = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_AdministrativeParameter", x => x.SessionID);
                    table.ForeignKey(
                        name: "FK_BM_AdministrativeParameter_BM_Session_SessionID1",
                        columns: x => x.SessionID1,
                        principalTable: "BM_Session",
                        principalColumns: new[] { "Vorname", "Nachname", "GeburtsDatum", "GroeßeCm", "GewichtKg" },
                        onDelete: ReferentialAction.Restrict);
                });

            // Identity-keyed device record. SessionID and GeraeteSystemkonfiguration_ID are
            // required but have no foreign key here, so their values are not checked.
            migrationBuilder.CreateTable(
                name: "BM_Geraeteinformationen",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    SessionID = table.Column<int>(nullable: false),
                    GeraeteSystemkonfiguration_ID = table.Column<Guid>(nullable: false),
                    Customgeraetename = table.Column<string>(nullable: true),
                    Devicename = table.Column<string>(nullable: true),
                    DoAddplatformToProject = table.Column<bool>(nullable: false),
                    Erstelldatum = table.Column<DateTime>(nullable: false),
                    Geraetetyp = table.Column<string>(nullable: true),
                    Messtechnikkonfigurationen_ID = table.Column<int>(nullable: false),
                    Zugangscode = table.Column<string>(nullable: true),
                    Zugangsort = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Geraeteinformationen", x => x.ID);
                    // Messtechnikkonfigurationen_ID is required, so each device must reference an
                    // existing BM_Messtechnikkonfigurationen row, which Restrict then keeps from
                    // being deleted.
                    table.ForeignKey(
                        name: "FK_BM_Geraeteinformationen_BM_Messtechnikkonfigurationen_Messt~",
                        column: x => x.Messtechnikkonfigurationen_ID,
                        principalTable: "BM_Messtechnikkonfigurationen",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Identity-keyed medical record made mostly of required bools and ints, with a
            // required SessionID.
            migrationBuilder.CreateTable(
                name: "BM_Medicaldata",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    SessionID = table.Column<int>(nullable: false),
                    Adduction = table.Column<int>(nullable: false),
                    Allegies = table.Column<string>(nullable: true),
                    Bemerkung = table.Column<string>(nullable: true),
                    Crus = table.Column<int>(nullable: false),
                    Diagnosticresult = table.Column<string>(nullable: true),
                    Extension = table.Column<int>(nullable: false),
                    Fibualength = table.Column<double>(nullable: false),
                    Flexion = table.Column<int>(nullable: false),
                    Illiacspinetoanklebone = table.Column<int>(nullable: false),
                    Intorsion = table.Column<int>(nullable: false),
                    IsImfetten = table.Column<bool>(nullable: false),
                    IsImfo = table.Column<bool>(nullable: false),
                    IsIncigaretten = table.Column<bool>(nullable: false),
                    IsInokeinenfall = table.Column<bool>(nullable: false),
                    IsInreligoses = table.Column<bool>(nullable: false),
                    IsIntaeglich = table.Column<bool>(nullable: false),
                    IsKarierreende_Hohewellen = table.Column<bool>(nullable: false),
                    IsKarierreende_starkerverletzungen = table.Column<bool>(nullable: false),
                    IsKarierreende_verletzungen = table.Column<bool>(nullable: false),
                    IsKarierreende_versuchtegesuch = table.Column<bool>(nullable: false),
                    IsKarierreende_versuchteverletzungen = table.Column<bool>(nullable: false),
                    IsKarierreende_verzichtet = table.Column<bool>(nullable: false),
                    IsLungensucht = table.Column<bool>(nullable: false),
                    Isprobandspedicitveintritt = table.Column<bool>(nullable: false),
                    IsProbandspedicitveintrittspendentoder = table.Column<bool>(nullable: false),
                    IsProbandspdicitveintrittanderestelle = table.Column<bool>(nullable: false),
                    IsProbandspdicitveintrittmitstumpf = table.Column<bool>(nullable: false),
                    IsProbandspdicitveintrittnichgemacht = table.Column<bool>(nullable: false),
                    IsProbandspdicitveintrittspendent = table.Column<bool>(nullable: false),
                    IsProbandspdicitveintrittstumpfneg = table.Column<bool>(nullable: false),
                    Ischanger = table.Column<double>(nullable: false),
                    IsciggarrettenS = table.Column<bool>(nullable: false),
                    IsciggarrettenST = table.Column<bool>(nullable: false),
                    Iscigarretten = table.Column<bool>(nullable: false),
                    Islac = table.Column<double>(nullable: false),
                    Isnargotikum = table.Column<bool>(nullable: false),
                    IsrealiabalData = table.Column<bool>(nullable: false),
                    IstemporeZuerst = table.Column<bool>(nullable: false),
                    Istemporezuletzt = table.Column<bool>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Pedicitveintrittregelgerecht = table.Column<bool>(nullable: false),
                    RelliaBlelData = table.Column<bool>(nullable: false),
                    Rightcrusses = table.Column<int>(nullable: false),
                    Skelett = table.Column<string>(nullable: true),
                    StarkVerletzung = table.Column<bool>(nullable: false),
                    StarkeVerletzung = table.Column<bool>(nullable: false),
                    Startkategorie = table.Column<string>(nullable: true),
                    Strammerprüfung = table.Column<bool>(nullable: false),
                    Time = table.Column<DateTime>(nullable: false),
                    Torsion = table.Column<int>(nullable: false),
                    Versuchteverletzung = table.Column<bool>(nullable: false),
                    Verzichtet = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // The generated ID, not SessionID, identifies a row, so several rows may carry
                    // the same SessionID.
                    table.PrimaryKey("PK_BM_Medicaldata", x => x.ID);
                    table.ForeignKey(
                        name: "FK_BM_Medicaldata_BM_Session_SessionID",
                        columns: x => x.SessionID,
                        principalTable: "BM_Session",
                        principalColumns: new[] { "Vorname", "Nachname", "GeburtsDatum", "GroeßeCm", "GewichtKg" },
                        onDelete: ReferentialAction.Restrict);
                });

            // Identity-keyed record with a required SessionID. Its column set differs from
            // BM_Medicaldata, for example Allergies, Comment and Skelettparameter.
            migrationBuilder.CreateTable(
                name: "BM_Metadata",
                columns: table => new
                {
                    ID = table.Column<int>(nullable: false)
                        .Annotation("Npgsql:ValueGenerationStrategy", NpgsqlValueGenerationStrategy.IdentityByDefaultColumn),
                    IsImfo = table.Column<bool>(nullable: false),
                    IsProbandspedicitveintrittanderestelle = table.Column<bool>(nullable: false),
                    IstemporePrufungZuletzt = table.Column<bool>(nullable: false),
                    Name = table.Column<string>(nullable: true),
                    Probandspedicitveintrittspendentoder = table.Column<bool>(nullable: false),
                    SessionID = table.Column<int>(nullable: false),
                    Versuchteverletzung = table.Column<bool>(nullable: false),
                    Adduction = table.Column<int>(nullable: false),
                    Allergies = table.Column<string>(nullable: true),
                    Comment = table.Column<string>(nullable: true),
                    Crus = table.Column<int>(nullable: false),
                    Diagnosticresult = table.Column<string>(nullable: true),
                    Extension = table.Column<int>(nullable: false),
                    Fibulalength = table.Column<double>(nullable: false),
                    Flexion = table.Column<int>(nullable: false),
                    Illiacspinetoanklebone = table.Column<int>(nullable: false),
                    Intorsion = table.Column<int>(nullable: false),
                    IsIntegratedData = table.Column<bool>(nullable: false),
                    IsRecordedData = table.Column<bool>(nullable: false),
                    Isprobandspedicitveintritt = table.Column<bool>(nullable: false),
                    Mainhand = table.Column<string>(nullable: true),
                    Rightcrusses = table.Column<int>(nullable: false),
                    Skelettparameter = table.Column<string>(nullable: true),
                    StarkeVerletzung = table.Column<bool>(nullable: false),
                    Strammerpruefung = table.Column<bool>(nullable: false),
                    Time = table.Column<DateTime>(nullable: false),
                    Torsion = table.Column<int>(nullable: false),
                    Verzichtet = table.Column<bool>(nullable: false)
                },
                constraints: table =>
                {
                    // As in BM_Medicaldata, the generated ID is the key, so SessionID values may
                    // repeat.
                    table.PrimaryKey("PK_BM_Metadata", x => x.ID);
                    table.ForeignKey(
                        name: "FK_BM_Metadata_BM_Session_SessionID",
                        columns: x => x.SessionID,
                        principalTable: "BM_Session",
                        principalColumns: new[] { "Vorname", "Nachname", "GeburtsDatum", "GroeßeCm", "GewichtKg" },
                        onDelete: ReferentialAction.Restrict);
                });

            // Every column is required text and all five form the primary key, so the table has no
            // separate identity.
            migrationBuilder.CreateTable(
                name: "BM_Systemkonfiguration_Formparameter",
                columns: table => new
                {
                    Vorname = table.Column<string>(nullable: false),
                    Nachname = table.Column<string>(nullable: false),
                    Gewicht = table.Column<string>(nullable: false),
                    Geschlecht = table.Column<string>(nullable: false),
                    Kundenreferenz = table.Column<string>(nullable: false)
                },
                constraints: table =>
                {
                    // Key order starts with Gewicht. A lookup by Vorname alone cannot use this
                    // index and relies on the Vorname index created at the end of Up.
                    table.PrimaryKey("PK_BM_Systemkonfiguration_Formparameter", x => new { x.Gewicht, x.Geschlecht, x.Kundenreferenz, x.Nachname, x.Vorname });
                    table.ForeignKey(
                        name: "FK_BM_Systemkonfiguration_Formparameter_BM_Testsystemkonfigurat~",
                        column: x => x.Vorname,
                        principalTable: "BM_Testsystemkonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed pattern-image data. ImageData_Pruefungid is an optional int without a
            // foreign key.
            migrationBuilder.CreateTable(
                name: "BM_Kameracalibrationsdatei_Musterbild",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    Kameracalibrationsdatei_ID = table.Column<Guid>(nullable: true),
                    DetektieretePunkteauge1 = table.Column<int>(nullable: false),
                    Eindeutigkeitsquotientauge1 = table.Column<double>(nullable: false),
                    IDMusterbild = table.Column<int>(nullable: false),
                    ImageData_Pruefungid = table.Column<int>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Kameracalibrationsdatei_Musterbild", x => x.ID);
                    // Optional link to BM_Kameracalibrationsdatei; a non-null value must exist
                    // there.
                    table.ForeignKey(
                        name: "FK_BM_Kameracalibrationsdatei_Musterbild_BM_Kameracalibrations~",
                        column: x => x.Kameracalibrationsdatei_ID,
                        principalTable: "BM_Kameracalibrationsdatei",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed camera position with required pixel values and optional KameraID text.
            migrationBuilder.CreateTable(
                name: "BM_Kameraposition",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    KameraID = table.Column<string>(nullable: true),
                    KameracalibrationsdateiID = table.Column<Guid>(nullable: false),
                    Parameter = table.Column<int>(nullable: false),
                    PixelSizeX = table.Column<int>(nullable: false),
                    PixelSizeY = table.Column<int>(nullable: false),
                    XPixel = table.Column<int>(nullable: false),
                    YPixel = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Kameraposition", x => x.ID);
                    // KameracalibrationsdateiID is NOT NULL, so every position belongs to one
                    // existing calibration file. The full name fits the 63-byte limit and is
                    // therefore not shortened with "~".
                    table.ForeignKey(
                        name: "FK_BM_Kameraposition_BM_Kameracalibrationsdatei_KameracalibrationsdateiID",
                        column: x => x.KameracalibrationsdateiID,
                        principalTable: "BM_Kameracalibrationsdatei",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Image file entries keyed by their own Guid together with PruefungID.
            migrationBuilder.CreateTable(
                name: "BM_MusterbildFiles",
                columns: table => new
                {
                    PruefungID = table.Column<int>(nullable: false),
                    Id = table.Column<Guid>(nullable: false),
                    Cameranumber = table.Column<int>(nullable: false),
                    DetectetionRate = table.Column<int>(nullable: false),
                    Filename = table.Column<string>(nullable: true),
                    IDServer = table.Column<int>(nullable: false),
                    Qualitymetric = table.Column<double>(nullable: false),
                    Time = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with Id, so queries by PruefungID need the separate index
                    // created later. The same Id may repeat only with a different PruefungID.
                    table.PrimaryKey("PK_BM_MusterbildFiles", x => new { x.Id, x.PruefungID });
                    // PruefungID must name an existing BM_Pruefung row, which then cannot be
                    // deleted while files reference it.
                    table.ForeignKey(
                        name: "FK_BM_MusterbildFiles_BM_Pruefung_PruefungID",
                        column: x => x.PruefungID,
                        principalTable: "BM_Pruefung",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed path segment with integer position and color values, owned by a
            // BM_Probandenklasse.
            migrationBuilder.CreateTable(
                name: "BM_Probandenpfad",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    Bone = table.Column<string>(nullable: true),
                    BM_Probandenklasse_ID = table.Column<int>(nullable: false),
                    RstPosX = table.Column<int>(nullable: false),
                    RstPosY = table.Column<int>(nullable: false),
                    RstPosZ = table.Column<int>(nullable: false),
                    SegmentColor = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Probandenpfad", x => x.ID);
                    // BM_Probandenklasse_ID is required, so every segment needs an existing class.
                    // BM_Probandenpfadposition in turn references this table.
                    table.ForeignKey(
                        name: "FK_BM_Probandenpfad_BM_Probandenklasse_BM_Probandenklasse_ID",
                        column: x => x.BM_Probandenklasse_ID,
                        principalTable: "BM_Probandenklasse",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Keyed by Erlaubteanzahl together with Probandenklasse_ID, with counts and flags as
            // required columns.
            migrationBuilder.CreateTable(
                name: "BM_Wurfbereitschaft",
                columns: table => new
                {
                    Erlaubteanzahl = table.Column<int>(nullable: false),
                    Probandenklasse_ID = table.Column<int>(nullable: false),
                    Autorun = table.Column<bool>(nullable: false),
                    EnforcedDefault = table.Column<bool>(nullable: false),
                    FlipAnzahl = table.Column<int>(nullable: false),
                    NormalRun = table.Column<bool>(nullable: false),
                    Umdrehenbool = table.Column<bool>(nullable: false),
                    WurfAnzahl = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key alone would allow many rows per class with different
                    // Erlaubteanzahl values.
                    table.PrimaryKey("PK_BM_Wurfbereitschaft", x => new { x.Erlaubteanzahl, x.Probandenklasse_ID });
                    // This unique constraint narrows that to one row per class. Example:
                    // (Erlaubteanzahl 1, Probandenklasse_ID 5) and (2, 5) satisfy the primary key,
                    // but the second fails here.
                    table.UniqueConstraint("AK_BM_Wurfbereitschaft_Probandenklasse_ID", x => x.Probandenklasse_ID);
                    // Probandenklasse_ID must name an existing class; Restrict keeps the class
                    // while its row here exists.
                    table.ForeignKey(
                        name: "FK_BM_Wurfbereitschaft_BM_Probandenklasse_Probandenklasse_ID",
                        column: x => x.Probandenklasse_ID,
                        principalTable: "BM_Probandenklasse",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed time window owned by a required Probandenklasse_ID, with required start
            // and end times.
            migrationBuilder.CreateTable(
                name: "BM_Zeitfenster",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    EndZeit = table.Column<DateTime>(nullable: false),
                    Probandenklasse_ID = table.Column<int>(nullable: false),
                    StarZeit = table.Column<DateTime>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Zeitfenster", x => x.ID);
                    // A unique constraint on the key column, kept as its own unique index.
                    table.UniqueConstraint("AK_BM_Zeitfenster_ID", x => x.ID);
                    // A foreign key must target a primary key or unique constraint. This pair is
                    // what BM_Sollpositionen references, so dependents can point at a window and
                    // its class together. Because ID is unique by itself, the pair is always
                    // unique.
                    table.UniqueConstraint("AK_BM_Zeitfenster_Probandenklasse_ID_ID", x => new { x.Probandenklasse_ID, x.ID });
                    // Every window needs an existing BM_Probandenklasse row, which Restrict then
                    // keeps from being deleted.
                    table.ForeignKey(
                        name: "FK_BM_Zeitfenster_BM_Probandenklasse_Probandenklasse_ID",
                        column: x => x.Probandenklasse_ID,
                        principalTable: "BM_Probandenklasse",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed calibration data of a platform configuration.
            // ComponentconvartionfactorGUID and IntervallVergleiche_ID have no foreign keys here.
            migrationBuilder.CreateTable(
                name: "BM_Kraftmessplattformkonfiguration_Calibrationplateform",
                columns: table => new
                {
                    GUID = table.Column<Guid>(nullable: false),
                    Calibrationcoeff = table.Column<string>(nullable: true),
                    ComponentconvartionfactorGUID = table.Column<Guid>(nullable: true),
                    IntervallVergleiche_ID = table.Column<int>(nullable: false),
                    Kraftmessplattformkonfiguration_Id_ID = table.Column<string>(nullable: true),
                    Messdaueren = table.Column<double>(nullable: false),
                    Messhazrateins = table.Column<double>(nullable: false),
                    Methode = table.Column<int>(nullable: false),
                    MinGrenzwerteins = table.Column<double>(nullable: false),
                    Offsets = table.Column<string>(nullable: true),
                    Plattformkalibriert = table.Column<bool>(nullable: false),
                    Zusatzdb1 = table.Column<string>(nullable: true),
                    Zusatzdb2 = table.Column<string>(nullable: true),
                    Zusatzdb3 = table.Column<string>(nullable: true),
                    Zusatzdb4 = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    // Even the primary key name is cut with "~" to stay within PostgreSQL's
                    // 63-byte identifier limit; later migrations that touch it must use this
                    // shortened form.
                    table.PrimaryKey("PK_BM_Kraftmessplattformkonfiguration_Calibrationplat~", x => x.GUID);
                    // The optional text column must match an existing
                    // BM_Kraftmessplattformkonfiguration key when set.
                    table.ForeignKey(
                        name: "FK_BM_Kraftmessplattformkonfiguration_Calibrationplateform_BM_C~",
                        column: x => x.Kraftmessplattformkonfiguration_Id_ID,
                        principalTable: "BM_Kraftmessplattformkonfiguration",
                        principalColumn: "Kraftmessplattformkonfiguration_Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Link table whose PruefungID column references BM_Leveldata.ID, as its foreign key
            // declares, paired with a Guid.
            migrationBuilder.CreateTable(
                name: "BM_BM_Leveldata2_Travektors",
                columns: table => new
                {
                    TravektorenId = table.Column<Guid>(nullable: false),
                    PruefungID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key leads with PruefungID, so its index also serves the foreign key
                    // lookup and no extra index is created for this table.
                    table.PrimaryKey("PK_BM_BM_Leveldata2_Travektors", x => new { x.PruefungID, x.TravektorenId });
                    // Restrict keeps a BM_Leveldata row from being deleted while rows here carry
                    // its ID.
                    table.ForeignKey(
                        name: "FK_BM_BM_Leveldata2_Travektors_BM_Leveldata_PruefungID",
                        column: x => x.PruefungID,
                        principalTable: "BM_Leveldata",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Link table with a Guid column and an int column whose pair forms the key.
            migrationBuilder.CreateTable(
                name: "BM_Leveldata2_Sensorkoordinaten_BM_Leveldata",
                columns: table => new
                {
                    Leveldata2_SensorkoordinatenID = table.Column<Guid>(nullable: false),
                    SetupDataLevel2ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The key's index leads with Leveldata2_SensorkoordinatenID; lookups by
                    // SetupDataLevel2ID use the later index.
                    table.PrimaryKey("PK_BM_Leveldata2_Sensorkoordinaten_BM_Leveldata", x => new { x.Leveldata2_SensorkoordinatenID, x.SetupDataLevel2ID });
                    table.ForeignKey(
                        name: "FK_BM_Leveldata2_Sensorkoordinaten_BM_Leveldata_BM_Leveldata_Se~",
                        column: x => x.Leveldata2_SensorkoordinatenID,
                        principalTable: "BM_Leveldata",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_BM_Leveldata2_Sensorkoordinaten_BM_Leveldata_BM_Sensorkoordi~",
                        column: x => x.SetupDataLevel2ID,
                        principalTable: "BM_Sensorkoordinaten",
                        principalColumn: "GUID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Many-to-many link between calibration files (Guid) and BM_Leveldata (int).
            migrationBuilder.CreateTable(
                name: "BM_Leveldata2_Kameracalibrationsdatei",
                columns: table => new
                {
                    CalibrierungsdateiID = table.Column<Guid>(nullable: false),
                    SetupDataLevel2ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The pair is unique, and lookups by CalibrierungsdateiID use the key's index.
                    table.PrimaryKey("PK_BM_Leveldata2_Kameracalibrationsdatei", x => new { x.CalibrierungsdateiID, x.SetupDataLevel2ID });
                    // CalibrierungsdateiID must exist in BM_Kameracalibrationsdatei, which then
                    // cannot be deleted while linked.
                    table.ForeignKey(
                        name: "FK_BM_Leveldata2_Kameracalibrationsdatei_BM_Kameracalibrationsd~",
                        column: x => x.CalibrierungsdateiID,
                        principalTable: "BM_Kameracalibrationsdatei",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // SetupDataLevel2ID must exist in BM_Leveldata. Its own index is created later
                    // because it is the second key column.
                    table.ForeignKey(
                        name: "FK_BM_Leveldata2_Kameracalibrationsdatei_BM_Leveldata_SetupData~",
                        column: x => x.SetupDataLevel2ID,
                        principalTable: "BM_Leveldata",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed point with three required doubles. PfadpositionerID is a required Guid
            // with no foreign key.
            migrationBuilder.CreateTable(
                name: "BM_Probandenpfadposition",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    P1 = table.Column<double>(nullable: false),
                    P2 = table.Column<double>(nullable: false),
                    P3 = table.Column<double>(nullable: false),
                    PfadpositionerID = table.Column<Guid>(nullable: false),
                    Probandenpfad_ID = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Probandenpfadposition", x => x.ID);
                    // Probandenpfad_ID is required, so every point belongs to an existing
                    // BM_Probandenpfad.
                    table.ForeignKey(
                        name: "FK_BM_Probandenpfadposition_BM_Probandenpfad_Probandenpfad_ID",
                        column: x => x.Probandenpfad_ID,
                        principalTable: "BM_Probandenpfad",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed cable lengths (four required doubles) for an optional platform
            // configuration.
            migrationBuilder.CreateTable(
                name: "BM_Kraftmessplattformkonfiguration_Cablelengths",
                columns: table => new
                {
                    GUID = table.Column<Guid>(nullable: false),
                    K2CableLength = table.Column<double>(nullable: false),
                    K3CableLength = table.Column<double>(nullable: false),
                    K4CableLength = table.Column<double>(nullable: false),
                    Kk1CableLength = table.Column<double>(nullable: false),
                    Kraftmessplattformkonfiguration_Id_ID = table.Column<string>(nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Kraftmessplattformkonfiguration_Cablelengths", x => x.GUID);
                    // A non-null Kraftmessplattformkonfiguration_Id_ID must match an existing
                    // platform configuration key.
                    table.ForeignKey(
                        name: "FK_BM_Kraftmessplattformkonfiguration_Cablelengths_BM_Kraftmess~",
                        column: x => x.Kraftmessplattformkonfiguration_Id_ID,
                        principalTable: "BM_Kraftmessplattformkonfiguration",
                        principalColumn: "Kraftmessplattformkonfiguration_Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Link table: PruefgegenstandskonfigurationsID references BM_Leveldata.ID and
            // SetupDataLevel2ID references BM_Pruefgegenstandskonfiguration.ID, as the two foreign
            // keys declare.
            migrationBuilder.CreateTable(
                name: "BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata",
                columns: table => new
                {
                    PruefgegenstandskonfigurationsID = table.Column<int>(nullable: false),
                    SetupDataLevel2ID = table.Column<int>(nullable: false)
                },
                constraints: table =>
                {
                    // The composite key blocks duplicate pairs; its index leads with
                    // PruefgegenstandskonfigurationsID.
                    table.PrimaryKey("PK_BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata", x => new { x.PruefgegenstandskonfigurationsID, x.SetupDataLevel2ID });
                    // PruefgegenstandskonfigurationsID must name an existing BM_Leveldata row.
                    table.ForeignKey(
                        name: "FK_BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata_BM_~",
                        column: x => x.PruefgegenstandskonfigurationsID,
                        principalTable: "BM_Leveldata",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                    // The "~1" suffix keeps this shortened name distinct from the other foreign
                    // key, whose cut name would otherwise be identical. SetupDataLevel2ID must
                    // exist in BM_Pruefgegenstandskonfiguration.
                    table.ForeignKey(
                        name: "FK_BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata_B~1",
                        column: x => x.SetupDataLevel2ID,
                        principalTable: "BM_Pruefgegenstandskonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Named marker positions (X, Y) per configuration.
            migrationBuilder.CreateTable(
                name: "BM_ReflektiveFussmarkenposition",
                columns: table => new
                {
                    Name = table.Column<string>(nullable: false),
                    PruefgegenstandskonfigurationID = table.Column<int>(nullable: false),
                    X = table.Column<double>(nullable: false),
                    Y = table.Column<double>(nullable: false)
                },
                constraints: table =>
                {
                    // A marker name may appear once per configuration and may repeat across
                    // configurations. Example: ("A", 1) and ("A", 2) coexist, while a second ("A",
                    // 1) is rejected.
                    table.PrimaryKey("PK_BM_ReflektiveFussmarkenposition", x => new { x.Name, x.PruefgegenstandskonfigurationID });
                    // The configuration ID is required and must exist, and Restrict keeps it while
                    // markers remain.
                    table.ForeignKey(
                        name: "FK_BM_ReflektiveFussmarkenposition_BM_Pruefgegenstandskonfigur~",
                        column: x => x.PruefgegenstandskonfigurationID,
                        principalTable: "BM_Pruefgegenstandskonfiguration",
                        principalColumn: "ID",
                        onDelete: ReferentialAction.Restrict);
                });

            // Guid-keyed target positions. ZeitfensterID has no foreign key. The link to
            // BM_Zeitfenster runs through ZeitfensterProbandenklasse_ID together with
            // ZeitfensterID1.
            migrationBuilder.CreateTable(
                name: "BM_Sollpositionen",
                columns: table => new
                {
                    ID = table.Column<Guid>(nullable: false),
                    X = table.Column<double>(nullable: false),
                    Y = table.Column<double>(nullable: false),
                    Z = table.Column<double>(nullable: false),
                    ZeitfensterID = table.Column<Guid>(nullable: false),
                    ZeitfensterProbandenklasse_ID = table.Column<int>(nullable: false),
                    ZeitfensterID1 = table.Column<Guid>(nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BM_Sollpositionen", x => x.ID);
                    // Composite foreign key matching the (Probandenklasse_ID, ID) alternate key of
                    // BM_Zeitfenster. Both columns are NOT NULL, so every row is checked. Example:
                    // (5, g) is accepted only if window g exists with Probandenklasse_ID 5; the
                    // same g under class 6 is rejected.
                    table.ForeignKey(
                        name: "FK_BM_Sollpositionen_BM_Zeitfenster_ZeitfensterProbandenklasse_~",
                        columns: x => new { x.ZeitfensterProbandenklasse_ID, x.ZeitfensterID1 },
                        principalTable: "BM_Zeitfenster",
                        principalColumns: new[] { "Probandenklasse_ID", "ID" },
                        onDelete: ReferentialAction.Restrict);
                });

            // PostgreSQL does not index foreign key columns on its own. These indexes serve joins
            // from dependents and the scan the database runs when a principal row is deleted or
            // re-keyed, which Restrict requires. This one covers SessionID1.
            migrationBuilder.CreateIndex(
                name: "IX_BM_AdministrativeParameter_SessionID1",
                table: "BM_AdministrativeParameter",
                column: "SessionID1");

            // Speeds finding the conversion factors of a given platform configuration.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Componentconvartionfactor_Kraftmessplattformkonfiguration~",
                table: "BM_Componentconvartionfactor",
                column: "Kraftmessplattformkonfiguration_Id_ID");

            // Supports the required foreign key from devices to BM_Messtechnikkonfigurationen.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Geraeteinformationen_Messtechnikkonfigurationen_ID",
                table: "BM_Geraeteinformationen",
                column: "Messtechnikkonfigurationen_ID");

            // Index on the optional BM_Iso1 link column, shortened with "~" to fit the name limit.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Iso1_Wurfobjektkonfiguration_Wurfobjekt_Wurfobjektkonfig~",
                table: "BM_Iso1",
                column: "Wurfobjektkonfiguration_Wurfobjekt_Wurfobjektkonfiguration_ID");

            // Lets the database find calibration files of a camera row without scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Kameracalibrationsdatei_Kamerasystemkonfiguration_Kameras~",
                table: "BM_Kameracalibrationsdatei",
                column: "Kamerasystemkonfiguration_Kameras_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Kameracalibrationsdatei_Musterbild_Kameracalibrationsdatei~",
                table: "BM_Kameracalibrationsdatei_Musterbild",
                column: "Kameracalibrationsdatei_ID");

            // Covers the optional owner column of camera rows.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Kamerasystemkonfiguration_Kameras_Kamerasystemkonfigurati~",
                table: "BM_Kamerasystemkonfiguration_Kameras",
                column: "Kamerasystemkonfiguration_ID");

            // Serves the required link from positions to calibration files.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Kameraposition_KameracalibrationsdateiID",
                table: "BM_Kameraposition",
                column: "KameracalibrationsdateiID");

            // The two platform-dependent tables below each get an index on their owner column.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Kraftmessplattformkonfiguration_Cablelengths_Kraftmessp~",
                table: "BM_Kraftmessplattformkonfiguration_Cablelengths",
                column: "Kraftmessplattformkonfiguration_Id_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Kraftmessplattformkonfiguration_Calibrationplateform_Kra~",
                table: "BM_Kraftmessplattformkonfiguration_Calibrationplateform",
                column: "Kraftmessplattformkonfiguration_Id_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_KoordinatensystemAxes_KoordinatenSystemGuid",
                table: "BM_KoordinatensystemAxes",
                column: "KoordinatenSystemGuid");

            // SetupDataLevel2ID is the second key column, so the composite key index cannot serve
            // it; this index does.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Leveldata2_Kameracalibrationsdatei_SetupDataLevel2ID",
                table: "BM_Leveldata2_Kameracalibrationsdatei",
                column: "SetupDataLevel2ID");

            // Same reason: the key index of this link table leads with the other column.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata_Se~",
                table: "BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata",
                column: "SetupDataLevel2ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Leveldata2_Sensorkoordinaten_BM_Leveldata_SetupDataLevel2~",
                table: "BM_Leveldata2_Sensorkoordinaten_BM_Leveldata",
                column: "SetupDataLevel2ID");

            // Supports lookups of measurement configurations by system configuration.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Messtechnikkonfigurationen_Testsystemkonfiguration_ID",
                table: "BM_Messtechnikkonfigurationen",
                column: "Testsystemkonfiguration_ID");

            // SessionID is not part of the key here, so this index is the only one that serves
            // lookups by it.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Medicaldata_SessionID",
                table: "BM_Medicaldata",
                column: "SessionID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Metadata_SessionID",
                table: "BM_Metadata",
                column: "SessionID");

            // PruefungID is the second key column of BM_MusterbildFiles, so it needs this index.
            migrationBuilder.CreateIndex(
                name: "IX_BM_MusterbildFiles_PruefungID",
                table: "BM_MusterbildFiles",
                column: "PruefungID");

            // Covers the optional owner link of BM_Probandenklasse.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Probandenklasse_GehörTo_ID",
                table: "BM_Probandenklasse",
                column: "GehörTo_ID");

            // Index on ProbandenklasseID (capital ID), the column that carries the foreign key;
            // Probandenklasseid gets none.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Probandenklasse_Probandenmodelgroup_ProbandenklasseID",
                table: "BM_Probandenklasse_Probandenmodelgroup",
                column: "ProbandenklasseID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Probandenpfad_BM_Probandenklasse_ID",
                table: "BM_Probandenpfad",
                column: "BM_Probandenklasse_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Probandenpfadposition_Probandenpfad_ID",
                table: "BM_Probandenpfadposition",
                column: "Probandenpfad_ID");

            // Wurfobjektkonfig_ID is the second key column, so lookups by it alone need this
            // index.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Pruefgegenstand_Wurfobjektkonfig_Wurfobjektkonfig_ID",
                table: "BM_Pruefgegenstand_Wurfobjektkonfig",
                column: "Wurfobjektkonfig_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Pruefzeitfenster_KonfiguriertInkl_ID",
                table: "BM_Pruefzeitfenster",
                column: "KonfiguriertInkl_ID");

            // Serves the second self-link column of BM_Pruefzeitfenster_Soll, which the key index
            // does not lead with.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Pruefzeitfenster_Soll_BM_Zeitfenster_SollerZeit_ID",
                table: "BM_Pruefzeitfenster_Soll",
                column: "BM_Zeitfenster_SollerZeit_ID");

            // Serves lookups of links by language.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Pruefung_Sprachversion_Sprachversionen_ID",
                table: "BM_Pruefung_Sprachversion",
                column: "Sprachversionen_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_ReflektiveFussmarkenposition_PruefgegenstandskonfigurationID",
                table: "BM_ReflektiveFussmarkenposition",
                column: "PruefgegenstandskonfigurationID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Sensorkoordinaten_KoordinatenSystemGuid",
                table: "BM_Sensorkoordinaten",
                column: "KoordinatenSystemGuid");

            // Column order matches the composite foreign key to BM_Zeitfenster, so checks and
            // joins on that pair can use it.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Sollpositionen_ZeitfensterProbandenklasse_ID_ZeitfensterID1",
                table: "BM_Sollpositionen",
                columns: new[] { "ZeitfensterProbandenklasse_ID", "ZeitfensterID1" });

            // Vorname is the last of the five key columns, so the key index cannot serve lookups
            // by it.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Systemkonfiguration_Formparameter_Vorname",
                table: "BM_Systemkonfiguration_Formparameter",
                column: "Vorname");

            // Index on the text column that lists platform configuration IDs; the key index starts
            // with TestkonfigurationID.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Testkonfiguration_Kraftmessplattformkonfiguration_Kraftme~",
                table: "BM_Testkonfiguration_Kraftmessplattformkonfiguration",
                column: "Kraftmessplattformkonfiguration_IDs");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Umgebungsbedingung_Configuration_ID",
                table: "BM_Umgebungsbedingung",
                column: "Configuration_ID");

            // Covers the second link column of BM_Versuchsanordnung_BM_Pruefgegenstand.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Versuchsanordnung_BM_Pruefgegenstand_BM_Versuchsanordnung~",
                table: "BM_Versuchsanordnung_BM_Pruefgegenstand",
                column: "BM_Versuchsanordnung_ID");

            // Covers BM_Versuchskombination_ID, the second key column of the user list link.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Versuchskombination_BM_Benutzerliste_BM_Versuchskombinat~",
                table: "BM_Versuchskombination_BM_Benutzerliste",
                column: "BM_Versuchskombination_ID");

            migrationBuilder.CreateIndex(
                name: "IX_BM_Versuchskombination_BM_Versuchsanordnung_Versuchsanordnu~",
                table: "BM_Versuchskombination_BM_Versuchsanordnung",
                column: "Versuchsanordnung_ID");

            // A plain index on the same column as the unique constraint declared in
            // BM_Wurfbereitschaft.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Wurfbereitschaft_Probandenklasse_ID",
                table: "BM_Wurfbereitschaft",
                column: "Probandenklasse_ID");

            // Non-unique index on the owner column of BM_Zeitfenster.
            migrationBuilder.CreateIndex(
                name: "IX_BM_Zeitfenster_Probandenklasse_ID",
                table: "BM_Zeitfenster",
                column: "Probandenklasse_ID");
        }

        /// <summary>
        /// EF Core runs Down when the database is moved back before this migration. Dropping a
        /// table also removes its keys, indexes and its own foreign keys, so no separate DropIndex
        /// or DropForeignKey calls appear. PostgreSQL refuses to drop a table that another existing
        /// table still references without CASCADE, so the order of these calls matters.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Goes before BM_Session, whose key its foreign key targets.
            migrationBuilder.DropTable(
                name: "BM_AdministrativeParameter");

            migrationBuilder.DropTable(
                name: "BM_Anferderungsklasse");

            migrationBuilder.DropTable(
                name: "BM_AngeforderteKlassen");

            migrationBuilder.DropTable(
                name: "BM_Componentconvartionfactor");

            migrationBuilder.DropTable(
                name: "BM_Fehlercodeliste");

            // Dropped before BM_Messtechnikkonfigurationen, which its required foreign key
            // references.
            migrationBuilder.DropTable(
                name: "BM_Geraeteinformationen");

            // Dropped before BM_Wurfobjektkonfiguration_BM_Wurfobjekt, its principal.
            migrationBuilder.DropTable(
                name: "BM_Iso1");

            // Removed before BM_KoordinatenSystem, whose GUID it references.
            migrationBuilder.DropTable(
                name: "BM_KoordinatensystemAxes");

            // Dependent of BM_Kameracalibrationsdatei, which is dropped later.
            migrationBuilder.DropTable(
                name: "BM_Kameracalibrationsdatei_Musterbild");

            // This table and the next one reference BM_Kraftmessplattformkonfiguration and go
            // before it.
            migrationBuilder.DropTable(
                name: "BM_Kraftmessplattformkonfiguration_Cablelengths");

            migrationBuilder.DropTable(
                name: "BM_Kraftmessplattformkonfiguration_Calibrationplateform");

            migrationBuilder.DropTable(
                name: "BM_Kamerasystemkonfiguration_Kameras");

            migrationBuilder.DropTable(
                name: "BM_Kameraposition");

            // The BM_Leveldata link tables are dropped here, before BM_Leveldata itself.
            migrationBuilder.DropTable(
                name: "BM_BM_Leveldata2_Travektors");

            migrationBuilder.DropTable(
                name: "BM_Leveldata2_Kameracalibrationsdatei");

            migrationBuilder.DropTable(
                name: "BM_Leveldata2_Pruefgegenstandskonfiguration_BM_Leveldata");

            migrationBuilder.DropTable(
                name: "BM_Leveldata2_Sensorkoordinaten_BM_Leveldata");

            migrationBuilder.DropTable(
                name: "BM_Lizenzeliste");

            // BM_Medicaldata and BM_Metadata reference BM_Session and are dropped before it.
            migrationBuilder.DropTable(
                name: "BM_Medicaldata");

            migrationBuilder.DropTable(
                name: "BM_Metadata");

            // Dropped before BM_Pruefung, which its PruefungID references.
            migrationBuilder.DropTable(
                name: "BM_MusterbildFiles");

            // Dropped before BM_Probandenklasse.
            migrationBuilder.DropTable(
                name: "BM_Probandenklasse_Probandenmodelgroup");

            // Points are dropped before their BM_Probandenpfad rows' table.
            migrationBuilder.DropTable(
                name: "BM_Probandenpfadposition");

            migrationBuilder.DropTable(
                name: "BM_Pruefgegenstand_Versuchsanordnung");

            migrationBuilder.DropTable(
                name: "BM_Pruefgegenstand_Wurfobjektkonfig");

            migrationBuilder.DropTable(
                name: "BM_Pruefgegenstandskonfiguration");

            // Both foreign keys of this link point at BM_Pruefzeitfenster.
            migrationBuilder.DropTable(
                name: "BM_Pruefzeitfenster_Soll");

            // Goes before both BM_Pruefung and BM_Sprachversion, which it references.
            migrationBuilder.DropTable(
                name: "BM_Pruefung_Sprachversion");

            migrationBuilder.DropTable(
                name: "BM_ReflektiveFussmarkenposition");

            migrationBuilder.DropTable(
                name: "BM_Systemkonfiguration_Formparameter");

            // Dropped before BM_Testkonfiguration, its principal.
            migrationBuilder.DropTable(
                name: "BM_Testkonfiguration_Kraftmessplattformkonfiguration");

            // Dropped before BM_Umgebungskonfiguration.
            migrationBuilder.DropTable(
                name: "BM_Umgebungsbedingung");

            // The three link tables here go before BM_Versuchsanordnung, BM_Versuchskombination
            // and BM_Benutzerliste.
            migrationBuilder.DropTable(
                name: "BM_Versuchsanordnung_BM_Pruefgegenstand");

            migrationBuilder.DropTable(
                name: "BM_Versuchskombination_BM_Benutzerliste");

            migrationBuilder.DropTable(
                name: "BM_Versuchskombination_BM_Versuchsanordnung");

            // Dropped ahead of BM_Probandenklasse, which its foreign key and unique key depend on.
            migrationBuilder.DropTable(
                name: "BM_Wurfbereitschaft");

            // Dropped before BM_Zeitfenster, whose alternate key its composite foreign key
            // targets.
            migrationBuilder.DropTable(
                name: "BM_Sollpositionen");

            // Comes after the three tables that reference its ID: the pattern images, the
            // positions and the BM_Leveldata link.
            migrationBuilder.DropTable(
                name: "BM_Kameracalibrationsdatei");

            // Goes after BM_Iso1 and before BM_Wurfobjektkonfiguration, matching its place between
            // them in the reference chain.
            migrationBuilder.DropTable(
                name: "BM_Wurfobjektkonfiguration_BM_Wurfobjekt");

            // All three tables referencing this text key were dropped earlier.
            migrationBuilder.DropTable(
                name: "BM_Kraftmessplattformkonfiguration");

            // The link tables referencing BM_Leveldata are already gone at this point.
            migrationBuilder.DropTable(
                name: "BM_Leveldata");

            // Dropped after BM_Geraeteinformationen and before BM_Testsystemkonfiguration.
            migrationBuilder.DropTable(
                name: "BM_Messtechnikkonfigurationen");

            // Goes after its BM_Leveldata link table and before BM_KoordinatenSystem.
            migrationBuilder.DropTable(
                name: "BM_Sensorkoordinaten");

            // BM_AdministrativeParameter, BM_Medicaldata and BM_Metadata are dropped earlier.
            migrationBuilder.DropTable(
                name: "BM_Session");

            // Dropped after BM_Probandenpfadposition and before BM_Probandenklasse.
            migrationBuilder.DropTable(
                name: "BM_Probandenpfad");

            // Its dependents BM_MusterbildFiles and BM_Pruefung_Sprachversion are dropped earlier.
            migrationBuilder.DropTable(
                name: "BM_Pruefung");

            migrationBuilder.DropTable(
                name: "BM_Sprachversion");

            // Dropped after BM_Messtechnikkonfigurationen, whose required foreign key points here.
            migrationBuilder.DropTable(
                name: "BM_Testsystemkonfiguration");

            migrationBuilder.DropTable(
                name: "BM_Umgebungskonfiguration");

            migrationBuilder.DropTable(
                name: "BM_Versuchsanordnung");

            migrationBuilder.DropTable(
                name: "BM_Versuchskombination");

            migrationBuilder.DropTable(
                name: "BM_Benutzerliste");

            migrationBuilder.DropTable(
                name: "BM_Wurfobjektkonfiguration");

            migrationBuilder.DropTable(
                name: "BM_Kamerasystemkonfiguration");

            migrationBuilder.DropTable(
                name: "BM_Testkonfiguration");

            migrationBuilder.DropTable(
                name: "BM_LSL3Datei");

            migrationBuilder.DropTable(
                name: "BM_KoordinatenSystem");

            // Goes after BM_Sollpositionen and before BM_Probandenklasse, which its
            // Probandenklasse_ID references.
            migrationBuilder.DropTable(
                name: "BM_Zeitfenster");

            // Dropped after BM_Probandenklasse_Probandenmodelgroup, BM_Probandenpfad,
            // BM_Wurfbereitschaft and BM_Zeitfenster, which all reference it.
            migrationBuilder.DropTable(
                name: "BM_Probandenklasse");

            // Dropped after BM_Probandenklasse, whose GehörTo_ID references this table's key.
            migrationBuilder.DropTable(
                name: "BM_Pruefgegenstand");
        }
    }
}
#pragma warning restore 1591
