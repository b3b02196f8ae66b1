using System;

namespace Ralralin.DB
{
    /// <summary>
    /// The names and id of a stored patient or referent, as lists show them.
    /// </summary>
    public class PersonIdentity
    {
        public PersonIdentity(int id, string firstName, string lastName, DateTime birthDate)
        {
            Id = id;
            FirstName = firstName;
            LastName = lastName;
            BirthDate = birthDate;
        }

        public int Id { get; }

        public string FirstName { get; }

        public string LastName { get; }

        public DateTime BirthDate { get; }

        public string FullName => FirstName + " " + LastName;

        public override string ToString() => FullName;
    }
}
