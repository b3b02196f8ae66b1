using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Ralralin.UserControls;
using System.Drawing;
using System.IO;

namespace Ralralin.DB
{
    /// <summary>
    /// Defines a person in the database that can join tests. 
    /// </summary>
    public class Patient
    {
        /// <summary>
        /// ID of the person in the database.
        /// </summary>
        private int _patientId;

        /// <summary>
        /// ID of the Referenten that creates the Patient.
        /// </summary>
        private int _creatorId;

        /// <summary>
        /// Birthdate of the person. 
        /// </summary>
        private DateTime _birthDate;

        /// <summary>
        /// Date of creation of this person.
        /// </summary>
        private DateTime _creationDate;

        /// <summary>
        /// Birthplace of the person.
        /// </summary>
        private string _birthPlace;

        /// <summary>
        /// Phone number of the person. 
        /// </summary>
        private string _phone;

        /// <summary>
        /// Mail address of the person.
        /// </summary>
        private string _mail;

        /// <summary>
        /// The gender of the person. 
        /// </summary>
        private Gender _gender;

        /// <summary>
        /// Weight of the person. 
        /// </summary>
        private float? _weight;

        /// <summary>
        /// Bodysize of the person.
        /// </summary>
        private float _size;

        /// <summary>
        /// BiometricParameterset of the person.
        /// </summary>
        private BiometricParameterSet _biometricParameterSet;

        /// <summary>
        /// ShoeSize of the person.
        /// </summary>
        private ShoeSize _shoeSize;

        /// <summary>
        /// Category of the person. E.g. Girl B, or Boy A if person is a child.
        /// </summary>
        private SubjectCategory _subjectCategory;

        /// <summary>
        /// Profession of the person. 
        /// </summary>
        private Profession _profession;

        /// <summary>
        /// Person base object in the database. 
        /// </summary>
        private Person _person;

        /// <summary>
        /// Adress of the Person.
        /// </summary>
        private Address _address;

        /// <summary>
        /// Collection of all tests of this person. 
        /// </summary>
        private ICollection<Test> _tests;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="firstname">First name of the patient.</param>
        /// <param name="lastname">Last name of the patient.</param>
        public Patient(string firstname, string lastname)
        {
            // Every constructor creates a Person first, because FirstName, LastName, Comment and
            // Portrait all forward to it.
            _person = new Person();
            FirstName = firstname;
            LastName = lastname;
        }
        public Patient(int patientId, string firstname, string lastname, DateTime birthDate, string country)
        {
            // This overload sets the Person and the patient's birth date. Patient's own Address and
            // tests stay unset.
            _person = new Person(patientId, firstname, lastname, birthDate, country);
            BirthDate = birthDate;
        }
        public Patient(string firstname, string lastname, DateTime birthDate, string country, Byte[] portrait, string comment)
        {
            _person = new Person();
            FirstName = firstname;
            LastName = lastname;
            BirthDate = birthDate;
            // This sets Patient's own Address, while CountryName reads the Person's address, so
            // the country given here does not show through CountryName.
            _address = new Address(country, new Building("", ""), new Appartment("", ""));

            Portrait = portrait;
            Comment = comment;
        }

        /// <summary>
        /// Returns a string that is used for searching patients in the database.
        /// It is composed of patiend id, firstname, lastname, country name and birthdate.
        /// </summary>
        [NotMapped]
        public string SearchString
        {
            get
            {
                // The null branch goes back through FirstName and the other wrappers, which
                // dereference _person as well, so a Patient without a Person throws here too.
                if (_person == null)
                    return PatientId + FirstName + LastName + CountryName + BirthDate;
                else
                    return _person.PersonId + _person.FirstName + _person.LastName + _person.Address.Country +
                           _person.BirthDate;
            }
        }

        /// <summary>
        /// Returns the first- and lastname of the patient
        /// </summary>
        [NotMapped]
        public string FullName
        {
            get {
                // FirstName and LastName also dereference _person, so the null branch offers no
                // protection.
                if (_person == null)
                    return FirstName + " " + LastName;
                else
                    return _person.FirstName + " " + _person.LastName;
            }
        }

        /// <summary>
        /// The patient as lists show it: the full name.
        /// </summary>
        public override string ToString() => FullName;

