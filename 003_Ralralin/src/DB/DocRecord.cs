using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    /// <summary>
    /// A recorded document. Its data parts, definitions and calibration links hang off it as
    /// navigation collections.
    /// </summary>
    public class DocRecord
    {
        private int docRecordId;
        private byte[] data;
        private ICollection<DocData> docDataSet;
        private ICollection<DocDefinition> docDefinitionSet;
        private ICollection<CalibrationDocRecord> calibrationDocRecords;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocRecord() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocRecord CreateDocRecordUnsafe() { return new DocRecord(); }

        /// <summary>
        /// Null data is accepted here, although the Required column will fail on save. Create
        /// rejects it up front.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocRecord(byte[] data) {
            this.data = data;
            docDataSet = new List<DocData>();
            docDefinitionSet = new List<DocDefinition>();
            calibrationDocRecords = new List<CalibrationDocRecord>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocRecord Create(byte[] data) {
            // A zero-length array passes. Only null is refused.
            if (data == null) throw new ArgumentNullException(nameof(data));

            return new DocRecord(data);
        }

        /// <summary>
        /// The key is assigned by the database and stays zero before the first save; a stub can be given a known key and attached.
        /// </summary>
        [Required]
        [Key]
        public int DocRecordId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return docRecordId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                docRecordId = value;
            }
        }

        [Required]
        public byte[] Data {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return data;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                data = value;
            }
        }

        /// <summary>The test this record was saved for.</summary>
        public int TestId { get; set; }

        /// <summary>The key of the patient the record belongs to.</summary>
        public int PfObjectKey { get; set; }

        public string Notes { get; set; }

        /// <summary>Non-zero keeps the record out of the results.</summary>
        public int ExcludeFromResults { get; set; }

        /// <summary>The store folder the record's files go under, and the record's file name in it.</summary>
        public string Path { get; set; }
        public string DirFile { get; set; }
        public string FileName { get; set; }

        /// <summary>
        /// What the record is, copied from the record a new test starts from: the database link,
        /// document class and type, creating program, class and subject keys, trial type and name.
        /// </summary>
        public string DBLink { get; set; }
        public string DocClass { get; set; }
        public string DocType { get; set; }
        public string CrPgmId { get; set; }
        public int PfClassKey { get; set; }
        public int SubjectKey { get; set; }
        public string TrialType { get; set; }
        public string TrialName { get; set; }

        /// <summary>The link a record gets by default, and the folder its files go in.</summary>
        public const string csDefaultBDLink = "RalralinDB";
        public const string csFilesFolderName = "Files";

        /// <summary>The JPEG thumbnail kept with the record.</summary>
        public byte[] Thumbnail { get; set; }

        /// <summary>The thumbnail as stored, and where it is stored.</summary>
        public byte[] ThumbnailStorage { get; set; }
        public ThumbnailStorageMethod ThumbnailStorageMethod { get; set; }

        // Model representation above! - DocumentRecord exists in most cases on its own
        // Without Data (in Query), One may experience problems with the link optimizations/hidden navigationsproperties!
        public virtual ICollection<DocData> DocDataSet
        {
            // These collections stay null on a new instance until EF fills them, so check for null
            // or initialise them before adding items.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return docDataSet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                docDataSet = value;
            }
        }
        public virtual ICollection<DocDefinition> DocDefinitionSet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return docDefinitionSet;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                docDefinitionSet = value;
            }
        }
        /// <summary>
        /// This is the reverse side of the CalibrationDocRecord link, so one document can have many
        /// calibrations.
        /// </summary>
        public virtual ICollection<CalibrationDocRecord> CalibrationDocRecords {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return calibrationDocRecords;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set {
                calibrationDocRecords = value;
            }
        }
    }

    /// <summary>Where a document record's thumbnail is kept.</summary>
    public enum ThumbnailStorageMethod
    {
        Dedicated_Table
    }
}
