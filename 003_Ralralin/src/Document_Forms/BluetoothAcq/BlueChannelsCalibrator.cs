/*
 * Calibrates Bluetooth channels from a form that lists each channel marked for Bluetooth
 * transmission with its range. A click on a header button cell picks the channel from the cell's
 * column and sends that channel plus a measurement command with its voltage limits to the shared
 * port of BlueChannelsSetupForm. It then starts bwkCalibration, whose DoWork reads the next
 * response off the UI thread. On completion the handler stores the limits and the offset from
 * ComputeCalibOffset in the clicked cell, dispatches a copy of the channel to the document, sends
 * bytes back over the port and resets it.
 */
using System;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Utility_classes;
using MBTAPI;

namespace Ralralin.Document_Forms.BluetoothAcq
{
	/// <summary>
	/// Description résumée de BlueChannelsCalibrator.
	/// </summary>
	public class BlueChannelsCalibrator : DocDependantForm
	{
		#region Windows Form Designer generated code
		/// <summary>
		/// Set on the worker thread from the response's sample count, divided by 10.
		/// </summary>
		int mMiniCalibDataCount;
		bool mResolveRunning;
		/// <summary>
		/// Links a click to its completion handler; the IsBusy check in the click keeps a second
		/// click from replacing it mid-run.
		/// </summary>
		VisualStyleButtonColumnHeaderCell mLastClickedButtonCell;
		System.ComponentModel.BackgroundWorker bwkCalibration;
		System.ComponentModel.IContainer components;
		System.Windows.Forms.DataGridView dataGrid_Channels;
		System.Windows.Forms.Button bt_All;
		System.Windows.Forms.Button bt_KeepCalibration;
		System.Windows.Forms.Button bt_SuspectVoltages;
		System.Windows.Forms.Button bt_Cancel;
		#endregion
		
		public BlueChannelsCalibrator()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
		}
        #region DocDependant override
        // *******************************************************************************
        public override void RegisterDoc(CDocument aDoc)
		{
            base.RegisterDoc(aDoc);
            // one row a channel transmitted over Bluetooth: its name and range
            dataGrid_Channels.Rows.Clear();
            for (int numChannel = 0; numChannel < aDoc.NbChannels; numChannel++)
                if (aDoc.Channel(numChannel).BluetoothTransmit)
                    dataGrid_Channels.Rows.Add(aDoc.Channel(numChannel).Name, aDoc.Channel(numChannel).VoltageRange);
        }
		#endregion
		public override void DoOnClosing()
		{
			BlueCommPort commPort = BlueChannelsSetupForm.CommunicationPort as BlueCommPort;
			if( commPort == null )
				return;

            // The port returns to detect mode only when no acquisition, fast acquisition or
            // resolve is running; the as-cast above gives null, and an early return, when the
            // shared port is not a BlueCommPort.
            if (mCurrentDoc == null || commPort == null || commPort.IsAcquiring || commPort.mFastAcquiring || mResolveRunning)
				return ;
				
			commPort.DetectMode();
		}

		#region DoOnClosing event handlers
		// *******************************************************************************
		void bt_Cancel_Click(object sender, System.EventArgs e)
		{	// nothing special: the window closes
			this.Close();
		}
		#endregion
		#region Calibration

		/// <summary>
		/// Channel calibration
		/// </summary>
        private void bt_32mV_Click(object sender, EventArgs e)
        {
            BlueChannel channel;
            int miniCalibDataCount;
            BlueCommPort commPort;
            string s2t;
            double mindV = 0, maxdV = 0;

            if (bwkCalibration.IsBusy)
                return;
            mLastClickedButtonCell = (VisualStyleButtonColumnHeaderCell)sender;
            // After the label column each channel has two grid columns, so columns 1 and 2 give
            // channel 0 and columns 3 and 4 give channel 1; the index counts all document
            // channels.
            channel = (BlueChannel)mCurrentDoc.Channel( (mLastClickedButtonCell.ColumnIndex-1)/2 );


			// Truncated sample count: Frequency 1000 and duration 500 give 2000, sent as 20000;
			// DoWork divides its reply count by 10.
			miniCalibDataCount = (int)(channel.dNbEc2Im());
            commPort = (BlueCommPort)BlueChannelsSetupForm.CommunicationPort;

            channel.GetVoltageLimits(ref mindV, ref maxdV);

            // The channel number is sent minus one and cast to a byte, so ChannelNum 0 gives 255.
            s2t = commPort.SendingCommand( BlueCommPort.eCommand.stateOn, (byte)(channel.ChannelNum - 1));
            s2t = commPort.SendingCommand( BlueCommPort.eCommand.mesLowLevel, maxdV, mindV, miniCalibDataCount*10);
            // A click made while a previous calibration is still running is ignored above.
            bwkCalibration.RunWorkerAsync();

        }
        
