using System;
using System.Windows.Forms;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;
using System.Xml;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// Summary description for CADDataVar.
	/// </summary>
	public partial class CADDataVar : CVariable
    {
        /// <summary>
        /// Numéro de voie de la variable.
        /// </summary>
        protected short channelNumber = -1;

		/// <summary>
		/// Indique que la variable porte le même nom que la voie associée.
		/// </summary>
		protected bool sameNameAsChannel = true;

		/// <summary>
		/// Indique que la variable porte la même unité que la voie associée.
		/// </summary>
		protected bool sameUnitAsChannel = true;

		/// <summary>
		/// ID de sauvegarde pour la classe CADDataVar.
		/// </summary>
		public new const string XmlElem_CADDataVar = "CADDataVar";


		/// <summary>
		/// Copie la variable.
		/// </summary>
		/// <param name="aVariable">Variable à copier.</param>
		public override void Copy(CVariable aVariable)
		{
			// A variable of another type is silently ignored and nothing is copied.
			if ( aVariable is CADDataVar dataVar )
			{
				// If the source has no channel yet (-1), its channel is detected on the source
				// itself before the number is copied, so the source is modified too.
				if ( dataVar.channelNumber == -1 )
				{
					dataVar.AutoDetectChannelNumber();
					dataVar.ForValidChannelAssociation();
				}
				// The base copy runs last, after the channel fields are set.
				this.channelNumber = dataVar.channelNumber;
				this.sameNameAsChannel = dataVar.sameNameAsChannel;
				this.sameUnitAsChannel = dataVar.sameUnitAsChannel;
				this.LocalUnit = dataVar.LocalUnit;
				base.Copy( aVariable );
			}
		}

		/// <summary>
		/// Fixe ou retourne le numéro de voie de la variable.
		/// </summary>
		public virtual short ChannelNumber
		{
			get { return this.channelNumber; }
			set { this.channelNumber = value; }
		}

		/// <summary>
		/// Permet de copier ou non le nom de la voie associée au nom de la variable.
		/// </summary>
		public virtual bool SameNameAsChannel
		{
			get { return this.sameNameAsChannel; }
			set { this.sameNameAsChannel = value; }
		}

		/// <summary>
		/// Permet de copier ou non l'unité de la voie associée à l'unité de la variable.
		/// </summary>
		public virtual bool SameUnitAsChannel
		{
			get { return this.sameUnitAsChannel; }
			set { this.sameUnitAsChannel = value; }
		}

		/// <summary>
		/// Retourne l'unité de la variable.
		/// </summary>
        public string Unit
		{ get { return SameUnitAsChannel == true ? GetChannel().Unit : LocalUnit; } set { LocalUnit = value; } }

		/// <summary>
		/// Retourne "true" les variables type Data->Analog doivent retourner "true".
		/// </summary>
		/// <returns></returns>
		public override bool IsAnalog()
		{
			return true;
		}

		/// <summary>
		/// Surcharge de GetMinFrequencyUsed.
		/// </summary>
		public override int GetMinFrequencyUsed()
		{
			// Channels that are not CADChannel report 0 as the minimum frequency.
			return this.GetChannel() is CADChannel cadChannel
				? cadChannel.Frequency
				: 0;
		}

		/// <summary>
		/// Retrieves variable from stream
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>Important, before reading this method, we have already read the fourCC
		/// of the variable.</remarks>
		public override void GetFrom(CSagaFile stream)
		{
			// Reads chunks until none remains; only "AVID" sets the channel number, others are
			// skipped, so unknown chunks do not stop the read.
			while ( stream.TestFourCC() )
			{
				if ( stream.GetFourCC() == CSagaFile.FourCC( "AVID" ) )
				{
					// The int is cast to short, so values beyond the short range wrap.
					short channelId = (short) stream.ReadInt();
					this.channelNumber = channelId;
				}
				else
					stream.SkipFourCC();
			}
		}


		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary( XmlDictionary dictionary )
		{
			dictionary.Add( XmlElem_CADDataVar );
		}

		/// <summary>
		/// Populate variable and fetch from from xml file.
		/// </summary>
		/// <param name="reader"></param>
		public override void LoadFromXml( XmlReader reader )
		{
			base.LoadFromXml( reader );

			// Each attribute is optional; a missing one keeps the current value, by default
			// channel -1 and both flags true.
			if ( reader.MoveToAttribute( "ChannelId" ) )
			{
				// Int16.Parse throws on a non-numeric or out-of-range value, stopping the load.
				channelNumber = Int16.Parse( reader.ReadContentAsString() );
				// Returns to the element so later attribute lookups start from it.
				reader.MoveToElement();
			}

			if ( reader.MoveToAttribute( "SameNameAsChannel" ) )
				sameNameAsChannel = Convert.ToBoolean( reader.ReadContentAsString() );

			if ( reader.MoveToAttribute( "SameUnitAsChannel" ) )
				sameUnitAsChannel = Convert.ToBoolean( reader.ReadContentAsString() );
		}

		/// <summary>
		/// Save variable to xml file
		/// </summary>
		/// <param name="writer"></param>
		public override void PutTo( XmlWriter writer )
		{
			// An unassigned channel is resolved before saving, so the file never stores -1 unless
			// detection itself leaves it unset.
			if ( channelNumber == -1 )
			{
				this.AutoDetectChannelNumber();
				this.ForValidChannelAssociation();
			}
			base.PutTo( writer );
			// Booleans are written as "True"/"False", which Convert.ToBoolean reads back in
			// LoadFromXml.
			writer.WriteAttributeString( "ChannelId", this.channelNumber.ToString() );
			writer.WriteAttributeString( "SameNameAsChannel", this.sameNameAsChannel.ToString() );
			writer.WriteAttributeString( "SameUnitAsChannel", this.sameUnitAsChannel.ToString() );
		}

	}
}
