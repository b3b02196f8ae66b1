using System.Collections.Generic;
using System.Drawing;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// Time stamp of a post: when it starts and how long its trace lasts, in seconds.
	/// </summary>
	public class PostTimeStamp
	{
		public double Start;
		public double Duration;
	}

	/// <summary>
	/// One post after a stimulation: the width it takes on the graph (Duration, seconds) and its trace.
	/// </summary>
	public class StimPost
	{
		public double Duration;
		public PostTimeStamp TimeStamp = new PostTimeStamp();
	}

	public abstract partial class CVariable
	{
		public List<StimPost> Post = new List<StimPost>();
		public int PostNStim => Post.Count;
		public int ResolutionScale;
		public Color Color = Color.Black;
		public int TraceHeight = 100;
		public double DisplayStart;
		public double DisplayEnd = 1.0;
		public double Amplitude;
	}
}
