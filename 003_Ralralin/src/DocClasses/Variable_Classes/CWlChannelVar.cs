namespace Ralralin.DocClasses.Variable_Classes;
using System;
using System.Diagnostics.Contracts;
using System.Xml;
using System.Xml.XPath;
using Ralralin.Erreurs;
using Ralralin.Localisation;
using Ralralin.Utility_classes;
using Ralralin.WirelessSensor;

public partial class CWlChannelVar : CVariable,

IWlChannelVar
{
    /// <summary>
    /// Wireless channel this variable reads; null until a load or a copy finds a matching sensor
    /// channel, so members that follow it must check it first.
    /// </summary>
    protected WlChannel channel;
    public const string XmlElem_CWlChannelVar = "CWlChannelVar";
    public const string XmlElem_NameFromSensorChannel = "NameFromSensorChannel";
    private static string vUnits = "Volts";
    private string varname = "";
    private string UserUnit = "";
    private bool mbNameFromSensorChannel = true;

    /// <summary>Copie l'objet 'this' dans un objet de type CWlChannelVar.</summary>
    public override CVariable Copy()
    {
        // Copy builds an empty instance and fills it through Copy(CVariable), so the two overloads
        // must always copy the same set of fields.
        var newvar = new CWlChannelVar();

        newvar.Copy(this);

        return newvar;
    }

    public override void Copy(CVariable aVariable)
    {
        // Only a CWlChannelVar can be copied into; any other type raises a bug exception, and
        // nothing is copied when Throw returns.
        if (aVariable is not CWlChannelVar otherVar)
        {
            new CBioBugException("Pb 421").Throw();
            return;
        }

        base.CopyParams(otherVar);
        // The channel reference is shared with the source rather than duplicated, so both
        // variables follow the same live sensor buffer.
        this.channel = otherVar.channel;
        this.varname = otherVar.varname;
        this.UserUnit = otherVar.UserUnit;
        this.mbNameFromSensorChannel = otherVar.mbNameFromSensorChannel;
    }

    public override bool IsWirelessVar => true;

    #region [DESCRIPTION] USER INTERFACE ACCESS

    #region [DESCRIPTION] WL Channel Access

    /// <value>The channel.</value>
    public WlChannel Channel => this.channel;
    public string SensorName

    {
        get
        {
            // Gives an empty name when there is no channel or its parent is not a WlSensor, so the
            // name check at the end of LoadFromXml still works before a channel is linked.
            if (channel is not null)
            {
                if (channel.Parent is WlSensor)
                {
                    return ((WlSensor)channel.Parent).sensor_id;
                }
            }

            return "";
        }
        // The sensor name comes only from the linked channel; assigning it is treated as a bug.
        set { new CBioBugException("Pb 368.1").Throw(); }
    } // Nom du capteur

    public string ChannelName

    {
        get
        {
            if (channel is not null)
            {
                if (channel.Parent is WlSensor)
                {
                    return channel.Name;
                }
            }

            return "";
        }
        set { new CBioBugException("Pb 369.1").Throw(); }
    } // Nom de la voie

    /// <summary>Name of Variable simply defined as a combinaison of channel.Sensor+channel.Name </summary>
    public bool NameFromSensorChannel
    {
        get => this.mbNameFromSensorChannel;
        set
        {
            this.mbNameFromSensorChannel = value;

            // Switching back to automatic naming clears the stored name so it can be rebuilt from
            // the sensor and channel; setting false keeps the user's name.
            if (value)
            {
                this.VarName = "";
            }
        }
    }

    /// <summary>Where the editor takes the variable's name from.</summary>
    public NameSelector usedName = new NameSelector();

    /// <summary>Element of the editor's selector strip the variable was chosen with.</summary>
    public int radio_button_index;

    /// <summary>
    /// Takes the editor's choice: the name, the channel (or the component channel of it, when one is
    /// chosen) and the selector element.
    /// </summary>
    public void Init(string name, WlChannel aChannel, WlChannel component, int elementID)
    {
        this.VarName = name;
        this.channel = component ?? aChannel;
        this.radio_button_index = elementID;
    }

    /// <summary>The selector strip's elements are the channels of the document's sensors, in order.</summary>
    public IxlaLix.IHitItemDefinition GetHitUEToolStripItemDefinition()
    {
        var channels = new System.Collections.Generic.List<WlChannel>();
        if (Document is not null)
            foreach (WlSensor sensor in Document.WirelessSensors)
                channels.AddRange(sensor);
        return new ChannelsHitDefinition(channels);
    }

    private class ChannelsHitDefinition : IxlaLix.IHitItemDefinition
    {
        private readonly System.Collections.Generic.List<WlChannel> channels;

        public ChannelsHitDefinition(System.Collections.Generic.List<WlChannel> channels) => this.channels = channels;

        public bool SectionSelectorExist => false;
        private WlChannel At(int elementID) => elementID >= 0 && elementID < channels.Count ? channels[elementID] : null;
        public object getHitChannelName(int elementID) => At(elementID)?.Name ?? "";
        public string getHitMuscleName(int elementID) => At(elementID)?.GetDisplayStr() ?? "";
        public object getWlChannelForElementID(int elementID) => At(elementID);
    }

    /// <summary>Sensor and channel names, as the channel shows them.</summary>
    private string channelFriendlyName => channel.GetDisplayStr();

    /// <summary>Channels a saved variable may be linked to again: those whose recording is saved.</summary>
    protected virtual bool IsChannelAccepted(WlChannel aChannel) => aChannel.IsSaved;

    #endregion [DESCRIPTION] WL Channel Access

    #region [DESCRIPTION] VARIABLE Access

    public string Unit
    {
        get => UserUnit;
        set => UserUnit = value;
    }

    #endregion [DESCRIPTION] VARIABLE Access

    #endregion [DESCRIPTION] USER INTERFACE ACCESS

    #region [DESCRIPTION] FEEDBACK Access functions

    public int FirstFreeFBDataIdx
    {
        // Reads the parent sensor's write index directly, so a null channel throws here.
        get { return channel.Parent.FirstFreedataIdx; } // Index du premier point libre
    }

    public int GetDataCountReceivedBetween(int oldIndex, int newIndex)
    {
        // Indexes wrap around the parent's ring buffer. With capacity 1000, old 990 and new 10,
        // the raw difference is -980 and adding 1000 gives 20 samples.
        int newCount = newIndex - oldIndex;

        if (newCount < 0)
        {
            // One addition only corrects a single wrap, so the result is always below capacity for
            // indexes already inside the buffer.
            newCount += this.channel.Parent.Data_Capacity_Samples;
        }

        return newCount;
    }

    /// <summary>
    /// Returns true if more samples were received since the previous call than the reception buffer can hold.
    /// a chaque demande, je verifie si mon buffer de receptions a perdu des points, deplaces vers le debut
    /// </summary>
    public bool DataLost
    {
        get
        {
            // calcul du nombre de points recus depuis la derniere fois
            int newIndex = this.FirstFreeFBDataIdx;

            // Reading this property has a side effect: it saves the current index, so a second
            // read straight after counts only what arrived in between.
            var newcount = this.GetDataCountReceivedBetween(miFBDataIdxSav, newIndex);

            miFBDataIdxSav = newIndex;

            // A count above capacity means the writer lapped the saved position and samples were
            // overwritten before they were read.
            var toperte = newcount > this.channel.Parent.Data_Capacity_Samples;
            return toperte;
        }
    }

    #endregion [DESCRIPTION] FEEDBACK Access functions

    #region [DESCRIPTION] CVariable abstract method implementation

    /// <summary>
    /// Image and sample conversions are meaningless for a live wireless stream, so all of them
    /// return -1.
    /// </summary>
    public override int NbEc2Im()
    {
        return -1;
    }

    public override double dNbEc2Im()
    {
        return -1;
    }

    public override int NuEchIm(int Im)
    {
        return -1;
    }

    public override int cTimEch(double temps)
    {
        return -1;
    } // convertit le temps en index d'echantillon

    public override double cEchTim(double Ech)
    {
        return -1;
    }

    public override double GetRate()
    {
        return channel is not null ? channel.Rate : base.GetRate();
    }

    public override string GetUnitBaseName()
    {
        return "Volts";
    }

    public override void InitVar()
    {
    }

    /// <summary>
    /// The sample the channel recorded at the index; false without a channel or a sample there.
    /// </summary>
    public override bool Calvar(int index, out double valeur)
    {
        valeur = EVARIABLES.DNAN;
        return channel is not null && channel.GetData(index, out valeur);
    }

    #endregion [DESCRIPTION] CVariable abstract method implementation

    #region [DESCRIPTION] Files IO

    #region [DESCRIPTION] SavingEachVariable into Files

    #region [DESCRIPTION] Files IO

    public static void CompleteDictionary(XmlDictionary dictionary)
    {
        // These binary XML dictionary keys must match between the writer and the reader of a
        // project file; changing one breaks files that are already saved.
        dictionary.AddKeys(new[] { XmlElem_CWlChannelVar, XmlElem_NameFromSensorChannel });
    }

    #endregion [DESCRIPTION] Files IO

    #region [DESCRIPTION] InternalLoading

    #region [DESCRIPTION] XmlReading

    public override void LoadFromXml(XmlReader reader)
    {
        //.......... Test des erreurs d'environnement .........................
        if (reader is null)
        {
            throw new CBioBugException(660);
        }

        if (!reader.IsStartElement(XmlElem_CWlChannelVar))
        {
            throw new CBioUserException(6351);
        }

        // Must be read before ReadStartElement, because after that call the reader has moved off
        // the element.
        var bEmpty = reader.IsEmptyElement;
        //.........................................................................

        reader.ReadStartElement(XmlElem_CWlChannelVar);

        // Cleared first so a failed lookup leaves the variable unlinked rather than keeping a
        // channel from a previous load.
        channel = null;
        // A variable saved without a channel has no name and id to look it up by.
        if (!bEmpty && reader.IsStartElement(XmlElem_Name))
        {
            //........ Tentative de lecture du nom de channel (avant id. sensor)..........
            String sTargetChannel = reader.ReadElementString(XmlElem_Name);
            //........ Tentative de lecture de l'id du capteur..........

            String sTargetSensor = reader.ReadElementString(WlSensor.XmlElem_SID);
            //........ Tentative de recherche de channel dans la liste des capteurs chargés..........

            foreach (var sensor in Document.WirelessSensors)
            {
                // Only the first sensor with the wanted id is searched; the break below leaves the
                // sensor loop whether or not a channel matched.
                if (sensor.sensor_id != sTargetSensor)
                    continue;

                foreach (WlChannel channel in sensor.Channels)
                {
                    if (!IsChannelAccepted(channel))
                        continue;

                    if (channel is not null)
                    {
                        if (channel.Name == sTargetChannel)
                        {
                            //............ La correspondance est réussie ? on construit la variable .............
                            this.channel = channel;
                            break; // jump out of the foreach channel loop
                        }
                    }
                }

                break; // jump out of the foreach sensor loop
            }

            // Enfin valeur renvoyée fonction de si succès ou pas
        }

        //...........................debut contenu specifique.............................................
        //18/09/2011
        this.NameFromSensorChannel = reader.ReadElementContentAsBoolean();

        if (this.channel is not null)
        {
            try
            {
                // Measurement information is written only when a channel exists, so it is read
                // under the same condition to keep the reader aligned.
                this.ReadMeasurementInformations(reader);
            }
            catch (Exception e)
            {
                // A read failure is logged to the user rather than thrown, so the project still
                // loads with this variable partly configured.
                new CBioBugException("Pb 45").LogAbortJustMsg(e.Message, CLogMode.User);
            }
        }
        else if (!bEmpty)
        {
            while (reader.IsStartElement())
                reader.Skip();
        }

        //...........................fin contenu specifique.............................................

        if (!bEmpty)
        {
            reader.ReadEndElement();
        }

        // Default or empty names are swapped for the channel's friendly name; a name the user
        // chose is left as it is.
        var qb = (VarName.Length <= 0) || VarName == "Var voie" || VarName == ("Var " + SensorName);

        if (qb && (channel is not null))
        {
            VarName = this.channelFriendlyName;
        }
    }

    #endregion [DESCRIPTION] XmlReading

    #region [DESCRIPTION] XmlExporting
    public override void PutTo(XmlWriter writer)
    {
        writer.WriteStartElement(XmlElem_CWlChannelVar);

        //.... Donnees indispensables pour creer variable....
        if (channel is not null)
        {
            // Writes the name and then the id, the order LoadFromXml reads them in. Nothing is
            // written without a channel, and LoadFromXml then finds no name to read.
            writer.WriteElementString(XmlElem_Name, channel.Name);
            // The id is saved as sensor_id, which loading compares it with.
            writer.WriteElementString(WlSensor.XmlElem_SID, channel.Parent.sensor_id);
        }

        //...........................debut contenu specifique.............................................

        //18/09/2011
        writer.WriteElementString(XmlElem_NameFromSensorChannel, XmlConvert.ToString(this.NameFromSensorChannel));

        if (channel is not null)
        {
            try
            {
                this.WriteMeasurementInformations(writer);
            }
            catch (Exception e)
            {
                new CBioUserException("Pb 45.1").LogAbortJustMsg(e.Message, CLogMode.User);
            }
        }

        //...........................fin contenu specifique.............................................

        writer.WriteEndElement();
    }

    #endregion [DESCRIPTION] XmlExporting
    #endregion [DESCRIPTION] InternalLoading
    #endregion [DESCRIPTION] SavingEachVariable into Files
    //eof Files IO
    #endregion [DESCRIPTION] Files IO
}
