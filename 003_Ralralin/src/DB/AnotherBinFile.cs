using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// A file of a document record kept as a database row when blobs go to the database.
    /// </summary>
    public class AnotherBinFile
    {
        [Key]
        public int AnotherBinFileId { get; set; }

        public int DocRecordId { get; set; }
        public int TestId { get; set; }
        public string FileName { get; set; }
        public StreamedFileStorageMethod StreamedFileStorageMethod { get; set; }
        public byte[] StreamedFileStorage { get; set; }
        public int ByteCount { get; set; }
        public string FileDescription { get; set; }
    }

    /// <summary>Where the bytes of a stored file are kept.</summary>
    public enum StreamedFileStorageMethod
    {
        DatabaseRecord
    }
}
