/*
 * Border styles for capture controls, with implicit values from None 0 to Double 7.
 */
using System.Security.Permissions;

namespace Ralralin
{
    namespace CaptureUserControls
    {
        public enum BorderTypes
        {
            None,
            Fine,
            Thick,
            Relief,
            RoundFine,
            RoundThick,
            RoundRelief,
            Double,
            /// <summary>
            /// Single and Volume are aliases and share the values of Fine and Relief.
            /// </summary>
            Single = Fine,
            Volume = Relief
        };
    }
}
