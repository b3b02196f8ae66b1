using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralralin.DocClasses
{
	/// <summary>
	/// A document seen through its markers' trajectories.
	/// </summary>
	public interface IOrthogonalViewer
	{
		List<Trajectory> Trajectories { get; }
	}

	/// <summary>
	/// The trajectories of one recording and how it was recorded.
	/// </summary>
	public class Trajectory
	{
		/// <summary>
		/// Markers tracked in the recording itself (imported markers come after them).
		/// </summary>
		public int NumberOfMarkersFromIA;
		public int FrequentationNumber;
		public TimingInfo TimingInfo = new TimingInfo();

		public Trajectory(IDocument doc)
		{
			NumberOfMarkersFromIA = doc.Nbf_o;
			FrequentationNumber = doc.TestNumber;
			TimingInfo.StartDate = doc.TestDoc?.DateTimeCreation ?? DateTime.MinValue;
			TimingInfo.Duration = doc.Duration;
			TimingInfo.ImageCount = doc.GetNbImage();
			TimingInfo.ImagesPerSecond = doc.VideoFrameRate;
			TimingInfo.CameraType = doc.CameraModelType.ToString();
			TimingInfo.DevicesRelated = doc.AddedDocuments.Select(ad => new TimingInfo.Device { Title = ad.Name, Content = ad.SourceName }).ToList();
		}

		public string TrajectoryInfo
		{
			get
			{
				var sb = new StringBuilder();
				sb.AppendLine("Acquisition number: " + FrequentationNumber);
				sb.AppendLine("Acquisition start date: " + TimingInfo.StartDate);
				sb.AppendLine("Acquisition duration: " + TimingInfo.Duration + " sec");
				sb.AppendLine("Image count: " + TimingInfo.ImageCount);
				sb.AppendLine("Images per second: " + TimingInfo.ImagesPerSecond + " Hz");
				sb.AppendLine("Camera type: " + TimingInfo.CameraType);
				foreach (var device in TimingInfo.DevicesRelated)
					sb.AppendLine(device.Title + ": " + device.Content);
				return sb.ToString();
			}
		}
	}

	/// <summary>
	/// When and with what a recording was made.
	/// </summary>
	public class TimingInfo
	{
		public class Device
		{
			public string Title;
			public string Content;
		}

		public DateTime StartDate;
		public double Duration;
		public int ImageCount;
		public double ImagesPerSecond;
		public string CameraType = "";
		public string CameraHardwareTrigName = "";
		public double CameraRotativeAngle;
		public string RecordingDevice = "";
		public List<Device> DevicesRelated = new List<Device>();
	}
}
