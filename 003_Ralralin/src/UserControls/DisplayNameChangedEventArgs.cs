/*
 * Carries one display-name string as event data; the constructor sets it, and outside code can
 * read it but never change it.
 */
using System;
using System.ComponentModel;
using Ralralin.Utility_classes;

namespace Ralralin.UserControls
{
    // The event arguments for DisplayNameChanged event
    public class DisplayNameChangedEventArgs : EventArgs
    {
        public DisplayNameChangedEventArgs(string displayName)
        {
            this.DisplayName = displayName;
        }

        public string DisplayName { get; private set; }
    }
}
