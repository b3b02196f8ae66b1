using System;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;
using System.Windows.Forms;
using System.Resources;
using System.Xml;

namespace Ralralin.DocClasses.Variable_Classes
{
	/// <summary>
	/// Summary description for CAnalogVar.
	/// </summary>
	public class CAnalogVar : CADDataVar
    {

#region members

		/// <summary>
		/// Stockage de la voie associée
		/// </summary>
		/// 
		private CADChannel cVoie;

		/// <summary>
		/// ID de sauvegarde pour la classe CAnalogVar.
		/// </summary>
		public new const string XmlElem_CAnalogVar = "CAnalogVar";

		#endregion members
			/// <summary>
			/// Copie la variable
			/// </summary>
			public override CVariable Copy()
		{
			CAnalogVar newVar = new CAnalogVar();
			newVar.Copy(this);
			return newVar;
		}

        /// <summary>
        /// Copie la variable en contrôlant la voie associée.
        /// </summary>
        /// <param name="aVariable">Variable à copier.</param>
        public override void Copy(CVariable aVariable)
		{
			base.Copy(aVariable);
		}

		/// <summary>
		/// Surcharge de Nb2Im.
		/// Permet de transparence dans les accès 
		/// sans savoir si l'on a à faire à une voie ou une variable.
		/// </summary>
		/// <returns>Nombre d'échantillons.</returns>
		public override int NbEc2Im()
		{
            // Returns the maximum index, which InitVar keeps as is.
            return m_iAbsMaxEch;
        }

		/// <summary>
		/// Surcharge de dNb2Im.
		/// </summary>
		/// <returns>Nombre d'échantillons.</returns>
		public override double dNbEc2Im()
		{
			return this.m_iAbsMaxEch;
		}

        /// <summary>
        /// Surcharge de NuEch2Im.
        /// </summary>
        /// <param name="Im">Numéro de l'image.</param>
        /// <returns>Index de l'échantillon de la voie à cette image.</returns>
        public override int NuEchIm(int Im)
        {
            return document != null ? document.ChanelTab.NuEchIm(Im, channelNumber) : Im;
        }

        /// <summary>
        /// Surcharge de Time2Ech.
        /// </summary>
        /// <param name="temps">Temps en secondes.</param>
        /// <returns>Numéro d'échantillon.</returns>
        public override int cTimEch(double temps)
        {
            // The root of the variable is its channel, in the document's channels.
            return (document != null
                     ? document.ChanelTab.cTimEch(temps, channelNumber)
                     : 0);
		}

		/// <summary>
		/// Surcharge de Ech2Time.
		/// </summary>
		/// <param name="Ech">Numéro d'échantillon.</param>
		/// <returns>Temps en secondes.</returns>
		public override double cEchTim(double Ech)
        {
            return document != null
                     ? document.ChanelTab.cEchTim(Ech, channelNumber)
                     : -1;
		}

		/// <summary>
		/// Surcharge de GetRate.
		/// </summary>
		/// <returns>La fréquence en Hz.</returns>
		public override double GetRate()
        {
            return document != null
                     ? document.ChanelTab.GetFrequency(channelNumber)
                     : -1;
		}

		/// <summary>
		/// GetUnitBaseName
		/// </summary>
        public override string GetUnitBaseName()
		{
			return "V";
		}

		/// <summary>
		/// La variable est complètement recalculée.
		/// </summary>
        public override void InitVar()
		{
			m_iAbsMinEch = 0;
			// NbEc2Im returns the current maximum index, so it is kept as is.
			m_iAbsMaxEch = NbEc2Im();
			base.InitVar();
		}


		/// <summary>
		/// Surcharge de Calvar
		/// </summary>
		/// <param name="index"></param>
		/// <param name="valeur"></param>
		/// <returns></returns>
        public override bool Calvar( int index, out double valeur )
		{
			if ( this.GetChannel() is CADChannel cadChannel )
			{
				// Indexes past the channel data give 0 and still report success, so short channels
				// read as flat zero.
				if ( cadChannel.Data != null && index < cadChannel.Data.Length )
				{
					// The stored sample times the channel's sensitivity: the value in the channel's unit.
					valeur = cadChannel.Data[index] * cadChannel.Sensitivity;
					return true;
				}
				valeur = 0;
				return true;
			}
			// Only a missing or non-CADChannel channel returns false.
			valeur = default;
			return false;
		}



		/// <summary>
		/// Associe le menu des unités à la variable.
		/// </summary>
		/// <param name="menu"></param>
        public override void AddItemTo( ContextMenuStrip menu )
		{
			// No unit menu is added for hidden variables.
			if ( this.Browsable )
			{
				ToolStripMenuItem unit = new ToolStripMenuItem( "Unit of the channel", null );
				unit.Checked = SameUnitAsChannel;
				// Tag 0 marks the channel-unit item and tag 1 the local-unit sub-item; OnItemUnit
				// switches on these tags.
				unit.Tag = 0;
				unit.Click += (sender, e) => OnItemUnit( sender, e );

				ToolStripMenuItem p = new ToolStripMenuItem( LocalUnit, null );
				p.Checked = !SameUnitAsChannel;
				p.Tag = 1;
				p.Click += ( sender, e ) => OnItemUnit( sender, e );

				unit.DropDownItems.Add( p );
				menu.Items.Add( unit );
			}
		}

		private void OnItemUnit(object sender, EventArgs e)
		{
			if ( sender is ToolStripMenuItem menuItem )
			{
				switch ( menuItem.Tag )
				{
					// Checking the main item sets every sub-item to the same state and returns to
					// the channel unit.
					case 0: // item principal
						//Le unit double suit son item principal.
						int nb = menuItem.DropDownItems.Count;
						for ( int k = 0; k < nb; k++ )
						{
							(( ToolStripMenuItem ) menuItem.DropDownItems[k]).Checked = menuItem.Checked;
						}
						SameUnitAsChannel = true;
						break;
					// Any other int tag whose owner is a menu item selects the local unit and
					// unchecks the owner.
					case int _ when menuItem.OwnerItem is ToolStripMenuItem p:
					{
						p.Checked = false;
						SameUnitAsChannel = false;
						break;
					}
				}
				// Observers are notified after either choice, even if no case matched.
				OnVariableChanged( 0, this );
			}
		}

		#region Gestion fichier Xml

		/// <summary>
		/// Chargement binaire de la variable
		/// </summary>
		/// <param name="stream"></param>
		/// <remarks>Important, avant de lire cette méthode, il faut avoir déjà lu le fourCC
		/// de la variable.</remarks>
		public override void GetFrom(CSagaFile stream)
		{
            base.GetFrom(stream);
		}

		/// <summary>
		/// Completes xml dictionary for speed fetching
		/// </summary>
		public new static void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.Add( XmlElem_CAnalogVar );
		}

		/// <summary>
		/// Populate variable and fetcht from from xml file.
		/// </summary>
        /// <param name="reader"></param>
        public override void LoadFromXml( XmlReader reader )
        {
            base.LoadFromXml( reader );
        }

		/// <summary>
		/// Save variable to xml file
		/// </summary>
        /// <param name="writer"></param>
        public override void PutTo( XmlWriter writer )
        {
            base.PutTo( writer );
        }
		#endregion // Gestion fichier Xml
	}
}
