/*
 * Shows the channels marked for Bluetooth transmission in a grid with one label column, a name row
 * and a range row, and pages through them with two buttons. It also owns the static communication
 * port that BlueChannelsCalibrator uses, and the COM port name that LoadSettings and SaveSettings
 * move to and from XML. RegisterDoc builds the columns, then UpdateDataGridView fills them: the
 * first call rebuilds mDisplayedBlueChannelsList through ResetDisplayedChannels, later calls only
 * refresh texts. On cancel or closing, the port goes back to detect mode unless it was
 * communicating when the form opened.
 */
using System;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using MBTAPI;
using IxlaLix;

using Ralralin.DocClasses;
using Ralralin.Utility_classes;
using Ralralin;

namespace Ralralin.Document_Forms.BluetoothAcq
{
	/// <summary>
	/// Description résumée de BlueChannelsSetupForm.
	/// </summary>
	public class BlueChannelsSetupForm : DocDependantTBForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Static, so every form shares the name LoadSettings reads and SaveSettings writes.
		/// </summary>
		static string mCOMPort = "COM5";
		/// <summary>
		/// Layout measures derived from the client height in RegisterDoc.
		/// </summary>
		int mFirstRow, mHeightBetweenRows, mRowsOffset;
		
		// *******************************************************************************
		static MBTComPort mCommunicationPort = new MBTComPort(5, 921600, 8, false, 1);
		
		/// <summary>
		/// Document channel indexes in display order; position k uses grid columns 1 + 2k and 2 +
		/// 2k.
		/// </summary>
		System.Collections.Generic.List<int> mDisplayedBlueChannelsList = new System.Collections.Generic.List<int>();
		/// <summary>
		/// False makes the next UpdateDataGridView rebuild the list and columns instead of
		/// refreshing texts.
		/// </summary>
		bool mDisplayedBlueChannelsListIsValid;
		/// <summary>
		/// A position in mDisplayedBlueChannelsList, not a document channel index.
		/// </summary>
		int mFirstShownChannel;
		
		VisualStyleButtonColumnHeaderCell mLastClickedButtonCell;
		
		// *******************************************************************************
		bool mWasCommunicatingWhenOpening;

		System.ComponentModel.IContainer components;
		System.Windows.Forms.NumericUpDown numericUpDown1;
		System.Windows.Forms.GroupBox groupBox1;
		System.Windows.Forms.ComboBox comboBox1;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.CheckBox checkBox1;
		System.Windows.Forms.ComboBox comboBox2;
		System.Windows.Forms.Label label2;
		System.Windows.Forms.GroupBox groupBox2;
		System.Windows.Forms.Label label3;
		System.Windows.Forms.Label label4;
		System.Windows.Forms.Label label5;
		System.Windows.Forms.Label label6;
		System.Windows.Forms.Label label7;
		System.Windows.Forms.Label label8;
		System.Windows.Forms.Label label9;
		System.Windows.Forms.DataGridView dataGridView1;
		System.Windows.Forms.Button bt_UpChannels;
		System.Windows.Forms.Button bt_DownChannels;
		IxlaLix.MuscleSelector muscleSelector;
		
