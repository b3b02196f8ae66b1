using System.Windows.Forms;

namespace Ralralin.Document_Forms.BluetoothAcq
{
    /// <summary>
    /// Status of the MobiEmg wireless link and of the server that relays it.
    /// </summary>
    public class MobiEmgWLStatusForm : Form
    {
        private static MobiEmgWLStatusForm instance;

        public MobiEmgWLStatusForm()
        {
            Text = "MobiEmg";
            instance = this;
        }

        public bool ServerRunning { get; private set; }
        public MobiEmgBT_Actions LastAction { get; private set; } = MobiEmgBT_Actions.NoAction;

        public void StartServer()
        {
            LastAction = MobiEmgBT_Actions.StartServer;
            ServerRunning = true;
        }

        /// <summary>Stops the server, if one runs; called when the program ends.</summary>
        public static void CloseServer()
        {
            if (instance == null || !instance.ServerRunning)
                return;
            instance.LastAction = MobiEmgBT_Actions.StopServer;
            instance.ServerRunning = false;
        }
    }
}
