using System;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// The source exception is neither stored nor passed to the base constructor, so its message
    /// and stack are lost.
    /// </summary>
    internal class WrappedException : System.Exception
    {
        /// <summary>
        /// Message and InnerException come from the parameterless base constructor.
        /// </summary>
        public WrappedException(System.Exception source)
        {
        }
    }
}
