using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Xml;
using Ralralin.DocClasses.TimeEventClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.UserControls;

namespace Ralralin.DocClasses.Graph_Classes
{
	/// <summary>
	/// What the local zoom range is taken from: the time span of the data and the two cursors.
	/// </summary>
	public interface IGraphData
	{
		CCurve.CurveXAxis XAxis { get; }
		void Calculate(out double tMin, out double tMax);
	}

	public enum eChannelTypes { EMG, StrengthTest, VAS }

	public static class GraphEngine
	{
		/// <summary>
		/// The cursors not placed yet take the ends of the data, so the zoom range starts as the whole recording.
		/// </summary>
		public static void ConfigureLocalZoomRange(IGraphData data)
		{
			data.Calculate(out double tMin, out double tMax);
			if (double.IsNaN(data.XAxis.Cursors.LeftCursor))
				data.XAxis.Cursors.LeftCursor = tMin;
			if (double.IsNaN(data.XAxis.Cursors.RightCursor))
				data.XAxis.Cursors.RightCursor = tMax;
		}
	}

	/// <summary>
	/// A time selection sent to the curve views: cursors, highlighted channels, zoom and markers.
	/// </summary>
	public class GraphToolBoxInteraction
	{
		public eToolBox SendTo;
		public double TimescaleLeftSec;
		public double TimescaleRightSec;
		public double ZoomLevel;
		public List<int> Highlight;
		public List<double> AbsoluteMarkerSec;

		public void GetMinAndMax(out double min, out double max)
		{
			min = Math.Min(TimescaleLeftSec, TimescaleRightSec);
			max = Math.Max(TimescaleLeftSec, TimescaleRightSec);
		}
	}

	/// <summary>
	/// Display settings of one channel (the variable at the same index in List): scale, baseline
	/// position (percent of the height from the top) and super grid.
	/// </summary>
	public class CurveChannel
	{
		public double RelativeDataPosition = 1.0;
		public double AbsoluteDataPosition = 50.0;
		public bool SuperGrid;
	}

	public class CurveChannelList : BindingList<CurveChannel>
	{
		public const int ChannelCount = 16;

		public CurveChannelList()
		{
			for (int i = 0; i < ChannelCount; i++)
				Add(new CurveChannel());
		}

		public IBindingList GetBindingList() => this;
	}

	public class CurveTimeEvents : BindingList<TimeEvent>
	{
		public void AddRange(IEnumerable<TimeEvent> events)
		{
			foreach (TimeEvent timeEvent in events)
				Add(timeEvent);
		}
	}

	public partial class CCurve : IGraphData
	{
		CurveXAxis xAxis;
		CurveChannelList channels;
		CurveChannelIDs channelIDs;

		public Guid Id { get; private set; } = Guid.NewGuid();

		public CGraphTimeUnit.TimeType XAchsisType { get; set; } = CGraphTimeUnit.TimeType.GraphTimePoint;

		public new GraphTypes GraphType { get => base.GraphType; set => base.GraphType = value; }

		public CurveXAxis XAxis => xAxis ?? (xAxis = new CurveXAxis(this));

		public CurveChannelIDs ChannelIDs => channelIDs ?? (channelIDs = new CurveChannelIDs());

		public CurveChannelList GetChannels() => channels ?? (channels = new CurveChannelList());

		/// <summary>
		/// Shows the whole recording and gives its first and last times.
		/// </summary>
		public void Calculate(out double tMin, out double tMax)
		{
			int last = Doc != null ? Math.Max(Doc.GetNbImage() - 1, 0) : 0;
			CALGRA(0, last);
			tMin = tDebut;
			tMax = tFin;
		}

		/// <summary>
		/// A copy sharing the document and variables, with its own cursors, channels and time events.
		/// </summary>
		public object CSharpDeepClone()
		{
			CCurve clone = (CCurve)MemberwiseClone();
			clone.List = new List<CVariable>(List);
			clone.markTimes = (double[])markTimes.Clone();
			clone.markShown = (bool[])markShown.Clone();
			clone.channels = new CurveChannelList();
			for (int i = 0; i < CurveChannelList.ChannelCount; i++)
			{
				CurveChannel from = GetChannels()[i];
				clone.channels[i] = new CurveChannel { RelativeDataPosition = from.RelativeDataPosition, AbsoluteDataPosition = from.AbsoluteDataPosition, SuperGrid = from.SuperGrid };
			}
			clone.channelIDs = ChannelIDs.Copy();
			clone.xAxis = new CurveXAxis(clone);
			clone.xAxis.TimeEvents.AddRange(XAxis.TimeEvents);
			clone.xAxis.Origin = XAxis.Origin;
			return clone;
		}

