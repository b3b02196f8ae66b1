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

    public static class StreamedFileStorageMethodExtensions
    {
        /// <summary>True when the bytes are kept in the entity's own row.</summary>
        public static bool IsEntityStored(this StreamedFileStorageMethod method)
        {
            return method == StreamedFileStorageMethod.DatabaseRecord;
        }

        /// <summary>True when the bytes are kept in the entity's row as a blob.</summary>
        public static bool IsEntityStored_And_BLOB(this StreamedFileStorageMethod method)
        {
            return method == StreamedFileStorageMethod.DatabaseRecord;
        }
    }
}