		#endregion
		//*************************************************************************************
		public BlueChannelsSetupForm()
		{
			InitializeComponent();
            // Subscribed after InitializeComponent, which creates muscleSelector.
            this.muscleSelector.PinSelected += new IxlaLix.ElementHittedEventHandler(this.muscleSelector_PinSelected);
		}
		//*************************************************************************************
		public override void RegisterDoc(CDocument aDoc)
		{
			base.RegisterDoc(aDoc);
            //R403 Menu
            this.muscleSelector.Side = nCondition.Left;

			this.toolStrip1.Hide();

			// A client height of 500 gives 50, then 2 × 50 / 9 = 11 in integer division, then 20.
			mFirstRow = ClientSize.Height / 10;		// hauteur du titre des colonnes
			mHeightBetweenRows = 2 * mFirstRow / 9;	// place entre les lignes + réserve pour le séparateur de format avant la ligne suivante
			mRowsOffset = ClientSize.Height / 25;	// décalage du début du texte sur la ligne et décalage pour les séparateurs de format

			// The grid: a column of labels, then two columns a channel (its name, its range on both); the
			// channels transmitted over Bluetooth are shown.
			dataGridView1.Dock = DockStyle.Fill;
			dataGridView1.AllowUserToAddRows = false;
			dataGridView1.BringToFront();
			dataGridView1.Columns.Clear();
			dataGridView1.Columns.Add("Labels", "");
			// Two columns per document channel, so any number of them can be shown.
			for (int column = 0; column < 2 * mCurrentDoc.NbChannels; column++)
				dataGridView1.Columns.Add("Channel" + column, "");
			// Everything but the label column starts hidden; ResetDisplayedChannels shows the
			// columns of transmitted channels.
			foreach (DataGridViewColumn column in dataGridView1.Columns)
				column.Visible = column.Index == 0;
			dataGridView1.Rows.Add("Name");
			dataGridView1.Rows.Add("Range");
			// Clearing the flag makes this first update a rebuild; setting it after makes later
			// updates refresh in place.
			mDisplayedBlueChannelsListIsValid = false;
			UpdateDataGridView(this, EventArgs.Empty);
			mDisplayedBlueChannelsListIsValid = true;
		}
		//******************************************************************************
		/// <summary>
        /// Column display call
		/// </summary>
		void ResetDisplayedChannels()
		{
			int numBlueChannel, numChannels;
			BlueChannel currentBlueChannel;
			int colCounter;
			string buttonLabel;
			
			if( mCurrentDoc == null  || mCurrentDoc.IsClosing )
				return;

			numChannels = mCurrentDoc.NbChannels;
			mDisplayedBlueChannelsList.Clear();
			mFirstShownChannel = 0;
			for( numBlueChannel=0; numBlueChannel<numChannels; numBlueChannel++ )
			{
				// Any exception, such as a channel that is not a BlueChannel, skips that channel;
				// the cast comes before the list is changed, so such a channel takes no column.
				try
				{
					currentBlueChannel = (BlueChannel)( mCurrentDoc.Channel(numBlueChannel) );
					// Every channel, transmitted or not, is marked for calibration.
					currentBlueChannel.MustBeCalibrated = true;
                    
					if( currentBlueChannel.BluetoothTransmit )
					{
						colCounter = mDisplayedBlueChannelsList.Count;
						mDisplayedBlueChannelsList.Add(numBlueChannel);

						// Headers count down from 59: the first shown channel gets 59, the second
						// 58.
						dataGridView1.Columns[1 + 2*colCounter].HeaderText = (59 - colCounter).ToString();

						dataGridView1.Columns[1 + 2*colCounter].Visible = true;
						dataGridView1.Columns[2 + 2*colCounter].Visible = true;			
					
						dataGridView1.Rows[0].Cells[1+2*colCounter].ValueType = typeof(string);
						dataGridView1.Rows[0].Cells[1+2*colCounter].Value = currentBlueChannel.Name;
						
						// With "-2.9 +2.9" and unit "mV" the label is "±2.90mV"; F2 uses the
						// current culture's decimal separator.
						double minVoltage = 0, maxVoltage = 0;
						currentBlueChannel.GetVoltageLimits(ref minVoltage, ref maxVoltage);
						// The label shows half of the range's span, formatted to 2 decimals with
						// the channel's unit.
						buttonLabel = String.Format("±{0:F2}{1}", (maxVoltage - minVoltage) / 2.0, currentBlueChannel.Unite);
						dataGridView1.Rows[1].Cells[1+2*colCounter].ValueType = typeof(string);
						dataGridView1.Rows[1].Cells[1+2*colCounter].Value = buttonLabel;
						dataGridView1.Rows[1].Cells[2+2*colCounter].ValueType = typeof(string);
						dataGridView1.Rows[1].Cells[2+2*colCounter].Value = buttonLabel;
					}
				}
				catch( Exception )
				{
				}
			}
		}

		#region preset Buttons code
		//*************************************************************************************
		/// <summary>  </summary>
		void UpdateDataGridView(object sender, System.EventArgs e)
		{
			int column;
			BlueChannel currentBlueChannel;
			
			if( !mDisplayedBlueChannelsListIsValid )
				ResetDisplayedChannels();
			else
			{
				// Starting at 1 and advancing twice per channel reproduces the column layout of
				// ResetDisplayedChannels.
				column = 1;
				foreach( int numBlueChannel in mDisplayedBlueChannelsList )
				{
					try
					{
						currentBlueChannel = (BlueChannel)( mCurrentDoc.Channel(numBlueChannel) );
						
						dataGridView1.Rows[0].Cells[column].Value = currentBlueChannel.Name;
				
						double minVoltage = 0, maxVoltage = 0;
						currentBlueChannel.GetVoltageLimits(ref minVoltage, ref maxVoltage);
						string buttonLabel = String.Format("±{0:F2}{1}", (maxVoltage - minVoltage) / 2.0, currentBlueChannel.Unite);
						dataGridView1.Rows[1].Cells[column++].Value = buttonLabel;
						dataGridView1.Rows[1].Cells[column++].Value = buttonLabel;
					}
					catch( Exception )
					{
					}
				}
			}
		}
		#endregion