        /// <summary>
        /// Returns last- and firstname of the person space separated.
        /// </summary>
        [NotMapped]
        public string LastNameFirstName
        {
            get
            {
                if (_person == null)
                    return LastName + " " + FirstName;
                else
                    return _person.LastName + " " + _person.FirstName;
            }
        }

        /// <summary>
        /// Returns first- and lastname of the person space separated.
        /// </summary>
        [NotMapped]
        public string FirstNameLastName
        {
            get
            {
                if (_person == null)
                    return FirstName + " " + LastName;
                else
                    return _person.FirstName + " " + _person.LastName;
            }
        }

        /// <summary>
        /// Firstname of the Person.
        /// </summary>
        [NotMapped]
        public string FirstName
        {
            get => _person.FirstName;
            set => _person.FirstName = value;
        }

        /// <summary>
        /// Last name of the person.
        /// </summary>
        [NotMapped]
        public string LastName
        {
            get => _person.LastName;
            set => _person.LastName = value;
        }

        /// <summary>
        /// Commentary of this person that can be inserted in the database.
        /// Used to add commentaries for some tests.
        /// </summary>
        [NotMapped]
        public string Comment
        {
            get => _person.Comment;
            set => _person.Comment = value;
        }


        /// <summary>
        /// Byte[] that represents a picture of the patient.
        /// </summary>
        [NotMapped]
        public Byte[] Portrait
        {
            get => _person.Portrait;
            set => _person.Portrait = value;
        }

        /// <summary>
        /// Name of the country the person lives.
        /// </summary>
        [NotMapped]
        public string CountryName
        {
            // This needs both a Person and the Person's Address. Patient.Address is a different
            // object.
            get => _person.Address.Country;
            set => _person.Address.Country = value;
        }

        /// <summary>
        /// Sets the portrait using the given filename
        /// It gets converted to a byte array that can be stored in the portrait table in the database
        /// </summary>
        /// <param name="pictFileName">The filename of the picture</param>
        public void SetPortrait(string pictFileName)
        {
            // The file is read whole into memory. A missing or unreadable file throws and leaves
            // the old portrait in place.
            this.Portrait = File.ReadAllBytes(pictFileName);
        }

        /// <summary>
        /// Returns the portrait as an Image
        /// </summary>
        /// <returns>The portrait</returns>
        public Image GetPortrait()
        {
            if (Portrait == null)
                return null;

            // The stream is not disposed because Image.FromStream needs it to stay open while the
            // image is used.
            MemoryStream ms = new MemoryStream(Portrait);
            return Image.FromStream(ms);
        }

        /// <summary>
        /// Copy this person into another
        /// </summary>
        /// <param name="person">Person to copy</param>
        public void Copy(Patient person)
        {
            // PatientId is copied too, so the target takes on the source's identity.
            this.PatientId = person.PatientId;
            this.FirstName = person.FirstName;
            this.LastName = person.LastName;
            this.BirthDate = person.BirthDate;
            // Address is shared by reference, not cloned, so both patients point at the same
            // Address entity.
            this.Address = person.Address;
            // The portrait array is shared, unlike Organization.Copy, which clones the logo bytes.
            this.Portrait = person.Portrait;
            this.Comment = person.Comment;
        }

        /// <summary>
        /// Gets the type of the column 
        /// </summary>
        /// <param name="testOrderingColumn"></param>
        /// <returns></returns>
        public static Type TypeOfPatientColumn(PatientColumns testOrderingColumn)
        {
            // This maps a sortable column to its CLR type. An enum value not listed here throws,
            // so each new PatientColumns member needs a case.
            switch (testOrderingColumn)
            {
                case PatientColumns.PatientId:
                    return typeof(int);


                case PatientColumns.FirstName:
                    return typeof(string);

                case PatientColumns.LastName:
                    return typeof(string);

                case PatientColumns.BirthDate:
                    return typeof(DateTime);

                case PatientColumns.Country:
                    return typeof(string);

                default:
                    throw new Exception("Failed to find patient testOrderingColumn!");
            }
        }

        
        /// <summary>
        /// Default constructor
        /// </summary>
        protected Patient()
        {
            // Used by Entity Framework and by CreatePatientUnsafe. The Person is created up front
            // so that the forwarding properties work before the entity is loaded.
            _person = new Person();
            _creatorId = 0;
            _tests = new List<Test>();
            // Comment goes through Person, which is why _person has to be set on the line before.
            Comment = "";
            _gender = Gender.male;
            _size = 1.0F;
        }

