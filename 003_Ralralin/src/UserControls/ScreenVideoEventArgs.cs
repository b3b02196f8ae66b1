/*
 * Carries the data for one screen video event: its type, a mode, start, end and step times, a
 * bounds rectangle, a cancel flag and an end reason. Each constructor fills a different subset of
 * these, and fields it does not set keep their default values. EventType, StartTime, EndTime and
 * EndReason have private setters, so they are fixed once the object is built. Canceled, Bounds,
 * StepTime and ScreenVideoMode stay writable by any code holding the instance.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO.Compression;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Windows.Forms;

using Ralralin.DocClasses;

namespace Ralralin.UserControls
{
	public class ScreenVideoEventArgs : EventArgs
	{
		#region private fields
		private ScreenVideoEventType eventType;
		private ScreenVideoMode screenVideoMode;
		private double startTime;
		private double endTime;
		private double stepTime;
		private Rectangle bounds;
		private bool canceled;
		private kDocChgReasons endReason;
		#endregion
		#region public properties
		public ScreenVideoEventType EventType
		{
			get { return eventType; }
			private set { eventType = value; }
		}
		public ScreenVideoMode ScreenVideoMode
		{
			get { return screenVideoMode; }
			set { screenVideoMode = value; }
		}
		public double StartTime
		{
			get { return startTime; }
			private set { startTime = value; }
		}
		public double EndTime
		{
			get { return endTime; }
			private set { endTime = value; }
		}
		public double StepTime
		{
			get { return stepTime; }
			set { stepTime = value; }
		}
		public Rectangle Bounds
		{
			get { return bounds; }
			set { bounds = value; }
		}
		/// <summary>
		/// Public setter, so one holder of this object can set the flag and another can read it
		/// afterwards.
		/// </summary>
		public bool Canceled
		{
			get { return canceled; }
			set { canceled = value; }
		}
		public kDocChgReasons EndReason
		{
			get { return endReason; }
			private set { endReason = value; }
		}
		#endregion
		#region constructor
		public ScreenVideoEventArgs(ScreenVideoEventType eventType)
		{
			EventType = eventType;
			// The field already holds its default, so this assignment only makes that value
			// explicit.
			EndReason = default(kDocChgReasons);
		}
		public ScreenVideoEventArgs(ScreenVideoEventType eventType, kDocChgReasons endReason)
		{
			EventType = eventType;
			EndReason = endReason;
		}

		/// <summary>
		/// Writes the fields directly; Bounds, Canceled and EndReason stay at their defaults.
		/// </summary>
		public ScreenVideoEventArgs(ScreenVideoEventType eventType, ScreenVideoMode screenVideoMode, double startTime, double endTime, double stepTime)
		{
			this.eventType = eventType;
			this.screenVideoMode = screenVideoMode;
			this.startTime = startTime;
			this.endTime = endTime;
			this.stepTime = stepTime;
		}
		#endregion
	}
}