		#region UI Event Handlers
		#region DoOnClosing event handlers
		//*************************************************************************************
		/// <summary> Message de Cancel
		/// Bouton Cancel cliqué ou touche Escape  </summary>
		void btnCancel_Click(object sender, System.EventArgs e)
		{
			if( mCurrentDoc == null )
				return ;
			// The port goes back to detect mode only when it was not already communicating as the
			// form opened.
			if( !mWasCommunicatingWhenOpening )
				mCommunicationPort.DetectMode();

            this.Close();
        }
		
		//*************************************************************************************
		public override void DoOnClosing()
		{
			if( mCurrentDoc == null || mCommunicationPort == null )
				return ;
			if( !mWasCommunicatingWhenOpening )
			{	// destruction d'une premiere connection directe: revenir en mode détect
                // The stateOn command with channel byte 0 is sent before switching to detect mode.
                mCommunicationPort.SendingCommand(BlueCommPort.eCommand.stateOn, (byte)0);
				mCommunicationPort.DetectMode();
			}
		}
        #endregion

        #region Uneditable Cells Handling
        //*************************************************************************************
        /// <summary>
        /// Scroll down to see next channels
        /// </summary>
        void bt_DownChannels_Click(object sender, System.EventArgs e)
		{
			ShowChannelsFrom(mFirstShownChannel + 1);
        }

		//*************************************************************************************
		/// <summary>
		/// Scroll up to see previous channels
		/// </summary>
		void bt_UpChannels_Click(object sender, System.EventArgs e)
		{
			ShowChannelsFrom(mFirstShownChannel - 1);
        }

		/// <summary>
		/// Shows the displayed channels from the one at first in mDisplayedBlueChannelsList on (kept within the
		/// list), those before it hidden.
		/// </summary>
		void ShowChannelsFrom(int first)
		{
			// Clamped to the list: with 3 channels, 5 gives 2 and -1 gives 0; an empty list gives
			// 0 and the loop below does not run.
			mFirstShownChannel = Math.Max(0, Math.Min(first, mDisplayedBlueChannelsList.Count - 1));
			for (int column = 1; column <= 2 * mDisplayedBlueChannelsList.Count; column++)
				dataGridView1.Columns[column].Visible = (column - 1) / 2 >= mFirstShownChannel;
		}
        #endregion
        
		//*************************************************************************************
        /// <summary>
        /// Label <PHY><REP> seléectionné
		/// </summary>
		void muscleSelector_PinSelected(object sender, IxlaLix.ElementHittedEventArgs e)
		{
		}
        
		#endregion
		#region Static member functions for saving settings outside of document
		//*************************************************************************************
		// Nouveauté R300
		//*************************************************************************************
		/// <summary>
		/// Operating Communication ports for long term
		/// </summary>
		public static MBTComPort CommunicationPort
		{ get { return mCommunicationPort; } }
		
		//*************************************************************************************
		public static string CategoryName
		{ get { return "Bluemeg Setup"; } }
		
		// *******************************************************************************
		/// <summary>
		/// Load main settings
		/// </summary>
		public static void LoadSettings(System.Xml.XmlReader reader)
		{	// Quel COM port travailler ? 
            // MoveToContent skips a declaration, comments and whitespace to reach the element.
            reader.MoveToContent();

            // The element must be MainSetting in the CDocument.DefNSUri namespace, or an
            // XmlException is thrown.
            if (reader.IsStartElement("MainSetting", CDocument.DefNSUri) == false)
					throw new XmlException("Invalid XML entry, expecting 'MainSetting'");
			// The COMPort attribute is required; MoveToElement returns to the element so
			// IsEmptyElement below refers to it.
			if( reader.MoveToAttribute("COMPort") )
			{
				mCOMPort = reader.ReadContentAsString();
				reader.MoveToElement();
			}
			else		// ou alors on n'est pas au bon endroit! Le mettre là.
				throw new XmlException("XML entry 'COMPort', wich should be an attribute of 'Session', is missing");

			// On se met sur un 'endElement'
			if( reader.IsEmptyElement == false )
			{
				// One child node is skipped, then the end tag must follow: <MainSetting
				// COMPort="COM3">x</MainSetting> reads, a second child throws an XmlException.
				reader.ReadStartElement();
				if (reader.NodeType != XmlNodeType.EndElement)
					reader.Skip();
				if (reader.NodeType != XmlNodeType.EndElement)
					throw new XmlException("Improper content within element 'MainSetting'");
				reader.ReadEndElement();
			}
			else 
				reader.Skip();	// skipper ce tag vide
            
            // bien positionné pour un éventuel autre Xml reader.
        }
        
