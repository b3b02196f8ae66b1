using System.Linq;

namespace Ralralin.Application_classes
{
	/// <summary>The user's choices for the curve views: the stop value (seconds, -1 none) and the channel order (-1 none).</summary>
	public class UserPref
	{
		public static UserPref Instance { get; } = new UserPref();

		public double EEMG_STOPPVALUE = -1.0;
		public int[] REihenfolge = Enumerable.Repeat(-1, 16).ToArray();
	}

	public class ApplicationSettings
	{
		public static ApplicationSettings Instance { get; } = new ApplicationSettings();

		public bool FirstTimeSAGAInitialisation;
	}

	/// <summary>A document that also shows a camera's live view.</summary>
	public class AppDocument : DocClasses.CDocument
	{
		public Basler.Pylon.PylonVideoView PylonVideoView { get; set; }
	}
}
