using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Ralralin.Tests.Database
{
    /// <summary>
    /// Drives the database windows the way a user does: their private controls, and the modal
    /// dialogs they open.
    /// </summary>
    static class DatabaseWindows
    {
        /// <summary>
        /// Uses a new database: a PostgreSQL one, or a SQLite one in folder.
        /// </summary>
        internal static void UseNewDatabase(bool postgres, string folder)
        {
            if (postgres)
                DatabaseSetup.UsePostgres("ralralin_" + Guid.NewGuid().ToString("N").Substring(0, 12));
            else
                DatabaseSetup.UseSqlite(folder);
        }

        internal static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        /// <summary>
        /// The main window's tests list, read from the database and shown from its menu, with a patient's name
        /// typed in its patient box when one is given.
        /// </summary>
        internal static UserControls.TestsMngrUserControl ShowTests(MoviaForm moviaForm, string patient = null)
        {
            var manager = Field<UserControls.TestsMngrUserControl>(moviaForm, "testsManager");
            manager.Init();
            Start.MainWindowTests.Item(moviaForm.MainMenuStrip, "testsMenuItem").PerformClick();
            if (patient != null)
                Field<IxlaLix.AutoCompleteTextBox>(manager, "cboPatients").Text = patient;
            return manager;
        }

        /// <summary>
        /// Runs open, and answers in turn the modal windows that open while it waits: each the
        /// first new window that matches its step. A window its answer left open is closed.
        /// </summary>
        internal static void Answer(Action open, params (Func<Form, bool> Match, Action<Form> Reply)[] steps)
        {
            var answered = new System.Collections.Generic.List<Form>();
            Exception failure = null;
            EventHandler idle = (s, e) =>
            {
                if (answered.Count == steps.Length || failure != null)
                    return;
                var step = steps[answered.Count];
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !answered.Contains(f) && step.Match(f));
                if (form == null)
                    return;
                answered.Add(form);
                try { step.Reply(form); }
                catch (Exception ex) { failure = ex; }
                if (!form.IsDisposed && form.Visible && form.DialogResult == DialogResult.None)
                    form.Close();
            };
            Application.Idle += idle;
            try { open(); }
            finally { Application.Idle -= idle; }
            if (failure != null)
                throw new Exception("A dialog's answer failed", failure);
            Assert.True(answered.Count == steps.Length, $"{answered.Count} of {steps.Length} dialogs answered");
        }

        internal static void Answer(Action open, Func<Form, bool> match, Action<Form> reply) => Answer(open, (match, reply));

        internal static void Answer<T>(Action open, Action<T> reply) where T : Form =>
            Answer(open, f => f is T, f => reply((T)f));

        /// <summary>
        /// Presses the button of a message box, by its text.
        /// </summary>
        internal static void Press(Form box, string text) =>
            box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

        /// <summary>
        /// Answers a file dialog (Mono's own window) with a file path.
        /// </summary>
        internal static void ChooseFile(Form dialog, string path)
        {
            // The dialog lists its folder on a thread that posts the list to it: answered before the list comes, the
            // dialog is gone when the thread posts, and Mono ends the process. The answer waits for the list.
            object folders = typeof(FileDialog).GetField("vfs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Field<FileDialog>(dialog, "owner"));
            Field<System.Threading.Thread>(folders, "worker")?.Join();
            Application.DoEvents();
            Control[] all = Descendants(dialog).ToArray();
            ComboBox fileName = all.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown && c.Visible && !(c.GetType().Name.Contains("Dir")));
            fileName.Text = path;
            all.OfType<Button>().First(b => b.Text.Replace("&", "") == "Open" || b.Text.Replace("&", "") == "Save").PerformClick();
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
    }
}
