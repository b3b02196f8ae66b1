using System.Runtime.CompilerServices;

namespace Ralralin.UserControls
{
    /// <summary>
    /// What the code running asks about itself.
    /// </summary>
    public static class Scripts
    {
        /// <summary>The name of the calling method.</summary>
        public static string CurrentMethodName([CallerMemberName] string caller = "")
        {
            return caller;
        }
    }
}
