/*
 * An UndoCommand type for changing a CVariable's color, with fields for the variable and two
 * colors.
 */
using System.Drawing;

using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
	public class UndoCmd_VarColorChange : UndoCommand
	{
		CVariable theVariable;
		Color theColor;
		Color lasColor;

		public UndoCmd_VarColorChange(CVariable variable, Color aColor) { }

		public override void Do() { }

		public override void Undo() { }

		public override void Redo() { }

		public override string GetText() { return null; }
	}
}
