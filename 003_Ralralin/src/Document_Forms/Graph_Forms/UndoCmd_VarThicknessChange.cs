/*
 * An UndoCommand type for changing a CVariable's thickness, with fields for the variable and two
 * integer thickness values.
 */
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.Document_Forms.Graph_Forms
{
	public class UndoCmd_VarThicknessChange : UndoCommand
	{
		CVariable theVariable;
		int thicknessImportance;
		int lasThicknessImportance;

		public UndoCmd_VarThicknessChange(CVariable variable, int aThickness) { }

		public override void Do() { }

		public override void Undo() { }

		public override void Redo() { }

		public override string GetText() { return null; }
	}
}
