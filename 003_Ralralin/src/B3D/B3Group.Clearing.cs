namespace Ralralin.B3D
{
	public partial class B3Group
	{
		/// <summary>Disposes every object of the group, those of its subgroups too.</summary>
		public void DisposeAll()
		{
			if (b3ObjectsList == null)
				return;
			// a subgroup passes the dispose on to its own objects
			foreach (B3Geometry b3o in b3ObjectsList)
				b3o.Dispose();
		}

		/// <summary>Empties the group and its subgroups.</summary>
		public void ClearAll()
		{
			if (b3ObjectsList == null)
				return;
			foreach (B3Geometry b3o in b3ObjectsList)
				(b3o as B3Group)?.ClearAll();
			b3ObjectsList.Clear();
		}
	}
}
