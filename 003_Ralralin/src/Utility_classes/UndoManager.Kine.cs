using Ralralin.DocClasses;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.Utility_classes
{
	public partial class UndoManager
	{
		/// <summary>What a registered undo step keeps a copy of.</summary>
		public enum UndoType
		{
			Baton,
			RenumMarker
		}

		/// <summary>
		/// Registers an undo step before a change of the document's segments or markers: it keeps a copy of them as they
		/// are now, and Undo puts that copy back (Redo the state Undo left).
		/// </summary>
		public void RegisterUndoRedo(IDocument doc, UndoType type)
		{
			AddUndoCommand(new UndoCmd_Snapshot(doc, type));
		}

		class UndoCmd_Snapshot : UndoCommand
		{
			readonly IDocument doc;
			readonly UndoType type;
			object before, after;

			public UndoCmd_Snapshot(IDocument doc, UndoType type)
			{
				this.doc = doc;
				this.type = type;
				before = Take();
			}

			object Take()
			{
				return type == UndoType.Baton ? (object)doc.Batons.Copy() : doc.Markers.Copy();
			}

			void Put(object state)
			{
				if (type == UndoType.Baton)
					doc.Batons.Restorefrom((CSegments)state);
				else
					doc.Markers.Restorefrom((CMarkers)state);
				doc.Repaint();
			}

			public override void Undo()
			{
				after = Take();
				Put(before);
			}

			public override void Redo()
			{
				Put(after);
			}

			public override string GetText()
			{
				return type == UndoType.Baton ? "Segments change" : "Markers renumbering";
			}
		}
	}
}
