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

namespace Ralralin.Document_Forms.Microstrain
{
	public class AddNodeForm : System.Windows.Forms.Form
	{
		private MicrostrainStation station;
		private TestNodeDlg findNodeCallback;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown nodeCountUpDown;
		private System.Windows.Forms.Label label2;

		public AddNodeForm(MicrostrainStation station, TestNodeDlg findNodeCallback)
		{
			this.InitializeComponent();
			this.station = station;
			this.findNodeCallback = findNodeCallback;
    }
		private void okButton_Click(object sender, EventArgs e)
		{
		}
		private bool IsSelectedNode(MicrostrainNode _node)
		{
			// A node matches when its ID equals the value picked in the up-down control; the
			// decimal value is truncated to int.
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
			this.okButton.Name = "okButton";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// cancelButton
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// label1
			this.label1.Name = "label1";
			// nodeCountUpDown
			this.nodeCountUpDown.Name = "nodeCountUpDown";
			// label2
			this.label2.Name = "label2";
			// AddNodeForm
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nodeCountUpDown);
			this.Controls.Add(this.label2);
			this.Name = "AddNodeForm";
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
		public MicrostrainChannels Copy()
		{
			// The copy keeps the same document reference but holds fresh channel objects, so
			// changes to the copy do not touch these channels.
			MicrostrainChannels channels = new MicrostrainChannels(this.document);
			
			// Copy returns null for a data format other than Integer or Float, so such a channel
			// adds a null entry to the copy.
			foreach(MicrostrainChannel _channel in this)
				channels.Add(_channel.Copy());
			
			return channels;
		}

		public MicrostrainChannel FindChannelBy(string channelName)
		{
			// Returns the first channel with this name; duplicate names after the first are never
			// found, and an absent name gives null.
			foreach (MicrostrainChannel _microstrainChannel in this)
				if (_microstrainChannel.Name == channelName)
					return _microstrainChannel;
			return null;
		}

		public int FindChannelIndexOf(string channelName)
		{
			return 0;
		}

		private MicrostrainChannel FindSimilarChannel(MicrostrainChannel _channelA)
		{
			System.Collections.IEnumerator enumerator = this.GetEnumerator();
			for (;enumerator.MoveNext();)
			{
				MicrostrainChannel microstrainChannel = (MicrostrainChannel)enumerator.Current;
				// Null entries are skipped; a match needs equal name, channel type and unit, but
				// not the same node.
				if ((microstrainChannel != null) && (microstrainChannel.SimilarChannel(_channelA)))
					return microstrainChannel;
			}
			return null;
		}

		public void UpdateWidth(MicrostrainChannels channels)
		{
			// Channels in the argument with no similar channel here are ignored, and channels here
			// with no counterpart keep their values.
			foreach (MicrostrainChannel _microstrainChannel in channels)
			{
				MicrostrainChannel _microstrainChannel2 = this.FindSimilarChannel(_microstrainChannel);
				if (_microstrainChannel2 != null)
					_microstrainChannel2.UpdateWith(_microstrainChannel);
			}
		}

