/*
 * Holds one ambulatory aid: an integer key, a required name, and optional manufacturer,
 * description and archive/default flags. The constructors that take a name chain down to the id
 * constructor, so such objects start with id -1. Create hands such a new object to
 * LoadOrSaveInDatabase and returns that call's result.
 */
using System.ComponentModel.DataAnnotations;

namespace Ralralin.DB
{
	public partial class AmbulatoryAid
	{
		private int ambulatoryAidId;

		private string name;

		private string manufacturer;

		private string description;

		[Key]
		[Required]
		public int AmbulatoryAidId
		{
			get { return ambulatoryAidId; }
			// The setter is protected, so from outside the id comes only from a constructor or
			// from Copy.
			protected set { ambulatoryAidId = value; }
		}

		[Required]
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Manufacturer
		{
			get { return manufacturer; }
			set { manufacturer = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// Archived entries stay for old records; default entries are offered first.
		/// </summary>
		public bool? IsArchive { get; set; }
		public bool? IsDefault { get; set; }

		/// <summary>
		/// Protected, so outside code must pass an id, a name or another instance.
		/// </summary>
		protected AmbulatoryAid()
		{
			AmbulatoryAidId = -1;
			Name = "";

		}

		public AmbulatoryAid(int id)
		{
			AmbulatoryAidId = id;
		}

		public AmbulatoryAid(AmbulatoryAid ambulatoryAid)
		{
			// Only these four fields are taken over; IsArchive and IsDefault stay null in the new
			// object.
			AmbulatoryAidId = ambulatoryAid.AmbulatoryAidId;
			Name = ambulatoryAid.Name;
			Manufacturer = ambulatoryAid.Manufacturer;
			Description = ambulatoryAid.Description;
		}

		/// <summary>
		/// Chains through the name constructor to the id constructor, so the id ends as -1.
		/// </summary>
		public AmbulatoryAid(string name, string manufacturer, string description = null)
			: this(name)
		{
			Manufacturer = manufacturer;
			Description = description;
		}

		public void Copy(AmbulatoryAid ambulatoryAid)
		{
			// Like the copy constructor, this leaves IsArchive and IsDefault as they were.
			AmbulatoryAidId = ambulatoryAid.AmbulatoryAidId;
			Name = ambulatoryAid.Name;
			Manufacturer = ambulatoryAid.Manufacturer;
			Description = ambulatoryAid.Description;
		}

		/// <summary>
		/// Builds an object with id -1 without passing it through LoadOrSaveInDatabase.
		/// </summary>
		public static AmbulatoryAid CreateAmbulatoryAidUnsafe() => new AmbulatoryAid("no ambulatory aid");

		private void Initialize()
		{
		}

		public AmbulatoryAid(string name)
			: this(-1)
		{
			Name = name;
		}

		public static AmbulatoryAid Create(string name)
		{
			return LoadOrSaveInDatabase(new AmbulatoryAid(name));
		}
	}
}
