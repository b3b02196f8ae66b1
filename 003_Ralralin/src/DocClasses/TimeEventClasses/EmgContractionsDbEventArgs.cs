using System;

namespace Ralralin.DocClasses.TimeEventClasses
{
    /// <summary>
    /// event arg for Emg contraction database events
    /// </summary>
    public class EmgContractionsDbEventArgs : EventArgs
    {
        private string emgDatabaseName;
        private EmgContractionsDatabase selectedDatabase;
        /// <summary>
        /// the Emg database name
        /// </summary>
        public string EmgDatabaseName
        {
            get => this.emgDatabaseName;
            set => this.emgDatabaseName = value;
        }

        /// <summary>
        /// the selected database
        /// </summary>
        public EmgContractionsDatabase SelectedDatabase
        {
            get => this.selectedDatabase;
            set => this.selectedDatabase = value;
        }
    }
}
