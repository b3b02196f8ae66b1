using System.ComponentModel.DataAnnotations;
using System.Media;

namespace Ralralin.DB
{
    /// <summary>
    /// A FootContact records information about when a foot is in contact with the ground and information about the foot contact itself.
    /// </summary>
    public class FootContact
    {
        #region Internal Properties for Database
        /// <summary>
        /// Gets the id, which is also the primary key for the database.
        /// </summary>
        [Required, Key]
        public int FootContactId { get; protected set; }
        /// <summary>
        /// Gets or sets the time that the foot started striking the ground.
        /// </summary>
        [Required]
        public double Start { get; set; }
        /// <summary>
        /// Gets or sets the time that the foot finished striking the ground.
        /// </summary>
        [Required]
        public double End { get; set; }
        /// <summary>
        /// Gets or sets the time that terminal stance started.
        /// </summary>
        public double? TerminalStanceStart { get; set; }
        /// <summary>
        /// Gets or sets the position that the foot started striking the ground.
        /// </summary>
        public virtual FPoint3D StartPosition { get; set; }
        /// <summary>
        /// Gets or sets the position that the foot finished striking the ground.
        /// </summary>
        public virtual FPoint3D EndPosition { get; set; }
        /// <summary>
        /// Gets or sets the position of the fore foot at the start of the foot contact.
        /// </summary>
        public virtual FPoint3D ForeFootStartPosition { get; set; }
        /// <summary>
        /// Gets or sets the position of the fore foot at the end of the foot contact.
        /// </summary>
        public virtual FPoint3D ForeFootEndPosition { get; set; }
        /// <summary>
        /// Gets or sets the foot support associated with this foot contact
        /// </summary>
        public virtual FootSupport FootSupport { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor for the purpose of entity framework only. Do not use.
        /// </summary>
        protected FootContact() { }
        /// <summary>
        /// Do not use. Constructor for entity framework only and this class will not work without Entity framework.
        /// </summary>
        /// <returns>Null</returns>
        public static FootContact CreateFootContactUnsafe()
        {
            // Callers always get null here, so any result must be null-checked before use; Entity
            // Framework builds instances through the protected constructor instead.
            return null;
        }
        /// <summary>
        /// Constructor for Footcontact
        /// </summary>
        /// <param name="start">starting time in milliseconds</param>
        /// <param name="end">ending time in milliseconds</param>
        public FootContact(double start, double end)
        {
            // Times are stored exactly as given, with no check that end falls after start, so an
            // inverted or zero-length contact is saved unchanged.
            this.Start = start;
            this.End = end;
        }
        /// <summary>
        /// Creates a foot contact object
        /// </summary>
        /// <param name="start">starting time in milliseconds</param>
        /// <param name="end">ending time in milliseconds</param>
        /// <returns></returns>
        public static FootContact Create(double start, double end)
        {
            // Positions, terminal stance and foot support stay unset here and must be assigned
            // afterwards; the nullable terminal stance start stays null until then.
            return new FootContact(start, end);
        }

        #endregion
    }
}
