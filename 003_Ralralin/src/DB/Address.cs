using System;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;

namespace Ralralin.DB
{
    /// <summary>
    /// Stores an address and related information.
    /// </summary>
    public class Address
    {
        public Address()
        {
        }

        public Address(string country, Building building, Appartment appartment)
        {
            Country = country;
            CountryId = country;
            BuildingNumber = building.Number;
            StreetNr = building.StreetNr;
            AppartmentNumber = appartment.Number;
            Description = appartment.Floor;
        }

        public string CountryId { get; set; }
        public string PostOfficeId { get; set; }
        public string LocalityId { get; set; }
        public string StreetId { get; set; }
        public string StreetNr { get; set; }
        public string BuildingNumber { get; set; }
        public string AppartmentNumber { get; set; }

        /// <summary>
        /// Gets or sets the "line" of the address - e.g. the street, residential development, etc.
        /// This should be free entry.
        /// </summary>
        public string Line { get; set; }
        /// <summary>
        /// Gets or sets the postcode part of the address. This should okay with anything, even letters and blank entries are permitted.
        /// </summary>
        public string Postcode { get; set; }
        /// <summary>
        /// Gets or sets the city, town or locality of the address.
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Gets or sets the State or county of the address.
        /// </summary>
        public string State { get; set; }
        /// <summary>
        /// Gets or sets the country.
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Gets or sets an address description if this is needed (e.g. "Institute for Biomechanics, Haus 2, Zimmer 123").
        /// Leave blank if unnecessary.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets the address type, which can either be NULL for "Normal"; 0 for "Office"; or 1 for "Residence".
        /// </summary>
        public int? Type { get; set; }
        /// <summary>
        /// Clears the address storage.
        /// </summary>
        public void Clear ()
        {
            // Text fields are set to empty strings rather than null, so a cleared address differs
            // from a new one, whose strings start as null.
            Line = "";
            Postcode = "";
            City = "";
            State = "";
            Country = "";
            Description = "";
            // Null here means the normal address type, not an unknown type.
            Type = null;
        }
        /// <summary>
        /// Copies this address's information to a parameter variable.
        /// </summary>
        /// <param name="address">The address to copy this address's info to.</param>
        public void CopyTo (Address address)
        {
            // Copies one field at a time into the target without replacing the target itself; a
            // null target throws on this first assignment.
            address.Line = Line;
            address.Postcode = Postcode;
            address.City = City;
            address.State = State;
            address.Country = Country;
            address.Description = Description;
            address.Type = Type;

        }
    }

    /// <summary>
    /// The building part of an address: its number and the street number.
    /// </summary>
    public class Building
    {
        public Building(string number, string streetNr)
        {
            Number = number;
            StreetNr = streetNr;
        }

        public string Number { get; }
        public string StreetNr { get; }
    }

    /// <summary>
    /// The appartment part of an address: its number and floor.
    /// </summary>
    public class Appartment
    {
        public Appartment(string number, string floor)
        {
            Number = number;
            Floor = floor;
        }

        public string Number { get; }
        public string Floor { get; }
    }
}
