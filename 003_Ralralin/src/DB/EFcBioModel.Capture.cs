/*
 * Stores capture setups and capture views in the model, each as the control's name plus the binary
 * XML the control produces. Adding a setup turns into an update when the name is already stored. A
 * view is created, passed to CheckCaptureView, then attached to the test, with a stored view of
 * the same name taking precedence. Every path that changes something ends with SaveChanges.
 */
using System.Linq;
using Ralralin.CaptureUserControls;

namespace Ralralin.DB
{
    public partial class EFcBioModel
    {
        /// <summary>
        /// Capture setups are keyed by name, as read from the wizard control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCaptureSetup(Test test, CaptureWizardUserControl captureWizardControl)
        {
            // Adding a name that is already stored updates that setup in place, so two adds of the
            // same name leave one setup holding the later definition.
            if (IsCaptureSetupExists(captureWizardControl.Name))
            {
                UpdateCaptureSetup(captureWizardControl);
                return;
            }
            CaptureSetups.Add(CaptureSetup.Create(captureWizardControl.Name, captureWizardControl.ToXmlBinary()));
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateCaptureSetup(CaptureWizardUserControl captureWizardControl)
        {
            CaptureSetup setup = GetCaptureSetup(captureWizardControl.Name);
            // With no stored setup of that name, nothing is changed or saved.
            if (setup == null)
                return;
            setup.XmlDefinition = captureWizardControl.ToXmlBinary();
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddCaptureView(Test test, CaptureHostUserControl captureViewControl)
        {
            CaptureView view = Ralralin.DB.CaptureView.Create(captureViewControl.Name, captureViewControl.ToXmlBinary());
            CheckCaptureView(view);
            // The stored view of that name wins over the instance just created; with a null test,
            // only the save runs.
            if (test != null)
                test.CaptureView = GetCaptureView(view.Name) ?? view;
            SaveChanges();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void UpdateCaptureView(CaptureHostUserControl captureViewControl)
        {
            CaptureView view = GetCaptureView(captureViewControl.Name);
            // An unknown name leaves the store untouched.
            if (view == null)
                return;
            view.XmlDefinition = captureViewControl.ToXmlBinary();
            SaveChanges();
        }
    }
}
