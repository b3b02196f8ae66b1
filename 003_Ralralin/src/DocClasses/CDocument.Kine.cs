using Ralralin.DocClasses.Kine_Class;

namespace Ralralin.DocClasses
{
	public partial class CDocument
	{
		Kinegram kinegram;

		/// <summary>The stick-figure view drawn from the document's markers (made on first use).</summary>
		public Kinegram Kinegram { get { return kinegram ?? (kinegram = new Kinegram(this)); } set { kinegram = value; } }

		public object RootElement => this;

		/// <summary>Every drawing profile applies to each element (marker or segment).</summary>
		public int GetDrawingProfilesN() => EnumDrawingProfiles.Count;
		public int GetDrawingProfilesN(int elementIndex) => EnumDrawingProfiles.Count;
		public string GetDrawingProfileName(int elementIndex, int profileIndex) => EnumDrawingProfiles.Profiles[profileIndex].Name;
		public DrawingProfile GetDrawingProfile(int profileIndex) => EnumDrawingProfiles.Profiles[profileIndex];

		/// <summary>Index of the speed profile among the drawing profiles, -1 when there is none.</summary>
		public int MarkerVelocityDrawingProfilesIndex => EnumDrawingProfiles.Profiles.FindIndex(p => p.Name == "Speed");

		/// <summary>Shows again every element of every profile.</summary>
		public void ResetProfilesNum()
		{
			foreach (DrawingProfile p in EnumDrawingProfiles.Profiles)
				p.Count = EnumDrawingProfiles.CountElements.All;
		}

		/// <summary>Redraws the graphs after a change of the animation preferences.</summary>
		public void UpdateProductAndGraphsAccordingPrefs()
		{
			foreach (Graph_Classes.CGraph graph in Graphs)
				graph.Draw();
		}
	}
}