		public string CSharpSerialize()
		{
			using (var text = new StringWriter())
			{
				using (XmlWriter writer = XmlWriter.Create(text))
				{
					writer.WriteStartElement("CurveState");
					writer.WriteAttributeString("Left", XmlConvert.ToString(markTimes[0]));
					writer.WriteAttributeString("Right", XmlConvert.ToString(markTimes[1]));
					PutTo(writer);
					writer.WriteEndElement();
				}
				return text.ToString();
			}
		}

		public void CSharpDeserialize(string state)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(state)))
			{
				reader.ReadToFollowing("CurveState");
				XAxis.Cursors.LeftCursor = XmlConvert.ToDouble(reader.GetAttribute("Left"));
				XAxis.Cursors.RightCursor = XmlConvert.ToDouble(reader.GetAttribute("Right"));
				LoadFromXml(reader);
			}
		}

		/// <summary>
		/// Draws the curve's variables between tFrom and tTo (seconds) in rect, with the cursors.
		/// </summary>
		public void DrawWindow(Graphics g, Rectangle rect, double tFrom, double tTo)
		{
			DrawingRect = rect;
			currGraphics = g;
			if (Doc != null)
			{
				Debut = Math.Max(Doc.cTimeIm(tFrom), 0);
				Fin = Math.Min(Doc.cTimeIm(tTo), Math.Max(Doc.GetNbImage() - 1, 0));
			}
			tDebut = tFrom;
			tFin = tTo;
			DrawContent();
			using (Pen pen = new Pen(Color.Red))
				for (int i = 0; i < 2; i++)
					if (markShown[i])
					{
						int x = AbsoluteTimeToPosition(markTimes[i]);
						if (x >= rect.Left && x <= rect.Right)
							g.DrawLine(pen, x, rect.Top, x, rect.Bottom);
					}
			currGraphics = null;
		}

		/// <summary>
		/// The time axis: the two cursors are the curve's two marks.
		/// </summary>
		public class CurveXAxis
		{
			readonly CCurve owner;

			public CurveXAxis(CCurve owner)
			{
				this.owner = owner;
				Cursors = new CurveCursors(owner);
			}

			public CCurve Owner => owner;
			public CurveCursors Cursors { get; }
			public CurveTimeEvents TimeEvents { get; } = new CurveTimeEvents();
			/// <summary>Date and time of the recording's start, for absolute time labels.</summary>
			public DateTime Origin { get; set; } = DateTime.Today;

			public IBindingList GetBindingList() => TimeEvents;
		}

		public class CurveCursors
		{
			readonly CCurve owner;

			public CurveCursors(CCurve owner)
			{
				this.owner = owner;
			}

			public double LeftCursor
			{
				get => owner.markTimes[0];
				set { owner.markTimes[0] = value; owner.markShown[0] = !double.IsNaN(value); }
			}

			public double RightCursor
			{
				get => owner.markTimes[1];
				set { owner.markTimes[1] = value; owner.markShown[1] = !double.IsNaN(value); }
			}
		}

		/// <summary>
		/// The kind of the channels, each channel's own kind, and the names and source files of the
		/// channels added from data entries.
		/// </summary>
		public class CurveChannelIDs
		{
			readonly eChannelTypes[] types = new eChannelTypes[CurveChannelList.ChannelCount];

			public eChannelTypes ChannelType { get; set; }
			public List<(string Name, string File)> Names { get; } = new List<(string, string)>();

			public void Add(string channelName, string file)
			{
				Names.Add((channelName, file));
			}

			public void SetType(int channel, eChannelTypes type)
			{
				types[channel] = type;
			}

			public CurveChannelIDs Copy()
			{
				var copy = new CurveChannelIDs { ChannelType = ChannelType };
				types.CopyTo(copy.types, 0);
				copy.Names.AddRange(Names);
				return copy;
			}
		}
	}
}
