using System;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// The source exception is passed to the base constructor as the inner exception, so its message
    /// and stack are kept.
    /// </summary>
    internal class WrappedException : System.Exception
    {
        /// <summary>
        /// Message and InnerException come from the source exception.
        /// </summary>
        public WrappedException(System.Exception source)
            : base(source?.Message, source)
        {
        }
    }
}
