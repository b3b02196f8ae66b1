using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralralin.DB
{
    /// <summary>
    /// A video file of a test, one row of the BinFile table: its name, bytes and description,
    /// tied to the test and its document record.
    /// </summary>
    [Table("BinFile")]
    public class DatasetBinFile
    {
        [Key]
        public int BinFileId { get; set; }

        public int DocRecordId { get; set; }
        public int TestId { get; set; }

        [Column("FileName")]
        public string Nom { get; set; }

        [Column("StreamedFile")]
        public byte[] Video { get; set; }

        public int ByteCount { get; set; }

        [Column("FileDescription")]
        public string Description { get; set; }

        public DateTime CrDate { get; set; }

        public StreamedFileStorageMethod VideoStorageMethod { get; set; }

        /// <summary>True while the video is not stored yet.</summary>
        public bool IsChanged() => BinFileId == 0;
    }
}
