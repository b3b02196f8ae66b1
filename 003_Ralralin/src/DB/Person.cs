using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
    /// <summary>
    /// The identity shared by patients and referents: names, birth date, address, comment and
    /// portrait. Patient and Referent forward their name fields to it.
    /// </summary>
    public class Person
    {
        public Person()
        {
            Address = new Address();
            PersonInformationLinks = new List<PersonInformationLink>();
        }

        public Person(int personId, string firstName, string lastName, DateTime birthDate, string country)
            : this()
        {
            PersonId = personId;
            FirstName = firstName;
            LastName = lastName;
            BirthDate = birthDate;
            Address.Country = country;
        }

        [Required]
        [Key]
        public int PersonId { get; set; }

        [Required]
        public string FirstName { get; set; }

        [Required]
        public string LastName { get; set; }

        public DateTime BirthDate { get; set; }

        public string Comment { get; set; }

        public byte[] Portrait { get; set; }

        public virtual Address Address { get; set; }

        public virtual ICollection<PersonInformationLink> PersonInformationLinks { get; set; }
    }
}
