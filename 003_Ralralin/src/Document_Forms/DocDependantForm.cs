using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ralralin.Document_Forms
{
	/// <summary>
	/// Base window bound to one document: follows its change events, closes when it or the session
	/// closes, and finds the host window.
	/// </summary>
	public class DocDependantForm : System.Windows.Forms.Form, ITestContentForm
	{
		protected Ralralin.DocClasses.CDocument thisDoc;
		protected Ralralin.DocClasses.CDocument mCurrentDoc { get { return thisDoc; } }
		protected bool enterDialog;
		private IContainer components;
		protected ToolTip toolTip1;
		private Ralralin.DocClasses.docChangeDlg changeDialog;
		protected ITestHostForm testHostForm;

		public DocDependantForm()
		{
			InitializeComponent();
		}

		protected override void OnActivated(EventArgs e)
		{
			base.OnActivated(e);
			// With no document there is no host to find, so the lookup is skipped.
			if (this.thisDoc != null)
			{
				this.CheckTestHostForm();
			}
		}

		public virtual void RegisterDoc(Ralralin.DocClasses.CDocument aDoc)
		{
			try
			{
				// Unsubscribe from doc events before switching to a new doc
				if (thisDoc != null)
				{
					// Unsubscribing first keeps the handler from firing for the previous document
					// as well.
					thisDoc.changedEvent -= DocChangeHandler;
				}

				thisDoc = aDoc;

				// A null aDoc throws here after thisDoc is already null, so the form is left with
				// no document and the error is reported.
				aDoc.changedEvent += DocChangeHandler;
			}
			catch (Exception ix)
			{
				ExceptionReporter.ReportException(this, ix);
			}
		}

		public virtual void RegisterDoc2(Ralralin.DocClasses.CDocument aDoc)
		{
			try
			{
				// Unsubscribe from doc events before switching to a new doc
				if (thisDoc != null)
				{
					thisDoc.changedEvent -= DocChangeHandler;
				}

				thisDoc = aDoc;

				aDoc.changedEvent += DocChangeHandler;
			}
			catch (Exception ix)
			{
				ExceptionReporter.ReportException(this, ix);
			}
		}

		// Looking for a TestHostForm either amongst Owner and it's Owned Forms or amongst MDI Children
		public void CheckTestHostForm()
		{
			// The owner chain is searched first, each owner and then its owned forms, before MDI
			// siblings are tried.
			Form f1 = Owner;
			while (f1 != null)
			{
				ITestHostForm f2 = f1 as ITestHostForm;
				if (f2 != null)
				{
					testHostForm = f2;
					return;
				}

				// Try some of the Owner's Owned Froms
				Form[] ff = f1.OwnedForms;
				for (int i = 0; i < ff.Length; i++)
				{
					ITestHostForm f3 = ff[i] as ITestHostForm;
					if (f3 != null)
					{
						testHostForm = f3;
						return;
					}
				}
				f1 = f1.Owner;
			}

			// An MDI child has no owner, so its host can only be found among the parent's other
			// children.
			if (MdiParent != null)
			{
				Form[] ff5 = MdiParent.MdiChildren;
				foreach (var f in ff5)
				{
					if (f is ITestHostForm)
					{
						testHostForm = f as ITestHostForm;
						return;
					}
				}
			}

			// we have not found a TestHost
			// unassiciated doc - typically a Method or a TestDescr that is manually created
			testHostForm = null;
		}

		public void Minimize()
		{
			this.WindowState = FormWindowState.Minimized;
		}

		public void Restore()
		{
			this.WindowState = FormWindowState.Normal;
		}

		protected virtual void DocChangeHandler(Ralralin.DocClasses.kDocChgReasons reason, object info)
		{
			switch (reason)
			{
				case Ralralin.DocClasses.kDocChgReasons.dcrDocClosed:
				{
					// Clearing thisDoc before Close keeps OnFormClosing from unsubscribing from a
					// document that is going away.
					thisDoc = null;
					Close();
					break;
				}
				case Ralralin.DocClasses.kDocChgReasons.dcrProtocolClosing:
				{
					thisDoc = null;
					Close();
					break;
				}
				default:
				{
					break;
				}
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);

			// Unsubscribing stops a closed form from still getting change events.
			if (this.thisDoc != null)
			{
				this.thisDoc.changedEvent -= this.DocChangeHandler;
			}
		}

		/// <summary>
		/// Settings changed in the form and not yet recorded.
		/// </summary>
		protected bool Modified { get; private set; }

		/// <summary>
		/// Set by the handlers of the form's controls when a value differs from the recorded one.
		/// </summary>
		protected bool MModified
		{
			get { return Modified; }
			set { Modified = value; }
		}

		/// <summary>
		/// The dialog asking whether the changes are recorded (Yes), dropped (No) or the form stays
		/// open (Cancel); made on first use and kept.
		/// </summary>
		protected Form ShowDocChangesDlg(Form dlg)
		{
			if (dlg != null && !dlg.IsDisposed)
				return dlg;
			dlg = new Form { Text = Text, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(300, 90) };
			dlg.Controls.Add(new Label { Text = "Record the changes?", Location = new System.Drawing.Point(12, 12), AutoSize = true });
			string[] texts = { "Yes", "No", "Cancel" };
			DialogResult[] results = { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
			for (int i = 0; i < texts.Length; i++)
				dlg.Controls.Add(new Button { Text = texts[i], DialogResult = results[i], Location = new System.Drawing.Point(12 + i * 94, 52), Size = new System.Drawing.Size(84, 26) });
			dlg.CancelButton = (IButtonControl)dlg.Controls[3];
			return dlg;
		}

		public virtual void DoOnClosing()
		{
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

		public ToolTip GetToolTip()
		{
			return toolTip1;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Unsubscribing again on dispose covers forms disposed without closing.
				if (thisDoc != null)
				{
					thisDoc.changedEvent -= DocChangeHandler;
				}
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
		}

		#endregion
	}
}
