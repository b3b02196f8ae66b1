using System;
using System.IO;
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
			foreach (CDocument doc in this)
				if (doc == aDoc || (!string.IsNullOrEmpty(aDoc?.FileName) && string.Equals(doc.FileName, aDoc.FileName, StringComparison.OrdinalIgnoreCase)))
					return doc;
			return null;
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
			return !string.IsNullOrEmpty(_sessionFileName) && !string.IsNullOrEmpty(sessionFile)
				&& string.Equals(Path.GetFullPath(_sessionFileName), Path.GetFullPath(sessionFile), StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// The open documents by their Unique (null for one not open).
		/// </summary>
		public System.Collections.Hashtable UidList
		{
			get
			{
				var uids = new System.Collections.Hashtable();
				foreach (CDocument doc in this)
					uids[doc.Unique] = doc;
				return uids;
			}
		}

		/// <summary>
		/// The document of the front window.
		/// </summary>
		public CDocument MainDocument => FrontDoc;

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
			if (_appForm.InvokeRequired)
			{
				_appForm.Invoke(new Action(() => Remove(obj)));
				return;
			}
			base.Remove(obj);
			obj.Base = null;
			// The last document opened becomes the front one when the front one goes.
			if (obj == _frontDoc)
				FrontDoc = Count > 0 ? this[Count - 1] : null;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="document"></param>
		public override int Add(CDocument document)
		{
			if (_appForm.InvokeRequired)
				return (int)_appForm.Invoke(new Func<int>(() => Add(document)));
			document.Base = this;
			return base.Add(document);
		}

		private void OnApplicationEvent(object a, EventArgs b)
		{
			if (b is System.ComponentModel.CancelEventArgs closing)
			{
				// The application closes: its documents go with it.
				if (!closing.Cancel)
				{
					_frontDoc = null;
					_sessionFileName = null;
					Clear();
				}
			}
			else
				_frontDoc?.ThisDocIsTheFrontDoc();
		}
	}
}
