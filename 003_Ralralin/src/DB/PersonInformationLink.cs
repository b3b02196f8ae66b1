using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// A further way to reach a person (another phone, mail or web address), kept beside the
    /// person's main record.
    /// </summary>
    public class PersonInformationLink
    {
        [Required]
        [Key]
        public int PersonInformationLinkId { get; set; }

        [Required]
        public string Kind { get; set; }

        public string Value { get; set; }

        public virtual Person Person { get; set; }
    }
}
