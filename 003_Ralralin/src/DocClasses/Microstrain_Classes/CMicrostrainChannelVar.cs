/*
 * Represents a document variable bound to a MicrostrainChannel object, which is found by name when
 * the variable is loaded from XML and written back as that name. It yields no samples: Calvar
 * always fails, and the timing methods return zero or null. Its context menu offers to clear the
 * channel from every CMicrostrainDataVar of the document, or to analyse the channel in the
 * analysis document.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Document_Forms.Microstrain;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Microstrain_Classes
{
  internal class CMicrostrainChannelVar : CADDataVar
  {
    /// <summary>
    /// Set only by Copy and LoadFromXml; the ChannelName setter does not look the channel up again.
    /// </summary>
    private MicrostrainChannel channel;
    private string channelName;

    public override CVariable Copy()
    {
      CMicrostrainChannelVar newVar = new CMicrostrainChannelVar();
      newVar.Copy(this);
      return newVar;
    }

    public override void Copy(CVariable aVariable)
    {
      base.Copy(aVariable);
      CMicrostrainChannelVar microstrainVar = (CMicrostrainChannelVar)aVariable;
      channelName = microstrainVar.channelName;
      channel = microstrainVar.channel;
    }

    public override bool IsDaqVar() => true;

    public override bool IsMicrostrainVar() => true;

    public override int GetMinFrequencyUsed() => 0;

    public override int NbEc2Im() => 0;

    public override double dNbEc2Im() => 0;

    public override int NuEchIm(int Im) => 0;

    public override int cTimEch(double temps) => 0;

    public override double cEchTim(double Ech) => 0;

    public override double GetRate() => 0;

    public override string GetUnitBaseName() => null;

    ////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Prepare la variable à être utilisée ... si elle doit l'être
    /// </summary>

    public override void InitVar()
    {
      
    }

    /// <summary>
    /// Prépare la variable pour la fenêtre Edit du FB
    /// </summary>
    public override void InitVarForFB()
    {
    }

    public override bool Calvar(int index, out double valeur)
    {
      // Every index fails with value 0, so callers get no data from this variable.
      valeur = 0;
      return false;
    }
    ////////////////////////////////////////////////////////////////////////////////
    public override void AddItemTo(ContextMenuStrip menu)
    {
      ContextMenuStrip aStrip = menu;
      aStrip.Items.Add(new ToolStripTextBox(Resource.StringArray[444]));
      aStrip.Items.Add(new ToolStripSeparator());
      // Both menu actions carry the channel in Tag, but their handlers read the Channel property
      // instead.
      ToolStripMenuItem deselect2 = new ToolStripMenuItem(Resource.StringArray[623], Frame_BASE.splitButton[14].Image, DeselectMicrostrainChannel);
      deselect2.Tag = Channel;
      aStrip.Items.Add(deselect2);
      ToolStripMenuItem showspec2 = new ToolStripMenuItem(Resource.StringArray[706], Frame_BASE.splitButton[20].Image, ShowMicrostrainChannelTrials);

      showspec2.Tag = Channel;
      aStrip.Items.Add(showspec2);
    }

    private void DeselectMicrostrainChannel(object sender, EventArgs e)
    {
      // Clears the channel on every data variable that uses it.
      {
        // Only CMicrostrainDataVar entries are visited; those holding this channel have it set to
        // null, and the others keep theirs.
        foreach (var var in this.Document.Variables.FindAll(v => v is CMicrostrainDataVar))
        {
          CMicrostrainDataVar mVar = (CMicrostrainDataVar)var;
          if (mVar.Channel == Channel) {
            mVar.Channel = null;
          }
        }
      }
    }

    private void ShowMicrostrainChannelTrials(object sender, EventArgs e)
    {
      ArrayList channels = new ArrayList();
      channels.Add(Channel);
      // The cast throws InvalidCastException when the owning document is not a
      // MicrostrainAnalysisDocument.
      MicrostrainAnalysisDocument analysisDocument = (MicrostrainAnalysisDocument)this.Document;
      analysisDocument.AnalyzeMicrostrainChannels(channels);
    }

    public override void GetFrom(CSagaFile sagaFile)
    {
    }

    public string ChannelName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return channelName;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        channelName = value;
      }
    }

    public MicrostrainChannel Channel => channel;

    public static void CompleteDictionary(XmlDictionary dictionary) => CVariable.CompleteDictionary(dictionary);

    public override void LoadFromXml(XmlReader aReader)
    {
      aReader.ReadStartElement("XMicroVar");

      base.LoadFromXml(aReader);
      // The base fields are read before the channel name, matching the order in PutTo. Without a
      // document the name is kept, but Channel stays null.
      channelName = aReader.ReadString();
      if (this.Document != null)
        this.channel = this.Document.MicrostrainChannels.FindChannelBy(channelName);

      aReader.MoveToContent();
      // If one more node follows the name, it is skipped before the closing tag is read.
      if (aReader.NodeType != XmlNodeType.EndElement)
      {
        aReader.Read();
        aReader.ReadEndElement();
      }
      else
        aReader.ReadEndElement();
    }

    public override void PutTo(XmlWriter aWriter)
    {
      aWriter.WriteStartElement("XMicroVar");
      base.PutTo(aWriter);
      // A resolved channel's current name takes precedence over the stored one, so a variable
      // loaded without a document still saves the name it read.
      aWriter.WriteString(Channel != null ? Channel.Name : ChannelName);
      aWriter.WriteEndElement();
    }
  }
}