		// *******************************************************************************
		/// <summary>
		/// Save main settings
		/// </summary>
		public static void SaveSettings(System.Xml.XmlWriter writer)
		{	// Quel COM port travailler ?
			// Only the attribute is written, an empty element that LoadSettings consumes through
			// Skip.
			writer.WriteStartElement("MainSetting");
			writer.WriteAttributeString("COMPort", mCOMPort);
			writer.WriteEndElement();
		}
		#endregion

		//*************************************************************************************
		/// <summary>
		/// Common protocol parameters settings
		/// </summary>
		void CommonParameters_Click(object sender, DataGridViewCellEventArgs e)
		{
		}
		#region Printing his content
		//*************************************************************************
		/// <summary>
		/// returns number of pages needed to print data
		/// </summary>
		public override int GetNbPages()
		{
			// All content fits on one page.
			return 1;
		}

		public override void PrintContents(System.Drawing.Printing.PrintPageEventArgs e, Graphics g, int vOffset)
		{
		}
        #endregion

        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.comboBox2 = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.dataGridView1 = new System.Windows.Forms.DataGridView();
			this.bt_UpChannels = new System.Windows.Forms.Button();
			this.bt_DownChannels = new System.Windows.Forms.Button();
			this.muscleSelector = new IxlaLix.MuscleSelector();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// numericUpDown1
			// 
			this.numericUpDown1.Name = "numericUpDown1";
			// 
			// groupBox1
			// 
			this.groupBox1.Name = "groupBox1";
			// 
			// comboBox1
			// 
			this.comboBox1.Name = "comboBox1";
			// 
			// label1
			// 
			this.label1.Name = "label1";
			// 
			// checkBox1
			// 
			this.checkBox1.Name = "checkBox1";
			// 
			// comboBox2
			// 
			this.comboBox2.Name = "comboBox2";
			// 
			// label2
			// 
			this.label2.Name = "label2";
			// 
			// groupBox2
			// 
			this.groupBox2.Name = "groupBox2";
			// 
			// label3
			// 
			this.label3.Name = "label3";
			// 
			// label4
			// 
			this.label4.Name = "label4";
			// 
			// label5
			// 
			this.label5.Name = "label5";
			// 
			// label6
			// 
			this.label6.Name = "label6";
			// 
			// label7
			// 
			this.label7.Name = "label7";
			// 
			// label8
			// 
			this.label8.Name = "label8";
			// 
			// label9
			// 
			this.label9.Name = "label9";
			// 
			// dataGridView1
			// 
			this.dataGridView1.Name = "dataGridView1";
			this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.CommonParameters_Click);
			// 
			// bt_UpChannels
			// 
			this.bt_UpChannels.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bt_UpChannels.Name = "bt_UpChannels";
			this.bt_UpChannels.Text = "Previous channels";
			this.bt_UpChannels.UseVisualStyleBackColor = true;
			this.bt_UpChannels.Click += new System.EventHandler(this.bt_UpChannels_Click);
			// 
			// bt_DownChannels
			// 
			this.bt_DownChannels.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.bt_DownChannels.Name = "bt_DownChannels";
			this.bt_DownChannels.Text = "Next channels";
			this.bt_DownChannels.UseVisualStyleBackColor = true;
			this.bt_DownChannels.Click += new System.EventHandler(this.bt_DownChannels_Click);
			// 
			// muscleSelector
			// 
			this.muscleSelector.Name = "muscleSelector";
			// 
			// BlueChannelsSetupForm
			// 
			this.Controls.Add(this.numericUpDown1);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.comboBox2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.dataGridView1);
			this.Controls.Add(this.bt_UpChannels);
			this.Controls.Add(this.bt_DownChannels);
			this.Controls.Add(this.muscleSelector);
			this.Name = "BlueChannelsSetupForm";
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
