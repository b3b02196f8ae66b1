/*
 * Handles one Microstrain station's channels: a dialog that asks the station for one node address
 * and adds what answers, a list of channels, and the channel itself with its settings, calibration
 * and samples. Settings move between lists through UpdateFrom, UpdateWith and UpdateWidth, which
 * match channels by name, type, unit and, for UpdateFrom, node. Samples go from CombineValues to
 * each channel's PushData, which stores them only after AllocData has made room and also feeds a
 * 1000-entry ring. Lists and channels load and save themselves as XML text, or as binary XML with
 * a lazily built shared dictionary.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

using Ralralin.DocClasses;
using Ralralin.DocClasses.AD_Classes;
using System.Collections.Generic;
using System.Linq;

namespace Ralralin.Document_Forms.Microstrain
{
	/// <summary>
	/// Dialog taking one node address. OK searches the station for that address and adds the node
	/// found, staying open with a message when nothing answers.
	/// </summary>
	public class AddNodeForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Station searched and added to, supplied by the caller and not disposed here.
		/// </summary>
		private MicrostrainStation station;
		/// <summary>
		/// Passed unchanged to the station's search on each OK.
		/// </summary>
		private TestNodeDlg findNodeCallback;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nodeCountUpDown;
		private System.Windows.Forms.Label label2;

		public AddNodeForm(MicrostrainStation station, TestNodeDlg findNodeCallback)
		{
			// Builds the controls before the fields are kept, so every control exists once the
			// constructor returns.
			this.InitializeComponent();
			this.station = station;
			this.findNodeCallback = findNodeCallback;
    }
		private void okButton_Click(object sender, EventArgs e)
		{
			// The node at the address chosen joins the station's, once it answers.
			ushort address = (ushort)this.nodeCountUpDown.Value;
			this.label2.Text = "Looking for node " + address + "...";
			// Repaints at once because the search below runs on this thread, before the message
			// loop could paint the new text.
			this.label2.Refresh();
			// The search covers the single address from the spin box, and the filter drops any
			// returned node whose ID differs from it.
			List<MicrostrainNode> found = this.station.FindNodes(0, address, address, this.findNodeCallback).FindAll(IsSelectedNode);
			// With no match the form stays open, so the user can try another address.
			if (found.Count == 0)
			{
				this.label2.Text = "No node answers at " + address + ".";
				return;
			}
			this.station.AddNodes(found);
			// Setting OK before Close lets the caller of ShowDialog see that a node was added.
			this.DialogResult = DialogResult.OK;
			Close();
		}
		/// <summary>
		/// Reads the spin box when called, so with 12 chosen only nodes whose ID is 12 pass.
		/// </summary>
		private bool IsSelectedNode(MicrostrainNode _node)
		{
			return (_node.ID == (int)this.nodeCountUpDown.Value);
		}

		private void cancelButton_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Enter clicks OK and Escape clicks Cancel. BeginInit and EndInit let Minimum and Maximum
		/// be set together on the spin box.
		/// </summary>
		private void InitializeComponent()
		{
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.nodeCountUpDown = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nodeCountUpDown)).BeginInit();
			this.SuspendLayout();
			// okButton
			this.okButton.Location = new System.Drawing.Point(116, 72);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// cancelButton
			this.cancelButton.Location = new System.Drawing.Point(197, 72);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// label1
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.Text = "Node address";
			// nodeCountUpDown
			this.nodeCountUpDown.Location = new System.Drawing.Point(116, 12);
			this.nodeCountUpDown.Maximum = 65534;
			this.nodeCountUpDown.Minimum = 1;
			this.nodeCountUpDown.Name = "nodeCountUpDown";
			this.nodeCountUpDown.Size = new System.Drawing.Size(80, 20);
			// label2
			this.label2.Location = new System.Drawing.Point(12, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(260, 16);
			// AddNodeForm
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nodeCountUpDown);
			this.Controls.Add(this.label2);
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(284, 104);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddNodeForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add a node";
			((System.ComponentModel.ISupportInitialize)(this.nodeCountUpDown)).EndInit();
			this.ResumeLayout(false);
		}
	}

	/// <summary>
	/// List of microstrain channels.
	/// </summary>
	public class MicrostrainChannels : System.Collections.Generic.List<MicrostrainChannel>
	{
		#region Variables
		/// <summary>
		/// Document given to the channels that UpdateFrom takes in or Load reads; lists made by the
		/// parameterless constructor, such as NewWith's, have none.
		/// </summary>
		private Ralralin.DocClasses.IDocument document;
    #endregion

    #region Constructors & destructor
		public MicrostrainChannels()
		{
		}

		public MicrostrainChannels(IDocument doc)
		{
			this.document = doc;
		}
    #endregion

    #region Public methods
		/// <summary>
		/// Copies each channel with MicrostrainChannel.Copy, so sample buffers are cloned; the copy
		/// shares this list's document, while Node and IgnorePopulatedPackets are not carried over.
		/// </summary>
		public MicrostrainChannels Copy()
		{
			MicrostrainChannels channels = new MicrostrainChannels(this.document);
			
			// Copy returns null for a data format other than Short or Float, so such a channel
			// adds a null entry to the copy.
			foreach(MicrostrainChannel _channel in this)
				channels.Add(_channel.Copy());
			
			return channels;
		}

		/// <summary>
		/// Returns the first channel whose name matches exactly (ordinal, case-sensitive), or null.
		/// </summary>
		public MicrostrainChannel FindChannelBy(string channelName)
		{
			foreach (MicrostrainChannel _microstrainChannel in this)
				if (_microstrainChannel.Name == channelName)
					return _microstrainChannel;
			return null;
		}

		public int FindChannelIndexOf(string channelName)
		{
			// Gives -1 when no channel matches; null entries, such as Copy can leave, are skipped.
			return this.FindIndex(channel => channel != null && channel.Name == channelName);
		}

		/// <summary>
		/// Matches on name, type and unit, ignoring the node, and returns the first match or null.
		/// </summary>
		private MicrostrainChannel FindSimilarChannel(MicrostrainChannel _channelA)
		{
			System.Collections.IEnumerator enumerator = this.GetEnumerator();
			for (;enumerator.MoveNext();)
			{
				MicrostrainChannel microstrainChannel = (MicrostrainChannel)enumerator.Current;
				if ((microstrainChannel != null) && (microstrainChannel.SimilarChannel(_channelA)))
					return microstrainChannel;
			}
			return null;
		}

		/// <summary>
		/// Channels here with no similar channel in the argument keep their settings; when two
		/// argument channels match the same one, the later one's settings win.
		/// </summary>
		public void UpdateWidth(MicrostrainChannels channels)
		{
			foreach (MicrostrainChannel _microstrainChannel in channels)
			{
				MicrostrainChannel _microstrainChannel2 = this.FindSimilarChannel(_microstrainChannel);
				if (_microstrainChannel2 != null)
					_microstrainChannel2.UpdateWith(_microstrainChannel);
			}
		}

		public void UpdateFrom(MicrostrainChannels channels)
		{
			// Takes the channels of the nodes in place of those it holds, each keeping the settings of the same
			// channel of the same node that was there.
			MicrostrainChannels previous = this.Copy();
			this.Clear();
			foreach (MicrostrainChannel channel in channels)
			{
				// The argument's channel objects themselves are added, not copies, so that list
				// and this one share them.
				channel.Document = this.document;
				// SameChannel also needs equal node names ("Name Address"), so a channel of the
				// same name on another node keeps its own settings.
				MicrostrainChannel same = previous.Find(c => c != null && c.SameChannel(channel));
				if (same != null)
					channel.UpdateWith(same);
				this.Add(channel);
			}
		}

		/// <summary>
		/// Adds one channel per description, numbered in the node after the channels already here.
		/// </summary>
		public void FillWith(params ChannelDescr[] descriptions)
		{
			// The number in node is the count at each add, so two existing channels and three
			// descriptions give numbers 2, 3 and 4.
			foreach (ChannelDescr descr in descriptions)
				this.Add(new MicrostrainChannel(this.Node, descr.ChannelName, this.Count, descr.ChannelType, descr.ChannelUnit) { Activated = true });
		}

		/// <summary>The node whose channels these are; none for the document's list.</summary>
		internal MicrostrainNode Node { get; set; }

		/// <summary>
		/// Each channel takes the settings of the channel of the same name in the argument, or is
		/// deactivated when there is none.
		/// </summary>
		public void UpdateWith(MicrostrainChannels channels)
		{
			// A name missing from the argument only clears Activated and leaves the channel's
			// other settings as they were.
			foreach (MicrostrainChannel channel in this)
				channel.UpdateWith(channels);
		}

		public void AllocData(int samplesCount)
		{
			// Each channel gets the same room and restarts its stored count and ring position at
			// zero.
			foreach (MicrostrainChannel channel in this)
				channel.AllocData(samplesCount);
		}

		/// <summary>
		/// Reads consecutive channel elements from the reader's position and stops at the first
		/// other element, leaving the reader there; each channel gets the node, and the list gets
		/// no document.
		/// </summary>
		public static MicrostrainChannels NewWith(XmlDictionaryReader reader, MicrostrainNode node)
		{
			MicrostrainChannels channels = new MicrostrainChannels() { Node = node };
			while (reader.IsStartElement(MicrostrainChannel.MSC_RootName))
			{
				MicrostrainChannel channel = MicrostrainChannel.LoadSettings(reader);
				if (channel == null)
					break;
				channel.Node = node;
				channels.Add(channel);
			}
			return channels;
		}

		public void SaveSettings(XmlWriter writer)
		{
			// Writes the channel elements with no enclosing element and no samples, as NewWith
			// reads them back.
			foreach (MicrostrainChannel channel in this)
				channel.SaveSettings(writer);
		}

		/// <summary>
		/// Stores the words of a sampled-data packet, in channel order, at the packet's sweep.
		/// </summary>
		public void CombineValues(MicrostrainValues values)
		{
			// A Value that is neither a ushort[] nor a boxed ushort throws InvalidCastException on
			// the unboxing cast.
			UInt16[] words = (values.Value is UInt16[]) ? (UInt16[])values.Value : new UInt16[] { (UInt16)values.Value };
			// Extra words or channels are ignored: four words and three channels drop the fourth
			// word. The cast to short makes words above 32767 negative, so 40000 is stored as
			// -25536.
			for (int i = 0; i < words.Length && i < this.Count; i++)
				this[i].PushData((short)words[i], values.SweepCount);
		}
		#endregion

		#region Properties
		public Ralralin.DocClasses.IDocument Document
		{
			get
			{
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}

		/// <summary>
		/// Sampling frequency of the node's channels, all sampled together (0 when there are none).
		/// </summary>
		public float Frequency
		{
			get
			{
				// All channels are taken to share the first channel's rate.
				return (this.Count > 0) ? this[0].Frequency : 0;
			}
		}

		public bool IgnorePopulatedPackets { get; set; }

		/// <summary>
		/// Write-only: sets every channel's Activated flag.
		/// </summary>
		public bool Activated
		{
			set
			{
				foreach (MicrostrainChannel channel in this)
					channel.Activated = value;
			}
		}

		public int ActivatedChannelsCount
		{
			get
			{
				int cnt = 0;
				foreach (MicrostrainChannel channel in this)
					if(channel.Activated)
						cnt++;
				return cnt;
			}
		}
    #endregion

    #region Static function
    /// <summary>
    /// Built on first use and shared by every list; a binary reader needs the same dictionary the
    /// writer used, since dictionary strings are written as ids.
    /// </summary>
    private static XmlDictionary ChannelDictionary = null;

		/// <summary>
		/// XmlDictionary gives ids in the order strings are added, so reordering these adds changes
		/// the ids that binary data refers to.
		/// </summary>
		private static XmlDictionary CreateDictionary()
		{
			XmlDictionary dictionary = new XmlDictionary();
			CompleteDictionary(dictionary);
			dictionary.Add("Data");
			return dictionary;
		}

    public static void CompleteDictionary(XmlDictionary dictionary)
    {
      dictionary.Add("time");
      dictionary.Add("timestamp");
      dictionary.Add("value");

      dictionary.Add("index");
      dictionary.Add("unitId");
      dictionary.Add("eqId");
      dictionary.Add("slope");
      dictionary.Add("offset");
    }
    #endregion

    #region Xml methods
		public bool LoadFromXml(byte[] xmlData)
		{
			try
			{
				// Any failure other than an XmlException, such as a FormatException from a bad
				// attribute, propagates. By the time an exception is raised, Load has already
				// cleared the list.
				using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(xmlData, 0, xmlData.Length, ChannelDictionary ?? (ChannelDictionary = CreateDictionary()), XmlDictionaryReaderQuotas.Max))
					this.Load(reader);
				return true;
			}
			catch (XmlException)
			{
				return false;
			}
		}

		public void LoadFromXml(string fileName)
		{
			// Whitespace is skipped so that IsStartElement reaches the elements directly; file and
			// XML errors propagate.
			using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { IgnoreWhitespace = true }))
				this.Load(reader);
		}

		private void Load(XmlReader reader)
		{
			// Clears first, so a missing or empty root element leaves the list empty.
			this.Clear();
			reader.MoveToContent();
			if (!reader.IsStartElement(RootName) || reader.IsEmptyElement)
				return;
			reader.ReadStartElement(RootName);
			while (reader.IsStartElement(MicrostrainChannel.MSC_RootName))
			{
				MicrostrainChannel channel = MicrostrainChannel.LoadSettings(reader);
				if (channel == null)
					break;
				channel.Document = this.document;
				this.Add(channel);
			}
			// Expects the root's end tag right after the last channel element; anything else
			// throws XmlException.
			reader.ReadEndElement();
		}
    #endregion

    #region Save file methods
		/// <summary>Element the list is saved in.</summary>
		public const string RootName = "MicroStrainChannels";

		public byte[] ToXmlBinary(XmlDictionary dictionary = null)
		{
			MemoryStream memoryStream = new MemoryStream(2048);
			// LoadFromXml always reads with the shared dictionary, so bytes written with another
			// dictionary need a reader built with that one.
			XmlWriter xmlWriter = XmlDictionaryWriter.CreateBinaryWriter(memoryStream,
			(dictionary == null) ? (ChannelDictionary ?? (ChannelDictionary = CreateDictionary())) : dictionary);

			xmlWriter.WriteStartDocument();

			// Save's default writes the sample data as well as the settings.
			this.Save(xmlWriter);

			xmlWriter.WriteEndDocument();
			// Closing flushes the writer's buffered output into the stream before ToArray copies
			// it.
			xmlWriter.Close();

			return memoryStream.ToArray();
		}

		public void SaveXml(string fileName)
		{
			// FileMode.Create overwrites an existing file; closing the text writer also closes
			// this stream.
			FileStream writer = new FileStream(fileName,FileMode.Create);
			XmlTextWriter xtWriter = new System.Xml.XmlTextWriter(writer,System.Text.UTF8Encoding.UTF8);

			xtWriter.WriteStartDocument();
			// The text file holds settings only, with no samples.
			this.Save(xtWriter,false);
			xtWriter.WriteEndDocument();
			xtWriter.Close();
		}

		private void Save(XmlWriter writer,bool saveData = true)
		{
			writer.WriteStartElement(RootName);
			foreach (MicrostrainChannel channel in this)
				channel.Save(writer, saveData);
			writer.WriteEndElement();
		}
    #endregion
  }

  /// <summary>
  /// Parameters describing a micostrain channel.
  /// </summary>
  public class MicrostrainChannel
	{
    #region Variables
    // Microstrain info
    protected string name;
    protected string unit;
    protected ChannelTypes channelType;
    /// <summary>
    /// Position among the node's channels, as FillWith numbers them.
    /// </summary>
    protected int numberInNode;
    protected double sensitivity;
    protected bool activated;
    protected float frequency; //in Hz

    // Calibration info
    protected int eqId;
    /// <summary>
    /// Besides calibration, ComputeSamplesOffset compares it with the medium sampling rate to
    /// choose its divisor.
    /// </summary>
    protected int unitId;
    /// <summary>
    /// Zero means uncalibrated, and ComputeValue then returns the raw sample.
    /// </summary>
    protected float slope;
    protected float offset;

    // document
    private IDocument document;

    // node providing the channel
    private MicrostrainNode node;

    // Corresponding data
    protected ADDataFormat dataFormat;
    /// <summary>
    /// Fixed room made by AllocData; dataIdx tells how much of it holds samples.
    /// </summary>
    private short[] data;
    /// <summary>
    /// Ring of the latest 1000 samples, overwritten oldest first and written even when data is
    /// full.
    /// </summary>
    private short[] feedbackData;
    protected bool feedbackEnabled = true;
    protected bool storeDataEnabled = true;
    /// <summary>
    /// Set when a sample arrives after data is full.
    /// </summary>
    protected bool samplingEnded = false;
    /// <summary>
    /// Room asked for; the SamplesCount getter returns dataIdx instead.
    /// </summary>
    protected int samplesCount;
    /// <summary>
    /// Next write position in the ring, wrapping to 0 after 999.
    /// </summary>
    protected int FBDataIdx;
    protected int lastDataIdx;
    /// <summary>
    /// Sweep number of the last pushed sample.
    /// </summary>
    protected int lastReceivedSweepCount;
    /// <summary>
    /// Count of stored samples and index of the next one.
    /// </summary>
    protected int dataIdx;
    /// <summary>
    /// Samples to skip before the recording, set by SetSamplesCount or ComputeSamplesOffset.
    /// </summary>
    protected int numIndexOffset;
    protected bool reportStepUpdateRequired;
    private ushort calibWord0;
    private ushort calibWord1;
    private ushort calibWord2;

    // Saving
    public const string MSC_RootName = "MicroStrainChannel";
    protected const string MSC_Data_float = "Data_float";
    protected const string DataElementName = "data";
    protected const string SamplesCountAttributeName = "samplesCount";
    [DllImport( "msvcrt.dll" )]
    static private extern void memset( short[] buffer , byte value  ,int size );
    #endregion

    #region Constructors & destructor
		public MicrostrainChannel()
		{
    }

		/// <summary>
		/// The new channel has no document, zero frequency and no data until AllocData.
		/// </summary>
		public MicrostrainChannel(MicrostrainNode node, string name, int numberInNode, ChannelTypes channelType, string unit)
		{
			this.node = node;
			this.name = name;
			this.numberInNode = numberInNode;
			this.channelType = channelType;
			this.unit = unit;
		}
		#endregion

    #region Public methods
		public virtual MicrostrainChannel Copy()
		{
			MicrostrainChannel clone;

			if (this.dataFormat == ADDataFormat.Short)
				clone = new MicrostrainChannel();
			else if (this.dataFormat == ADDataFormat.Float)
				clone = new MicrostrainChannel();
			else
				return null;

			// CopyTo is virtual, so a derived type can copy its own fields as well.
			this.CopyTo(clone);
			return clone;
		}

		protected virtual void CopyTo(MicrostrainChannel channel)
		{
			// The feedback ring, its position, samplingEnded and numIndexOffset are not copied;
			// SetDataFrom clones the sample buffer.
			channel.name = this.name;
			channel.unit = this.unit;
			channel.channelType = this.channelType;
			channel.numberInNode = this.numberInNode;
			channel.sensitivity = this.sensitivity;
			channel.activated = this.activated;
			channel.frequency = this.frequency;
			channel.eqId = this.eqId;
			channel.unitId = this.unitId;
			channel.slope = this.slope;
			channel.offset = this.offset;
			channel.document = this.document;
			channel.node = this.node;
			channel.dataFormat = this.dataFormat;
			channel.feedbackEnabled = this.feedbackEnabled;
			channel.storeDataEnabled = this.storeDataEnabled;
			channel.SetDataFrom(this);
		}

		/// <summary>
		/// A channel "Strain" on node "Left" at address 12 shows as "Strain (Left 12)", or "Strain
		/// ()" with no node.
		/// </summary>
		public override string ToString() => this.name + " (" + this.NodeName + ")";

		public bool SimilarChannel(MicrostrainChannel channel)
		{
			// String equality here is ordinal and case-sensitive.
			return ((this.name == channel.name) && (this.channelType == channel.channelType) && (this.unit == channel.unit));
		}

		public bool SameChannel(MicrostrainChannel channel)
		{
			// Two channels without a node both have the name "" and so count as on the same node.
			return (this.SimilarChannel(channel) && (this.NodeName == channel.NodeName));
		}

		public bool UpdateWith(MicrostrainChannels channels)
		{
			// Matching is by name only, and the result tells whether a match was found.
			MicrostrainChannel channel = channels.FindChannelBy(this.name);
			if(channel != null)
			{
				this.UpdateWith(channel);
				return true;
			}
			else
			{
				this.activated = false;
				return false;
			}
		}

		public void UpdateWith(MicrostrainChannel channel)
		{
			// Name, type, unit, calibration and samples are left alone; only these settings are
			// taken over.
			this.activated = channel.activated;
			this.sensitivity = channel.sensitivity;
			this.feedbackEnabled = channel.feedbackEnabled;
			this.storeDataEnabled = channel.storeDataEnabled;
			// A frequency of zero or less in the source keeps this channel's own frequency.
			if (channel.frequency > 0)
				this.frequency = channel.frequency;
		}
    #endregion

    #region Properties
		public Ralralin.DocClasses.IDocument Document
		{
			get
			{
				return this.document;
			}
			set
			{
				this.document = value;
			}
		}

		/// <summary>
		/// Indexed by the channel type minus Bits, so the order must follow ChannelTypes from Bits
		/// on; a type outside the table makes ChannelTypeName throw IndexOutOfRangeException.
		/// </summary>
		private static string[] ChannelTypeNames = new string[] { "bits", "bits", "ε", "µε", "G", "m/s²", "V", "mV", "µV", "°C", "K", "°F", "m", "mm", "µm", "Lbf", "N", "kN", "kg", "bar", "psi", "atm", "mmHg", "Pa", "MPa", "kPa", "°", "°/s", "rad/s", "%", "rpm", "Hz", "%RH", "mV/V"};
    // Microstrain
		public static string GetNameProperty()
		{

			// Same string as the attribute Save writes the name under.
			return "name";
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public MicrostrainNode Node
		{
			get
			{
				return this.node;
			}
			internal set
			{
				this.node = value;
			}
		}

		public string NodeName
		{
			get
			{
				// Node name and address joined by a space, or "" without a node.
				return this.node == null ? "" : this.node.Name + " " + this.node.Address;
			}
		}

		public int NumberInNode
		{
			get
			{
				return this.numberInNode;
			}
			set
			{
				this.numberInNode = value;
			}
		}

		public string ChannelTypeName
		{
			get
			{
				return MicrostrainChannel.ChannelTypeNames[(int)this.channelType-(int)ChannelTypes.Bits];
			}
		}

		public ChannelTypes ChannelType
		{
			get
			{
				return this.channelType;
			}
			set
			{
				this.channelType = value;
			}
		}

		public string Unit
		{
			get
			{
				return this.unit;
			}
			set
			{
				this.unit = value;
			}
		}

		public double Sensitivity
		{
			get
			{
				return this.sensitivity;
			}
			set
			{
				this.sensitivity = value;
			}
		}

		public float Frequency
		{
			get
			{
				return this.frequency;
			}
			set
			{
				this.frequency = value;
			}
		}

		public bool Activated
		{
			get
			{
				return this.activated;
			}
			set
			{
				this.activated = value;
			}
		}

		public bool DataAreFloats
		{
			get
			{
				return this.DataFormat==ADDataFormat.Float;
			}
		}

		public ADDataFormat DataFormat
		{
			get
			{
				return this.dataFormat;
			}
		}

		private short[] Data
		{
			get
			{
				return this.data;
			}
			set
			{
				this.data = value;
			}
		}

		/// <summary>Samples received; setting it gives the count the channel has room for.</summary>
		public int SamplesCount
		{
			get
			{
				return this.dataIdx;
			}
			set
			{
				this.samplesCount = value;
			}
		}

		public int UnitId
		{
			get
			{
				return this.unitId;
			}
		}

		public string UnitIdString
		{
			get
			{
				// Zero, as before SetCalibration or when the file lacks unitID, shows as "?".
				return this.unitId == 0 ? "?" : this.unitId.ToString();
			}
		}

		public int EqId
		{
			get
			{
				return this.eqId;
			}
		}

		public string EqIdString
		{
			get
			{
				return this.eqId.ToString();
			}
		}

		public float Slope
		{
			get
			{
				return this.slope;
			}
		}

		public float Offset
		{
			get
			{
				return this.offset;
			}
		}

		public virtual bool FeedbackEnabled
		{
			get
			{
				return this.feedbackEnabled;
			}
			set
			{
				this.feedbackEnabled = value;
			}
		}

		public virtual bool StoreDataEnabled
		{
			get
			{
				return this.storeDataEnabled;
			}
			set
			{
				this.storeDataEnabled = value;
			}
		}

		public int LastReceivedSweepCount
		{
			get
			{
				return this.lastReceivedSweepCount;
			}
			set
			{
				this.lastReceivedSweepCount = value;
			}
		}

		public int LastFBDataIdx
		{
			get
			{
				// Next write position in the ring, which holds the oldest sample once the ring has
				// wrapped.
				return this.FBDataIdx;
			}
		}

		public bool SamplingEnded
		{
			get
			{
				return this.samplingEnded;
			}
		}
    #endregion

    #region Data related methods
		public virtual void SetDataFrom(MicrostrainChannel channel)
		{
			// The buffer is cloned, so the two channels don't share samples; the feedback ring is
			// left as it was.
			this.data = channel.data == null ? null : (short[])channel.data.Clone();
			this.dataIdx = channel.dataIdx;
			this.samplesCount = channel.samplesCount;
			this.lastReceivedSweepCount = channel.lastReceivedSweepCount;
		}

		public virtual void AllocData(double duration)
		{
			// Rounds up, so 2.51 s at 100 Hz gives 251 samples; with zero frequency the buffer is
			// empty and every push marks sampling ended.
			AllocData((int)Math.Ceiling(duration * this.frequency));
		}

		public virtual void AllocData(int samplesCount)
		{
			// A negative count gives an empty buffer; the ring is replaced and both positions
			// restart at zero.
			this.data = new short[Math.Max(0, samplesCount)];
			this.feedbackData = new short[1000];
			this.samplesCount = this.data.Length;
			this.dataIdx = 0;
			this.FBDataIdx = 0;
			this.samplingEnded = false;
		}

		public void PushData(short sampleValue, int stepIdx)
		{
			// The samples are kept in the order they come, up to the room allocated.
			if (this.data == null)
				return;
			// The sweep is recorded even when the buffer is already full.
			this.lastReceivedSweepCount = stepIdx;
			this.feedbackData[this.FBDataIdx] = sampleValue;
			// After position 999 the next write goes to 0.
			this.FBDataIdx = (this.FBDataIdx + 1) % this.feedbackData.Length;
			// Once full, later samples are dropped and samplingEnded is set.
			if (this.dataIdx < this.data.Length)
				this.data[this.dataIdx++] = sampleValue;
			else
				this.samplingEnded = true;
		}

		public void SetSamplesCount(DateTime nodeStartTime,DateTime recordStartTime,float samplingFrequency)
		{
			// The samples the node took before the recording started are not the recording's.
			this.numIndexOffset = (int)((recordStartTime - nodeStartTime).TotalSeconds * samplingFrequency);
		}

		public void ComputeSamplesOffset(DateTime startTime, ulong firstTimestamp)
		{
			// A difference of 200 gives 10 at the medium rate and 25 otherwise; startTime is not
			// used.
			this.numIndexOffset = (int)((firstTimestamp - MicrostrainStation.sweepCount) / (this.unitId==(int)ADDataSamplingRate.MEDIUM_RATE ? 20u : 8u));
		}

		public void SetCalibration(ushort[] calibInfo)
		{
			// Equation and unit ids, then the slope and the offset as floats of two words each.
			if (calibInfo == null || calibInfo.Length < 6)
				return;
			this.eqId = calibInfo[0];
			this.unitId = calibInfo[1];
			this.slope = Utilities.FloatFrom(calibInfo[2], calibInfo[3]);
			this.offset = Utilities.FloatFrom(calibInfo[4], calibInfo[5]);
		}

		public virtual double GetValue(int index)
		{
			// NaN outside the stored samples, including before AllocData.
			if (this.data == null || index < 0 || index >= this.dataIdx)
				return double.NaN;
			return ComputeValue(this.data[index]);
		}

		public virtual float ComputeValue(short data)
		{
			// Without a calibration the value is the sample itself.
			return this.slope == 0 ? data : this.slope * data + this.offset;
		}

		public double dNbEc2Im()
		{
			return 0;
		}

		public int NbEc2Im()
		{
			return 0;
		}

		public int NuEchIm(int Im)
		{
			return 0;
		}

		public int cTimEch(double temps)
		{
			return 0;
		}

		public double cEchTim(double Ech)
		{
			return 0;
		}

		public double GetDuration()
		{
			// Stored samples over frequency: 250 samples at 100 Hz give 2.5 s; zero when the
			// frequency is not positive.
			return this.frequency > 0 ? this.SamplesCount / (double)this.frequency : 0;
		}
		#endregion

    #region Xml methods
    /// <summary>
    /// Adds the channel attribute names to a caller's dictionary; the order of adds sets their ids.
    /// </summary>
    public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
    {
      dictionary.Add(MicrostrainChannel.MSC_RootName);
      dictionary.Add("name");
      dictionary.Add("unit");
      dictionary.Add("chanType");
      dictionary.Add("numInNode");
      dictionary.Add("sensitivity");
      dictionary.Add("activated");
      dictionary.Add("frequency");
      dictionary.Add("unitID");
      dictionary.Add("EQID");
      dictionary.Add("slope");
      dictionary.Add("offset");

      dictionary.Add("storeData");
      dictionary.Add("feedback");

      dictionary.Add("data");
      dictionary.Add("format");

      dictionary.Add("frequenceQuantification");
    }

    /// <summary>
    /// Missing attributes fall back to defaults, with storeData and feedback defaulting to true.
    /// Enum.Parse throws ArgumentException for a type name that is not in ChannelTypes.
    /// </summary>
    public static MicrostrainChannel LoadSettings(XmlReader reader)
		{
			if (!reader.IsStartElement(MSC_RootName))
				return null;
			MicrostrainChannel channel = new MicrostrainChannel();
			channel.name = reader.GetAttribute("name");
			channel.unit = reader.GetAttribute("unit");
			channel.channelType = (ChannelTypes)Enum.Parse(typeof(ChannelTypes), reader.GetAttribute("chanType") ?? "Unknown");
			channel.numberInNode = XmlConvert.ToInt32(reader.GetAttribute("numInNode") ?? "0");
			channel.sensitivity = XmlConvert.ToDouble(reader.GetAttribute("sensitivity") ?? "0");
			channel.activated = XmlConvert.ToBoolean(reader.GetAttribute("activated") ?? "false");
			channel.frequency = XmlConvert.ToSingle(reader.GetAttribute("frequency") ?? "0");
			channel.unitId = XmlConvert.ToInt32(reader.GetAttribute("unitID") ?? "0");
			channel.eqId = XmlConvert.ToInt32(reader.GetAttribute("EQID") ?? "0");
			channel.slope = XmlConvert.ToSingle(reader.GetAttribute("slope") ?? "0");
			channel.offset = XmlConvert.ToSingle(reader.GetAttribute("offset") ?? "0");
			channel.storeDataEnabled = XmlConvert.ToBoolean(reader.GetAttribute("storeData") ?? "true");
			channel.feedbackEnabled = XmlConvert.ToBoolean(reader.GetAttribute("feedback") ?? "true");
			// Read before ReadStartElement, which moves past the start tag.
			bool empty = reader.IsEmptyElement;
			reader.ReadStartElement();
			if (empty)
				return channel;
			if (reader.IsStartElement(DataElementName))
			{
				// Room comes from the samplesCount attribute, not the number of values, and every
				// sample is pushed with sweep 0.
				int count = XmlConvert.ToInt32(reader.GetAttribute(SamplesCountAttributeName) ?? "0");
				string[] values = reader.ReadElementContentAsString().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				channel.AllocData(count);
				foreach (string value in values)
					channel.PushData(XmlConvert.ToInt16(value), 0);
			}
			// Expects the channel's end tag after the data; another child element throws
			// XmlException.
			reader.ReadEndElement();
			return channel;
		}

		public void SaveSettings(XmlWriter writer)
		{
			// Settings only, with no samples.
			Save(writer, false);
		}

		public void Save(XmlWriter writer, bool saveData)
		{
			writer.WriteStartElement(MSC_RootName);
			// A null name or unit is written as "", so the reloaded channel gets "" rather than
			// null.
			writer.WriteAttributeString("name", this.name ?? "");
			writer.WriteAttributeString("unit", this.unit ?? "");
			writer.WriteAttributeString("chanType", this.channelType.ToString());
			writer.WriteAttributeString("numInNode", XmlConvert.ToString(this.numberInNode));
			writer.WriteAttributeString("sensitivity", XmlConvert.ToString(this.sensitivity));
			writer.WriteAttributeString("activated", XmlConvert.ToString(this.activated));
			writer.WriteAttributeString("frequency", XmlConvert.ToString(this.frequency));
			writer.WriteAttributeString("unitID", XmlConvert.ToString(this.unitId));
			writer.WriteAttributeString("EQID", XmlConvert.ToString(this.eqId));
			writer.WriteAttributeString("slope", XmlConvert.ToString(this.slope));
			writer.WriteAttributeString("offset", XmlConvert.ToString(this.offset));
			writer.WriteAttributeString("storeData", XmlConvert.ToString(this.storeDataEnabled));
			writer.WriteAttributeString("feedback", XmlConvert.ToString(this.feedbackEnabled));
			// Samples are written only when asked for and after AllocData.
			if (saveData && this.data != null)
				SaveData(writer);
			writer.WriteEndElement();
		}

		protected virtual void SaveData(XmlWriter writer)
		{
			writer.WriteStartElement(DataElementName);
			// The count written is the stored count, so reloading makes room for exactly those
			// samples.
			writer.WriteAttributeString(SamplesCountAttributeName, XmlConvert.ToString(this.dataIdx));
			// Only stored samples are written: a buffer [5, -3, 7] holding two samples gives "5
			// -3".
			writer.WriteString(string.Join(" ", this.data.Take(this.dataIdx)));
			writer.WriteEndElement();
		}
		#endregion
	}
}
