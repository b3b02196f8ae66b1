using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// This class holds understanding of sharable data in the database
    /// </summary>
    public class SharedDefinition
    {
        /// <summary>
        /// This is the id of the record as found in the database.
        /// </summary>
        [Required, Key]
        public int SharedDefinitionId { get; protected set; }

        /// <summary>
        /// Required, so every stored definition must carry a type alongside its data.
        /// </summary>
        [Required]
        public DefinitionTypes DefType { get; set; }

        /// <summary>
        /// This is a binary containing the data
        /// </summary>
        [Required]
        public byte[] Data { get; set; }

        /// <summary>
        /// This is the filename that corresponds to the data
        /// </summary>
        public string Filename { get; set; }

        /// <summary>
        /// Description shown in the lists manager.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }

        /// <summary>
        /// Constructor for the purpose of entity framework only. Do not use.
        /// </summary>
        protected SharedDefinition() { }
        /// <summary>
        /// Do not use. Constructor for entity framework only and this class will not work without Entity framework.
        /// </summary>
        /// <returns>Null</returns>
        public static SharedDefinition CreateSharedDefinitionUnsafe()
        {
            // Always returns null, so this cannot be used to obtain a working instance.
            return null;
        }
        /// <summary>
        /// This is the constructor for the class. It sets the definition type and the
        /// definition data.
        /// </summary>
        /// <param name="deftype">The type of the definition</param>
        /// <param name="data">The byte[] containing the definition in Bytes</param>
        public SharedDefinition(DefinitionTypes deftype, byte[] data)
        {
            // The array reference is stored as passed, and a null array or a missing filename is
            // not rejected here; the required data is only enforced when saving.
            this.DefType = deftype;
            this.Data = data;
        }

        /// <summary>
        /// This is a factory block
        /// </summary>
        /// <param name="deftype">The type of the definition</param>
        /// <param name="data">The byte[] containing the definition in Bytes</param>
        public static SharedDefinition Create(DefinitionTypes deftype, byte[] data)
        {
            // Unlike View.Create, this does not attach the object to a context, so the caller must
            // add it before saving.
            SharedDefinition worker = new SharedDefinition(deftype, data);
            return worker;
        }
    }
}
