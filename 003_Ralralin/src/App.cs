using System.Threading;
using System.Windows.Forms;

namespace Ralralin
{
    /// <summary>
    /// Runs windows that live beside the main window, each on its own thread and message loop.
    /// </summary>
    public static partial class App
    {
        /// <summary>Shows <paramref name="form"/> on a new single-threaded apartment thread named <paramref name="name"/>.</summary>
        public static Thread RunAsync(string name, Form form)
        {
            return Run(name, form, ApartmentState.STA);
        }

        /// <summary>Shows <paramref name="form"/> on a new multi-threaded apartment thread named <paramref name="name"/>.</summary>
        public static Thread RunAsyncMTA(string name, Form form)
        {
            return Run(name, form, ApartmentState.MTA);
        }

        private static Thread Run(string name, Form form, ApartmentState apartment)
        {
            Thread thread = new Thread(() => Application.Run(form)) { Name = name, IsBackground = true };
            thread.SetApartmentState(apartment);
            thread.Start();
            return thread;
        }
    }
}
