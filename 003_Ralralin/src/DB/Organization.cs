using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Drawing.Drawing2D;

namespace Ralralin.DB
{
    /// <summary>
    /// Organisation like an university, GRDS, ...
    /// </summary>
    public class Organization
    {
        /// <summary>
        /// Name of the organization
        /// </summary>
        private string _name;

        /// <summary>
        /// Phone of the organization
        /// </summary>
        private string _phone;

        /// <summary>
        /// Web of the organization
        /// </summary>
        private string _web;

        /// <summary>
        /// Description of the organization
        /// </summary>
        private string _description;

        /// <summary>
        /// Logo of the organization
        /// </summary>
        private byte[] _logo;

        /// <summary>
        /// Adress of the organization
        /// </summary>
        private Address _address;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">Name of the organisation</param>
        public Organization(string name)
        {
            // Only the key is set here. Phone, web, description, logo and address stay null, so
            // CountryName and GetLogo on such an instance must be used with care.
            OrganizationId = name;
        }
        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="organization">Organization to copy from.</param>
        public Organization(Organization organization)
        {
            Copy(organization);
        }

        /// <summary>
        /// Copies an organization
        /// </summary>
        /// <param name="organization">Orgnization to copy from.</param>
        public void Copy(Organization organization)
        {
            // The key is copied as well, so the copy identifies the same database row as the
            // source.
            OrganizationId = organization.OrganizationId;
            Phone = organization.Phone;
            Web = organization.Web;
            Description = organization.Description;
            // The logo is reset first so that a null source logo leaves no stale bytes behind.
            _logo = null;
            // Clone gives the copy its own array, so later edits to one logo's bytes do not show
            // in the other.
            if (organization.Logo != null) _logo = organization.Logo.Clone() as byte[];
            // The copy gets its own address, with the same details.
            Address = organization.Address == null ? null : new Address();
            organization.Address?.CopyTo(Address);
        }

        /// <summary>
        /// Returns the logo as an Image
        /// </summary>
        /// <returns>The logo</returns>
        public System.Drawing.Image GetLogo()
        {
            // A missing logo gives null rather than an exception.
            if (Logo == null)
                return null;

            // The stream is left open on purpose: GDI+ needs the source stream for the whole
            // lifetime of an image loaded with Image.FromStream.
            MemoryStream ms = new MemoryStream(Logo);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Name of the country
        /// </summary>
        public string CountryName
        {
            // The country lives on the Address entity; with a null Address both accessors throw
            // NullReferenceException.
            get => Address.Country;
            set => Address.Country = value;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public Organization()
        {
            // The parameterless constructor fills the text fields and the address with fixed
            // placeholder values; the logo stays null until it is assigned.
            _name = Constants.MoviaOrganizationName;
            _phone = "12345";
            _web = "12345";
            _description = "12345";
            _logo = null;
            Address = new Address("test", new Building("asldk", "asd"), new Appartment("asdasd", "asdqsd"));
        }

        /// <summary>
        /// A unique organization name that identifies the organization
        /// </summary>
        [Key]
        [Required]
        public string OrganizationId
        {
            get => _name;
            // The protected setter keeps the key fixed for callers; only the constructors, Copy
            // and the framework assign it.
            protected set => _name = value;
        }

        /// <summary>
        /// Phone number for this organization
        /// </summary>
        public string Phone
        {
            get => _phone;
            set => _phone = value;
        }

        /// <summary>
        /// Web address for this organization
        /// </summary>
        public string Web
        {
            get => _web;
            set => _web = value;
        }

        /// <summary>
        /// Description of the organization
        /// </summary>
        public string Description
        {
            get => _description;
            set => _description = value;
        }

        /// <summary>
        /// Archived entries stay for old records; default entries are offered first.
        /// </summary>
        public bool? IsArchive { get; set; }
        public bool? IsDefault { get; set; }

        /// <summary>
        /// The logo for this organization
        /// </summary>
        public byte[] Logo
        {
            get => _logo;
            set => _logo = value;
        }

        /// <summary>
        /// The address of this organization
        /// </summary>
        public virtual Address Address
        {
            get => _address;
            set => _address = value;
        }
    }
}