        //*******************************************************************
		void bwkCalibration_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
            BlueCommPort commPort = (BlueCommPort)BlueChannelsSetupForm.CommunicationPort;
            string readed;
			// Runs on the worker thread; an exception thrown here reaches the completion handler
			// as e.Error.
			readed = commPort.ReadingNextResponse();
            // Attention l'objet commPort ainsi obtenu n'est pas l'objet référençant effectivmeent le port com, et n'a pas recu les infos envoyées au port com
            if (readed != null)
            {
                char code;
                int ech;
                byte chan;
                byte[] REnvoyee = commPort.getAdc();
                commPort.DecodToShorts(REnvoyee, out code, out chan, out ech);
                // Integer division: 20005 gives 2000.
                mMiniCalibDataCount = ech / 10;
            }
		}
		
		//*******************************************************************
		void bwkCalibration_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
            BlueChannel channel;
			BlueCommPort commPort;

            // The completion handler runs on the UI thread.
            if (e.Error != null)
            {
                // The calibration is not applied, but the port is still reset as after a success.
                commPort = BlueChannelsSetupForm.CommunicationPort as BlueCommPort;
                if (commPort != null)
                {
                    commPort.RAZ();
                    commPort.CreateGrid(1);
                }
                return;
            }

            channel = (BlueChannel)mCurrentDoc.Channel( (mLastClickedButtonCell.ColumnIndex-1)/2 );
            
			commPort = BlueChannelsSetupForm.CommunicationPort as BlueCommPort;
			if( commPort != null )
			{
                channel.GetVoltageLimits(ref mLastClickedButtonCell.m_MinVoltage, ref mLastClickedButtonCell.m_MaxVoltage);   

				// If nothing was cumulated since PrepareToCalibrate, the channel's existing Calad
				// comes back unchanged.
				mLastClickedButtonCell.m_VoltageOffset = channel.ComputeCalibOffset();
				mLastClickedButtonCell.m_IsDirty = true;
				// The using block disposes the action once it has been dispatched.
				using( CopyBlueChannelDocAction cmd = new CopyBlueChannelDocAction(mCurrentDoc) )
				{
					cmd.SrcBlueChannel = channel;
					cmd.PerformDispatch();
				}
        		mCurrentDoc.IsMustBeSavedFlag = true;
                byte[] res = commPort.getAdc();
                byte[] ch1 = { 0, 0 };
                byte[] ch2 = { 1, 0 };
                // Three sends separated by 100 ms pauses block the UI thread for about 300 ms;
                // their order is kept.
                commPort.SendString(ch1);
                System.Threading.Thread.Sleep(100);
                commPort.SendString(ch2);
                System.Threading.Thread.Sleep(100);
                commPort.SendString(res);
                System.Threading.Thread.Sleep(100);

                commPort.SendString(commPort.getAdc());

                // The same reset ends the error path, so the port is left alike either way.
                commPort.RAZ();
                commPort.CreateGrid(1);

			}
		}
		#endregion
		#region Form controls: OnClick events handlers
		// *******************************************************************************
		/// <summary>
		/// Keeps the current calibration and closes the form
		/// </summary>
		void bt_KeepCalibration_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}

        #endregion

        #region Form windows generated code
        // *******************************************************************************
        private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BlueChannelsCalibrator));
            this.bt_All = new System.Windows.Forms.Button();
            this.dataGrid_Channels = new System.Windows.Forms.DataGridView();
            System.Windows.Forms.DataGridViewTextBoxColumn Channel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            System.Windows.Forms.DataGridViewTextBoxColumn Mode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bt_KeepCalibration = new System.Windows.Forms.Button();
            this.bt_SuspectVoltages = new System.Windows.Forms.Button();
            this.bt_Cancel = new System.Windows.Forms.Button();
            this.bwkCalibration = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_Channels)).BeginInit();
            this.SuspendLayout();
            // 
            // bt_All
            // 
            resources.ApplyResources(this.bt_All, "bt_All");
            this.bt_All.Name = "bt_All";
            this.bt_All.UseVisualStyleBackColor = true;
            // 
            // dataGrid_Channels
            // 
            this.dataGrid_Channels.AllowUserToAddRows = false;
            this.dataGrid_Channels.AllowUserToDeleteRows = false;
            this.dataGrid_Channels.AllowUserToResizeColumns = false;
            this.dataGrid_Channels.AllowUserToResizeRows = false;
            this.dataGrid_Channels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGrid_Channels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            Channel,
            Mode});
            resources.ApplyResources(this.dataGrid_Channels, "dataGrid_Channels");
            this.dataGrid_Channels.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGrid_Channels.MultiSelect = false;
            this.dataGrid_Channels.RowHeadersVisible = false;
            this.dataGrid_Channels.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            // 
            // Channel
            // 
            Channel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(Channel, "Channel");
            Channel.Name = "Channel";
            Channel.ReadOnly = true;
            // 
            // Mode
            // 
            Mode.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(Mode, "Mode");
            Mode.Name = "Mode";
            Mode.ReadOnly = true;
            // 
            // bt_KeepCalibration
            // 
            resources.ApplyResources(this.bt_KeepCalibration, "bt_KeepCalibration");
            this.bt_KeepCalibration.Name = "bt_KeepCalibration";
            this.bt_KeepCalibration.UseVisualStyleBackColor = true;
            this.bt_KeepCalibration.Click += new System.EventHandler(this.bt_KeepCalibration_Click);
            // 
            // bt_SuspectVoltages
            // 
            resources.ApplyResources(this.bt_SuspectVoltages, "bt_SuspectVoltages");
            this.bt_SuspectVoltages.Name = "bt_SuspectVoltages";
            this.bt_SuspectVoltages.UseVisualStyleBackColor = true;
            // 
            // bt_Cancel
            // 
            resources.ApplyResources(this.bt_Cancel, "bt_Cancel");
            this.bt_Cancel.Name = "bt_Cancel";
            this.bt_Cancel.UseVisualStyleBackColor = true;
            this.bt_Cancel.Click += new System.EventHandler(this.bt_Cancel_Click);
            // 
            // bwkCalibration
            // 
            this.bwkCalibration.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwkCalibration_DoWork);
            this.bwkCalibration.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bwkCalibration_RunWorkerCompleted);
            // 
            // BlueChannelsCalibrator
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.bt_Cancel);
            this.Controls.Add(this.bt_SuspectVoltages);
            this.Controls.Add(this.bt_KeepCalibration);
            this.Controls.Add(this.dataGrid_Channels);
            this.Controls.Add(this.bt_All);
            this.Name = "BlueChannelsCalibrator";
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid_Channels)).EndInit();
            this.ResumeLayout(false);

		}
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
