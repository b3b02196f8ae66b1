/*
 * Wraps a FilterSpecs value as event data; FilterUserControl builds one from its current
 * FilterSettings each time it raises FilterHasChanged.
 */
using Ralralin.MathLib1;
using System.Runtime.CompilerServices;

namespace Ralralin.UserControls
{
    public class FilterEventArgs : System.EventArgs
    {
        public FilterSpecs FilterSpecifs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FilterEventArgs(FilterSpecs filterSpecs)
        {
            FilterSpecifs = filterSpecs;
        }
    }
}
