namespace Ralralin.UserControls
{
	using System;

	/// <summary>
	/// Describes the end of editing a person.
	/// </summary>
	public class EditingEndedEventArgs : EventArgs
	{
		bool _newPerson;
		bool _cancel;
		bool _changed;
		/// <summary>
		/// Kept as object so this event type does not depend on the person class.
		/// </summary>
		object _person;

		/// <summary>
		/// Implements constructor.
		/// </summary>
		/// <param name="person">The data on a Test subject for which the edit event occurred.</param>
		/// <param name="newPerson">If the edit started a new entity that doesn't already exist.</param>
		/// <param name="canceled">If the editing was aborted.</param>
		/// <param name="changed">Used by caller to show if: (a) changes made but reverted; (b) changes made, saved.
		/// Changes refer only to the supplied person, not primary key in the database that can show (a) a new person
		/// was made; (b) changes on an existing person are saved there.</param>
		public EditingEndedEventArgs(object person, bool newPerson, bool canceled, bool changed = true)
		{
			// Person is stored as object, so handlers must cast it back to Patient.
			Person = person;
			_newPerson = newPerson;
			_cancel = canceled;
			// Changed defaults to true, so callers that don't pass it report a change even when
			// nothing was edited.
			_changed = changed;
		}

		/// <summary>
		/// Provides access to the changed person.
		/// </summary>
		public object Person { get => _person; private set => _person = value; }

		/// <summary>
		/// Indicates if a person is new or an existing version is being changed
		/// </summary>
		public bool NewPerson { get => _newPerson; }

		/// <summary>
		/// Indicates whether the editing was canceled.
		/// </summary>
		public bool Canceled { get => _cancel; }

		/// <summary>
		/// Indicates whether the metadata has changed
		/// </summary>
		public bool Changed { get => _changed; }
	}
}
