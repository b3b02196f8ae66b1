using System;

namespace Ralralin
{
    /// <summary>
    /// An operation the program refuses, with where it was refused.
    /// </summary>
    public class RalralinException : Exception
    {
        public RalralinException(string message, string where) : base(message)
        {
            Where = where;
        }

        public string Where { get; }
    }
}