        /// <summary>
        /// This method makes a person bound to the person table in the database unsafe and resets
        /// the properties that determine it. To bind it again create a person with the person id.
        /// Copy from the unsafe person to it and update it.
        /// 
        /// Makes it possible to update every entry of the person exept the person ids
        /// and to insert the unsafe person into the database.
        /// 
        /// Mofits that have to return a serialized array as result can use this method.
        /// </summary>
        /// <returns>Unsave person bound to the person table in the database</returns>
        public static Patient CreatePatientUnsafe()
        {
            Patient p = new Patient();
            // Id 0 marks the Person as not yet stored, so that inserting it generates a new key.
            p._person.PersonId = 0;
            // An empty link list instead of null, so that code walking the links on an unbound
            // person does not throw.
            p._person.PersonInformationLinks = new List<PersonInformationLink>();

            // new DateTime() is DateTime.MinValue, 0001-01-01.
            p.BirthDate = new DateTime();
            // This goes through _person.Address. It needs Person's constructor to supply an
            // Address, or it throws.
            p.CountryName = String.Empty;
            p.Portrait = null;
            p.Comment = String.Empty;
            p.FirstName = String.Empty;
            p.LastName = String.Empty;

            return p;
        }

        /// <summary>
        /// Full contructor of the person.
        /// Used to create a person object during a test for insertion into the database.
        /// </summary>
        /// <param name="creatorid">The id of the referent that creates this person.</param>
        /// <param name="birthdate">The birthdate of the person.</param>
        /// <param name="creationdate">The date of creation of this person.</param>
        /// <param name="gender">The gender of this person.</param>
        /// <param name="size">Bodysize of the person.</param>
        /// <param name="shoesize">Shoesize of the person.</param>
        /// <param name="subjectcategory">Category of the person.</param>
		public Patient(int creatorid, DateTime birthdate, DateTime creationdate, Gender gender, float size, ShoeSize shoesize, SubjectCategory subjectcategory)
        {
            // A Person is created first, as in the other constructors, because FirstName, LastName,
            // Comment, Portrait and CountryName all forward to it.
            _person = new Person();
            _creatorId = creatorid;
            _birthDate = birthdate;
            _creationDate = creationdate;
            _gender = gender;
            _size = size;

            // _tests stays null here, unlike in the protected constructor, which starts with an
            // empty list.
            _shoeSize = shoesize;
            _subjectCategory = subjectcategory;
        }


        /// <summary>
        /// Full constructor of a person.
        /// </summary>
        /// <param name="creatorid">The id of the referent that creates this person.</param>
        /// <param name="birthdate">The birthdate of the person.</param>
        /// <param name="creationdate">The date of creation of this person.</param>
        /// <param name="gender">The gender of this person.</param>
        /// <param name="size">Bodysize of the person.</param>
        /// <param name="shoesize">Shoesize of the person.</param>
        /// <param name="subjectcategory">Category of the person.</param>
		public static Patient Create(int creatorid, DateTime birthdate, DateTime creationdate, Gender gender, float size, ShoeSize shoesize, SubjectCategory subjectcategory)
        {
            // The address values fill the address key columns so that the new row can be inserted
            // without a real address. Only CountryId carries a marker value.
            Patient person = new Patient(creatorid, birthdate, creationdate, gender, size, shoesize, subjectcategory);
            person.Address = new Address()
            {
                CountryId = "Undefined",
                PostOfficeId = "0",
                StreetId = "",
                LocalityId = "",
                AppartmentNumber = "",
                BuildingNumber = "",
                StreetNr = ""
        };

            return person;
        }

        /// <summary>
        /// The id of the person.
        /// </summary>
        [Required]
        [Key]
        public int PatientId
        {
            get => _patientId;
            // The protected setter keeps the key under the control of the framework and of Copy.
            protected set => _patientId = value;
        }

