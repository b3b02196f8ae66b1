using System;
using System.Windows.Forms;

namespace Ralralin.Erreurs
{
    /// <summary>
    /// Where a logged error goes: to the log only, or also shown to the user.
    /// </summary>
    public enum CLogMode
    {
        Log,
        User
    }

    /// <summary>
    /// Error of the program, known by a code or a short tag ("Pb 45").
    /// </summary>
    public abstract class CBioException : Exception
    {
        private static readonly NLog.Logger log = NLog.LogManager.GetLogger("Ralralin.Erreurs");

        protected CBioException(string tag, string message = null)
            : base(message == null ? tag : tag + ": " + message)
        {
            Tag = tag;
        }

        protected CBioException(int code, string message = null)
            : this("Error " + code, message)
        {
            Code = code;
        }

        public int Code { get; }
        public string Tag { get; }

        public void Throw()
        {
            throw this;
        }

        /// <summary>
        /// Logs the error with <paramref name="msg"/> and carries on; in <see cref="CLogMode.User"/> it is shown too.
        /// </summary>
        public void LogAbortJustMsg(string msg, CLogMode mode)
        {
            string text = Tag + ": " + msg;
            log.Error(text);
            if (mode == CLogMode.User)
                MessageBox.Show(text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// A fault of the program itself.
    /// </summary>
    public class CBioBugException : CBioException
    {
        public CBioBugException(string tag) : base(tag) { }
        public CBioBugException(int code) : base(code) { }
        public CBioBugException(int code, string message) : base(code, message) { }
    }

    /// <summary>
    /// An error due to what the user gave (a file, a setting).
    /// </summary>
    public class CBioUserException : CBioException
    {
        public CBioUserException(string tag) : base(tag) { }
        public CBioUserException(int code) : base(code) { }
        public CBioUserException(int code, string message) : base(code, message) { }
    }
}
