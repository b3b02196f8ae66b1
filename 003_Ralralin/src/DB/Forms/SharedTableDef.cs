/*
 * Names the column positions used to read rows of the reference-list tables, and the reserved
 * entry names each list keeps, reached through one class per table.
 */
namespace Ralralin.DB.Forms
{
    /// <summary>
    /// Column positions of the table DBListsManagerForm.FillDataTableWithSharedDef builds.
    /// </summary>
    public enum SharedTableDef
    {
        /// <summary>
        /// Cast to int to index DataRow columns; DbListItemEditor reads Id as the entry's name and
        /// Description as its text.
        /// </summary>
        Id,
        Name,
        Description,
        Arch,
        IsDefault
    }

    /// <summary>
    /// Names of the entries that every reference list keeps and whose name can't be changed.
    /// </summary>
    public class ReservedRecordNames
    {
        /// <summary>
        /// Reserved names shared by every table class below through inheritance.
        /// </summary>
        public const string DefaultRecordName = "<default>";
        public const string InvalidRecordName = "<invalid>";
        public const string LegacyRecordName = "<legacy>";
    }

    /// <summary>
    /// Empty subclasses, so each table's reserved names are reached through its own class name.
    /// </summary>
    public class tbl_Professions : ReservedRecordNames { }
    public class tbl_Organizations : ReservedRecordNames { }
    public class tbl_Testtypes : ReservedRecordNames { }
    public class tbl_MeasureSystems : ReservedRecordNames { }
    public class tbl_AmbulatoryAids : ReservedRecordNames { }
    public class tbl_AssistiveDevices : ReservedRecordNames { }
    public class tbl_Categories : ReservedRecordNames { }
    public class tbl_CaptureViews : ReservedRecordNames { }
    public class tbl_Views : ReservedRecordNames { }
    public class tbl_CustomPlans : ReservedRecordNames { }
    public class tbl_CustomVariables : ReservedRecordNames { }
    public class tbl_CustomGraphs : ReservedRecordNames { }
    public class tbl_CustomMarkers : ReservedRecordNames { }
    public class tbl_CustomSegments : ReservedRecordNames { }
    public class tbl_CustomAverages : ReservedRecordNames { }
}
