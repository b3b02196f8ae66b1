namespace Ralralin.CaptureUserControls
{
    using System;
    /// <summary>
    /// Sends event from the "Start" "external trigger".
    /// </summary>
    public class TriggerInEventArgs : EventArgs
    {
        /// <summary>
        /// Input state reported by the trigger box, fixed when the event is created.
        /// </summary>
        public TriggerInStates TriggerState
        { 
            get; private set;
        }

        public TriggerInEventArgs(TriggerInStates triggerState)
        {
            TriggerState = triggerState;
        }
    }
}
