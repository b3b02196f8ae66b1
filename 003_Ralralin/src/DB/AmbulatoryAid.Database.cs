using System.Linq;

namespace Ralralin.DB
{
	public partial class AmbulatoryAid
	{
		/// <summary>
		/// The stored aid with the same name and manufacturer, or this one stored as a new row.
		/// </summary>
		public static AmbulatoryAid LoadOrSaveInDatabase(AmbulatoryAid ambulatoryAid)
		{
			EFcBioModel db = RalralinDB.db;
			AmbulatoryAid stored = db.AmbulatoryAids.FirstOrDefault(a => a.Name == ambulatoryAid.Name && a.Manufacturer == ambulatoryAid.Manufacturer);
			if (stored != null)
				return stored;
			ambulatoryAid.AmbulatoryAidId = 0;
			db.AmbulatoryAids.Add(ambulatoryAid);
			db.SaveChanges();
			return ambulatoryAid;
		}
	}
}
