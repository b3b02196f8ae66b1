using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Ralralin.DB;
using Ralralin.UserControls;

namespace Ralralin.DB
{
    /// <summary>
    /// A profession for a test subject
    /// </summary>
    public class Profession
    {
        /// <summary>
        /// A unique profession id
        /// </summary>
        private string _professionId;

        /// <summary>
        /// Description of the profession
        /// </summary>
        private string _description;

        /// <summary>
        /// Collection of persons that have the profession
        /// </summary>
        private ICollection<Referent> _referents;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="professionId">Id for the profession</param>
        public Profession(string professionId)
        {
            // Description starts as an empty string rather than null, so callers can use it
            // without a null check.
            _professionId = professionId;
            _description = "";
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Profession()
        {
            // _referents is left null in both constructors, so code that walks Referents on a new,
            // unloaded Profession must handle null.
            _description = "";
            _professionId = "";
        }
        
        /// <summary>
        /// A unique profession id
        /// </summary>
        [Required]
        [Key]
        public string ProfessionId { get => _professionId; protected set => _professionId = value; }
        
        /// <summary>
        /// Description of the profession
        /// </summary>
        public string Description { get => _description; set => _description = value; }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }

        /// <summary>
        /// Collection of persons that have the profession
        /// </summary>
        public virtual ICollection<Referent> Referents { get => _referents; protected set => _referents = value; }
    }
}