		public void UpdateFrom(MicrostrainChannels channels)
		{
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

		public bool Activated
		{
			set
			{
				// Setting true or false applies to every channel; there is no getter because the
				// channels can disagree.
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
    private static XmlDictionary ChannelDictionary = null;

		private static XmlDictionary CreateDictionary()
		{
			XmlDictionary dictionary = new XmlDictionary();
			CompleteDictionary(dictionary);
			// "Data" is added after the shared entries, so dictionary IDs of the shared names do
			// not depend on it.
			dictionary.Add("Data");
			return dictionary;
		}

    /// <summary>
    /// Binary XML written with a dictionary can only be read back with one built from the same
    /// strings in the same order, so entries must only ever be appended.
    /// </summary>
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
			return true;
		}

		public void LoadFromXml(string fileName)
		{
		}

		private void Load(XmlReader reader)
		{
		}
    #endregion

    #region Save file methods
		public byte[] ToXmlBinary(XmlDictionary dictionary = null)
		{
			MemoryStream memoryStream = new MemoryStream(2048);
			XmlWriter xmlWriter = XmlDictionaryWriter.CreateBinaryWriter(memoryStream,
			(dictionary == null) ? ChannelDictionary : dictionary);

			xmlWriter.WriteStartDocument();

			this.Save(xmlWriter);

			xmlWriter.WriteEndDocument();
			// The writer must be closed before ToArray so buffered bytes reach the stream.
			xmlWriter.Close();

			return memoryStream.ToArray();
		}

		public void SaveXml(string fileName)
		{
			// FileMode.Create overwrites an existing file.
			FileStream writer = new FileStream(fileName,FileMode.Create);
			XmlTextWriter xtWriter = new System.Xml.XmlTextWriter(writer,System.Text.UTF8Encoding.UTF8);

			xtWriter.WriteStartDocument();
			// Settings only; sample data is not written to the text file.
			this.Save(xtWriter,false);
			xtWriter.WriteEndDocument();
			xtWriter.Close();
		}

		private void Save(XmlWriter writer,bool saveData = true)
		{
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
    protected int numberInNode;
    protected double sensitivity;
    protected bool activated;
    protected float frequency; //in Hz

    // Calibration info
    protected int eqId;
    protected int unitId;
    protected float slope;
    protected float offset;

    // document
    private IDocument document;

    // Corresponding data
    protected ADDataFormat dataFormat;
    private short[] data;
    private short[] feedbackData;
    protected bool feedbackEnabled = true;
    protected bool storeDataEnabled = true;
    protected bool samplingEnded = false;
    protected int samplesCount;
    protected int FBDataIdx;
    protected int lastDataIdx;
    protected int lastReceivedSweepCount;
    protected int dataIdx;
    protected int numIndexOffset;
    private ushort calibWord0;
    private ushort calibWord1;
    private ushort calibWord2;

    // Saving
    public const string MSC_RootName = "MicroStrainChannel";
    protected const string MSC_Data_float = "Data_float";
    [DllImport( "msvcrt.dll" )]
    static private extern void memset( short[] buffer , byte value  ,int size );
    #endregion

    #region Constructors & destructor
		public MicrostrainChannel()
		{
    }

		public MicrostrainChannel(MicrostrainNode node, string name, int numberInNode, ChannelTypes channelType, string unit)
		{
		}
		#endregion

    #region Public methods
		public virtual MicrostrainChannel Copy()
		{
			MicrostrainChannel clone;

			// Both supported formats create the same base type; CopyTo carries the field values
			// across.
			if (this.dataFormat == ADDataFormat.Integer)
				clone = new MicrostrainChannel();
			else if (this.dataFormat == ADDataFormat.Float)
				clone = new MicrostrainChannel();
			else
				return null;

			this.CopyTo(clone);
			return clone;
		}

		protected virtual void CopyTo(MicrostrainChannel channel)
		{
		}

		public bool SimilarChannel(MicrostrainChannel channel)
		{
			// Node is not compared here; SameChannel adds the node name check.
			return ((this.name == channel.name) && (this.channelType == channel.channelType) && (this.unit == channel.unit));
		}

		public bool SameChannel(MicrostrainChannel channel)
		{
			return (this.SimilarChannel(channel) && (this.NodeName == channel.NodeName));
		}

		public bool UpdateWith(MicrostrainChannels channels)
		{
			MicrostrainChannel channel = channels.FindChannelBy(this.name);
			if(channel != null)
			{
				this.UpdateWith(channel);
				return true;
			}
			else
			{
				// A channel absent from the new list is deactivated rather than removed.
				this.activated = false;
				return false;
			}
		}

		public void UpdateWith(MicrostrainChannel channel)
		{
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

		private static string[] ChannelTypeNames = new string[] { "bits", "bits", "ε", "µε", "G", "m/s²", "V", "mV", "µV", "°C", "K", "°F", "m", "mm", "µm", "Lbf", "N", "kN", "kg", "bar", "psi", "atm", "mmHg", "Pa", "MPa", "kPa", "°", "°/s", "rad/s", "%", "rpm", "Hz", "%RH", "mV/V"};
    // Microstrain
		public static string GetNameProperty()
		{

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

		public string NodeName
		{
			get
			{
				return "";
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
				// The table is indexed from ChannelTypes.Bits, so the enum order from Bits onward
				// must match the order of these names; a type outside that range throws
				// IndexOutOfRangeException.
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

		public int SamplesCount
		{
			get
			{
				return 0;
			}
			set
			{
			}
		}

		public int UnitId
		{
			get
			{
				return 0;
			}
		}

		public string UnitIdString
		{
			get
			{
				return "?";
			}
		}

		public int EqId
		{
			get
			{
				return 0;
			}
		}

		public string EqIdString
		{
			get
			{
				return "";
			}
		}

		public float Slope
		{
			get
			{
				return 0;
			}
		}

		public float Offset
		{
			get
			{
				return 0;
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
				return 0;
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
		}

		public virtual void AllocData(double duration)
		{
		}

		public virtual void AllocData(int samplesCount)
		{
		}

		public void PushData(short sampleValue, int stepIdx)
		{
		}

		public void SetSamplesCount(DateTime nodeStartTime,DateTime recordStartTime,float samplingFrequency)
		{
		}

		public void ComputeSamplesOffset(DateTime startTime, ulong firstTimestamp)
		{
			// The subtraction is done in ulong, so a timestamp below sweepCount wraps to a huge
			// value before the cast to int. The divisor is 20 when unitId equals MEDIUM_RATE, else
			// 8: for example, a difference of 400 gives 20 at MEDIUM_RATE and 50 otherwise.
			this.numIndexOffset = (int)((firstTimestamp - MicrostrainStation.sweepCount) / (this.unitId==(int)ADDataSamplingRate.MEDIUM_RATE ? 20 : 8));
		}

		public void SetCalibration(ushort[] calibInfo)
		{
		}

		public virtual double GetValue(int index)
		{
			return 0;
		}

		public virtual float ComputeValue(short data)
		{
			return 0;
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
			return 0;
		}
		#endregion

    #region Xml methods
    /// <summary>
    /// Like the list dictionary, these entries must keep their order for binary XML written earlier
    /// to stay readable.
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

    public static MicrostrainChannel LoadSettings(XmlReader reader)
		{
			return null;
		}

		public void SaveSettings(XmlWriter writer)
		{
		}

		public void Save(XmlWriter writer, bool saveData)
		{
		}

		protected virtual void SaveData(XmlWriter writer)
		{
		}
		#endregion
	}
}
