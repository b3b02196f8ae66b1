/*
 * Holds one data part of a document record. It carries a typed byte payload, a flag telling
 * whether that payload holds a path, an optional path string, optional channel and part numbering,
 * and further file, format and storage fields. The public constructor requires a DocRecord and
 * adds the new part to that record's DocDataSet when the collection exists; Create also rejects a
 * null payload. Neither constructor sets the DocRecord navigation property or DocRecordId, so a
 * new part's only tie to its record is its place in DocDataSet. DocDataId has a public setter,
 * unlike the keys of Calibration and DocDefinition.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace Ralralin.DB
{
    public class DocData
    {
        private int docDataId;
        private DataTypes dataType;
        private byte[] data;
        private bool dataIsLocalPath;
        private string dataPath;
        /// <summary>
        /// Channel, PartIndex and PartCount are null when unset, and nothing here checks PartIndex
        /// against PartCount.
        /// </summary>
        private int? channel;
        private int? partIndex;
        private int? partCount;

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected DocData() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocData CreateDocDataUnsafe() { return new DocData(); }

        /// <summary>
        /// The null check runs before any field is set, so a failing call leaves no half-built part
        /// in any collection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DocData(DataTypes datatype, byte[] data, DocRecord _docrecord0, bool dataislocalpath = false) {
            if (_docrecord0 == null) throw new ArgumentNullException(nameof(_docrecord0));
            dataType = datatype;
            this.data = data;
            dataIsLocalPath = dataislocalpath;
            // DocDataSet is null on a DocRecord made by its parameterless constructor or by
            // CreateDocRecordUnsafe, and then this add is skipped without notice. DocRecord.Create
            // and DocRecord(byte[]) start the set as a List, so in that case the part is appended.
            _docrecord0.DocDataSet?.Add(this);
        }

        /// <summary>
        /// Checks data before _docrecord0, so Create(t, null, null) reports data. Only the public
        /// constructor, called directly, accepts a null payload.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DocData Create(DataTypes datatype, byte[] data, DocRecord _docrecord0, bool dataislocalpath = false) {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (_docrecord0 == null) throw new ArgumentNullException(nameof(_docrecord0));

            return new DocData(datatype, data, _docrecord0, dataislocalpath);
        }

        // Properties
        [Required]
        [Key]
        public int DocDataId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return docDataId;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                docDataId = value;
            }
        }

        [Required]
        public DataTypes DataType {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return dataType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                dataType = value;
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

        [Required]
        public bool DataIsLocalPath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return dataIsLocalPath; //True = Data represents a path to the data, not the data itself!
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                dataIsLocalPath = value;
            }
        }

        public string DataPath {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return dataPath; // This might be a relative path!
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                dataPath = value;
            }
        }

        public int? Channel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return channel;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                channel = value;
            }
        }

        public int? PartIndex {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return partIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                partIndex = value;
            }
        }

        public int? PartCount {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return partCount;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                partCount = value;
            }
        }

        /// <summary>The record this part belongs to (the other side of DocRecord.DocDataSet).</summary>
        public virtual DocRecord DocRecord { get; set; }
        /// <summary>
        /// This is nullable, so a part can exist without a record key, and both constructors leave
        /// it null.
        /// </summary>
        public int? DocRecordId { get; set; }

        /// <summary>The test the part was saved with.</summary>
        public virtual Test Test { get; set; }

        /// <summary>The part's file name, and its format label ("Video", "Vidéo"...).</summary>
        public string DirFile { get; set; }
        public string DocFormat { get; set; }

        /// <summary>The part's file bytes and image bytes, and where each is kept.</summary>
        public byte[] FileStorage { get; set; }
        public StreamedFileStorageMethod FileStorageMethod { get; set; }
        public byte[] ImageStorage { get; set; }
        public StreamedFileStorageMethod ImageStorageMethod { get; set; }
    }
}
