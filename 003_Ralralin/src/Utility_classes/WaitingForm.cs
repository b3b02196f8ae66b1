/*
 * A modal wait dialog runs a callback on the UI thread the first time it is activated, then closes
 * itself. Each static Wait overload builds the form and shows it with ShowDialog, which returns
 * only after the callback finishes and Close runs, then disposes it. The main message is given as
 * text or looked up through MessageSystem.GetCultureMessage, and the second line appears only for
 * non-null text.
 */
using System;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    public partial class WaitingForm : Form
    {
        /// <summary>
        /// Receives the form itself, so it can work with the dialog while it is shown.
        /// </summary>
        private WaitForActionDlg waitForActionCallback;
        /// <summary>
        /// Activation can fire again while the callback runs; this flag makes the callback run only
        /// once per form.
        /// </summary>
        private bool actionStarted;

        public WaitingForm()
        {
            InitializeComponent();
        }

        public WaitingForm(WaitForActionDlg waitForActionCallback, String mainMessage) : this()
        {
            this.waitForActionCallback = waitForActionCallback;
            // A null message keeps the designer's "Please wait..." text.
            if (mainMessage != null)
            {

                lb_message1.Text = mainMessage;
                lb_message2.Visible = false;
            }
        }

        public WaitingForm(WaitForActionDlg waitForActionCallback, String mainMessage, String scndMessage) : this(waitForActionCallback, mainMessage)
        {
            // A null second message leaves the second label hidden.
            if (scndMessage != null)
            {

                lb_message2.Text = scndMessage;
                lb_message2.Visible = true;
            }
        }

        public static void Wait(WaitingForm.WaitForActionDlg waitForActionCallback, string message)
        {

            WaitingForm waitingForm = new WaitingForm(waitForActionCallback, message);
            waitingForm.ShowDialog();
            waitingForm.Dispose();
        }

        public static void Wait(WaitingForm.WaitForActionDlg waitForActionCallback, CategoryMess messageCategory, String messageCode)
        {

            WaitingForm waitingForm = new WaitingForm(waitForActionCallback, MessageSystem.GetCultureMessage(messageCategory, messageCode));
            waitingForm.ShowDialog();
            waitingForm.Dispose();
        }

        public static void Wait(WaitingForm.WaitForActionDlg waitForActionCallback, CategoryMess messageCategory, String mainMessageCode, String scndMessage)
        {

            WaitingForm waitingForm = new WaitingForm(waitForActionCallback, MessageSystem.GetCultureMessage(messageCategory, mainMessageCode), scndMessage);
            waitingForm.ShowDialog();
            waitingForm.Dispose();
        }

        /// <summary>
        /// OnActivated is used to pass the Close().
        /// Because if we do it in OnLoad we can't see the waiting screen.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {

            base.OnActivated(e);
            if (actionStarted)
                return;
            // Set before the callback so any activation during it returns early above.
            actionStarted = true;
            // The finally block closes the form even if the callback throws, so ShowDialog in Wait
            // returns.
            try {
                if (waitForActionCallback != null)
                    waitForActionCallback(this);
                else
                    UpdateProgress();
            }
            finally
            {
                this.Close();
            }
        }

        private void UpdateProgress()
        {
            // With no callback, pending window messages are processed once so the form can paint
            // before it closes.
            Application.DoEvents();
        }

        public delegate void WaitForActionDlg(WaitingForm waitingForm);

        public static void CloseForm(Form form, DialogResult dialogResult)
        {
            form.Close();
            form.DialogResult = dialogResult;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
