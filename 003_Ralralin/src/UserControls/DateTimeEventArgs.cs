/*
 * Carries one DateTime value as event data. Both date/time picker controls build a fresh instance
 * each time they raise DateTimeChanged, and the public setter lets a handler replace the value
 * afterwards.
 */
using System;
using System.Runtime.CompilerServices;

namespace Ralralin.UserControls
{
    public class DateTimeEventArgs : EventArgs
    {
        DateTime dateTime;
        public DateTime DateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dateTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dateTime = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTimeEventArgs(DateTime dateTime)
        {
            DateTime = dateTime;
        }
    }
}