        /// <summary>
        /// The id of the referent that creates the person.
        /// </summary>
        [Required]
        public int CreatorId
        {
            get => _creatorId;
            set => _creatorId = value;
        }

        /// <summary>
        /// The birthdate of the person.
        /// </summary>
        [Required]
        public DateTime BirthDate
        {
            get => _birthDate;
            set => _birthDate = value;
        }

        /// <summary>
        /// The date the person got created in the program.
        /// </summary>
        [Required]
        public DateTime CreationDate
        {
            get => _creationDate;
            set => _creationDate = value;
        }

        /// <summary>
        /// The birthplace of the person.
        /// </summary>
        public string BirthPlace
        {
            get => _birthPlace;
            set => _birthPlace = value;
        }

        /// <summary>
        /// Phone number of the person.
        /// </summary>
        public string Phone
        {
            get => _phone;
            set => _phone = value;
        }

        /// <summary>
        /// Mail address of the person.
        /// </summary>
        public string Mail
        {
            get => _mail;
            set => _mail = value;
        }

        /// <summary>
        /// The gender of the person.
        /// </summary>
        [Required]
        public Gender Gender
        {
            get => _gender;
            set => _gender = value;
        }

        /// <summary>
        /// Weight of the person.
        /// </summary>
        public float? Weight
        {
            get => _weight;
            set => _weight = value;
        }

        /// <summary>
        /// Bodysize of the person.
        /// </summary>
        [Required]
        public float Size
        {
            get => _size;
            // Size is a non-nullable float. The protected constructor defaults it to 1.0, while
            // Weight stays nullable and may be absent.
            set => _size = value;
        }

        /// <summary>
        /// Body height in centimetres, kept in Size (metres).
        /// </summary>
        [NotMapped]
        public int Height_cm
        {
            get => (int)Math.Round(_size * 100);
            set => _size = value / 100f;
        }

        /// <summary>
        /// Body height in inches.
        /// </summary>
        public int Height_in { get; set; }

        /// <summary>
        /// Upper arm, lower arm length and hand width, in centimetres.
        /// </summary>
        public int U_arm_len { get; set; }
        public int B_arm_len { get; set; }
        public int Hand_width { get; set; }

        /// <summary>
        /// Middle name, medical record number, diagnosis group and the file the portrait came from.
        /// </summary>
        public string name_middle { get; set; }
        public string MRN { get; set; }
        public string DiagnosisGroup { get; set; }
        public string Portrait_src { get; set; }

        /// <summary>
        /// Positions in the handedness, hand dominance and education lists.
        /// </summary>
        public int HandednessIndex { get; set; }
        public int Hand_Dominance { get; set; }
        public int Educationindex { get; set; }

        /// <summary>
        /// Whether the patient id serves as the subject id.
        /// </summary>
        public bool PkIdIsSubjectId { get; set; }

        /// <summary>
        /// BiometricParameterset of the person. Needed for some tests.
        /// </summary>
        public virtual BiometricParameterSet BiometricParameterSet
        {
            get => _biometricParameterSet;
            set => _biometricParameterSet = value;
        }

        /// <summary>
        /// Shoesize of the person.
        /// </summary>
        public virtual ShoeSize ShoeSize
        {
            get => _shoeSize;
            set => _shoeSize = value;
        }

        /// <summary>
        /// Category of the person. E.g. girl A, boy A, woman, man...
        /// </summary>
        public virtual SubjectCategory SubjectCategory
        {
            get => _subjectCategory;
            set => _subjectCategory = value;
        }

        /// <summary>
        /// Profession of the person.
        /// </summary>
        public virtual Profession Profession
        {
            get => _profession;
            set => _profession = value;
        }

        /// <summary>
        /// Base person in the database.
        /// </summary>
        public virtual Person Person
        {
            get => _person;
            set => _person = value;
        }

        /// <summary>
        /// Adress of the person.
        /// </summary>
        public virtual Address Address
        {
            get => _address;
            set => _address = value;
        }

        /// <summary>
        /// Collection of all tests of this person.
        /// </summary>
        public virtual ICollection<Test> Tests
        {
            get => _tests;
            protected set => _tests = value;
        }
    }
}
