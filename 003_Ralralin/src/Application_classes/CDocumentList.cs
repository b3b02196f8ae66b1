using System;
using System.Windows.Forms;
using Ralralin.DocClasses;
using Ralralin.Utility_classes;


namespace Ralralin.Application_classes
{
	/// <summary>
	/// 
	/// </summary>
	public class CDocumentList : BindingList<CDocument>
	{
		/// <summary>
		/// Holds the document reported by FrontDoc, the session shown in the front window.
		/// </summary>
		private CDocument _frontDoc;

		private Form _appForm;

		/// <summary>
		/// Path of the current session file that IsSessionFileOpened checks against.
		/// </summary>
		private string _sessionFileName;

		/// <summary>
		/// 
		/// </summary>
		/// <param name="appForm">Specifies the <see cref="T:System.Windows.Forms.Form" /> to use for synchroninously dispatching events.</param>
		public CDocumentList(Form appForm)
		{
			// Both the form's Closing event and the base list's front-document event are routed to
			// OnApplicationEvent, so that handler receives either CancelEventArgs or plain
			// EventArgs.
			appForm.Closing += new System.ComponentModel.CancelEventHandler(this.OnApplicationEvent);
			base.frontDocUnChangedAfterSessionSubmissionEvent += OnApplicationEvent;
			// The form is kept so that list events can be dispatched synchronously on its thread.
			this._appForm = appForm;
		}

		/// <summary>
		/// Determines whether the document <paramref name="aDoc" /> is opened by the current session.
		/// </summary>
		/// <param name="aDoc"> The <see cref="T:Ralralin.DocClasses.CDocument" /> to verify.</param>
		/// <returns>
		/// If the method succeeds, it returns the <see cref="T:Ralralin.DocClasses.CDocument" /> If that document is the current session. otherwise it returns <c>null</c>.
		/// </returns>
		public CDocument IsDocumentOpened(CDocument aDoc)
		{
			return Find(d => d == aDoc || (aDoc.FileName != null && string.Equals(d.FileName, aDoc.FileName, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// Determines whether the document <paramref name="sessionFile" /> is opened by the current session.
		/// </summary>
		/// <param name="sessionFile">The path of file to check.</param>
		/// <returns>
		///   <c>true</c> if file <paramref name="sessionFile">sessionFile</paramref> is open; otherwise, <c>false</c>.
		/// </returns>
		public bool IsSessionFileOpened(string sessionFile)
		{
			return string.Equals(_sessionFileName, sessionFile, StringComparison.OrdinalIgnoreCase)
				|| Find(d => string.Equals(d.FileName, sessionFile, StringComparison.OrdinalIgnoreCase)) != null;
		}

        /// <summary>
        /// Gets or sets the session which is the front window.
        /// </summary>
        /// <value>The session document.</value>
        public CDocument FrontDoc
		{
			get
			{
                return _frontDoc;
            }
            set
			{
				if (value == _frontDoc)
					return;
				_frontDoc = value;
				_sessionFileName = value?.FileName;
				value?.ThisDocIsTheFrontDoc();
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="obj"></param>
		public override void Remove(CDocument obj)
		{
			base.Remove(obj);
			// The last document opened becomes the front one.
			if (obj == _frontDoc)
				FrontDoc = Count > 0 ? this[Count - 1] : null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="document"></param>
		public override int Add(CDocument document)
		{
			// A document is held once.
			int index = IndexOf(document);
			return index >= 0 ? index : base.Add(document);
		}

		private void OnApplicationEvent(object a, EventArgs b)
		{
			// The application closes: no document is in front any more. Otherwise the front
			// document is told again that it is in front.
			if (b is System.ComponentModel.CancelEventArgs closing)
			{
				if (!closing.Cancel)
					_frontDoc = null;
			}
			else
				_frontDoc?.ThisDocIsTheFrontDoc();
		}
	}
}
