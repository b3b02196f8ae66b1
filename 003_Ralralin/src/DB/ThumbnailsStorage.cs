using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// The thumbnail of a document record, in its own table.
    /// </summary>
    public class ThumbnailsStorage
    {
        [Key]
        public int ThumbnailsStorageId { get; set; }

        public int DocRecordId { get; set; }
        public byte[] Image { get; set; }
    }
}
