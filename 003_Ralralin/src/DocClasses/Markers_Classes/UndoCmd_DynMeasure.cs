/*
 * Undoable commands that add one measurement to a DynMeasures collection or remove a group of
 * them. Do and Redo make the change and Undo reverses it; each path ends with RedoCommand(true) on
 * the collection. GetText gives the label for the undo list, chosen from the measurement type
 * name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ralralin.Document_Forms.MarkersForm;

using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Markers_Classes
{
	public class UndoCmd_DynMeasureAdd : UndoCommand
	{
		/// <summary>
		/// The target collection and the single measurement that Do adds and Undo removes.
		/// </summary>
		DynMeasures   dynMeasures = null;
		DynMeasure        dynMeasure = null;

		//------------------------------------------------------
		//						Constructors
		//------------------------------------------------------
		public UndoCmd_DynMeasureAdd(DynMeasures dms, DynMeasure dm)
		{
			dynMeasures = dms;
			dynMeasure = dm;
		}

		//------------------------------------------------------
		//							Do
		//------------------------------------------------------
		public override void Do()
		{
			dynMeasures.Add(dynMeasure);
			dynMeasures.RedoCommand(true);   // Pour redessiner les axes
		}

		//------------------------------------------------------
		//							Undo
		//------------------------------------------------------
		public override void Undo()
		{
			dynMeasures.Remove(dynMeasure);
			dynMeasures.RedoCommand(true);   // Pour redessiner les axes
		}

		//------------------------------------------------------
		//							Redo
		//------------------------------------------------------
		public override void Redo()
		{
			// Redo adds the same instance again.
			Do();
		}


		//------------------------------------------------------
		//						GetText
		//------------------------------------------------------
		public override string GetText()
		{
			// Only type name "A" gets the angle label; any other name, such as H or V, gets the
			// distance label.
			if ( dynMeasure.DynMeasureTypeName == "A" )
				return "Measure angle Add";
			else
				return "Measure rectilinear distance Add";
		}
	}

	//***********************************************************************
	//						UndoCmd_DynMeasureRemove
	//***********************************************************************
	public class UndoCmd_DynMeasureRemove : UndoCommand
	{
		/// <summary>
		/// srcDynMeasures is the collection that changes; dynMeasures holds the removed
		/// measurements so Undo can add them back.
		/// </summary>
		DynMeasures   srcDynMeasures;
		DynMeasures   dynMeasures;

		//------------------------------------------------------
		//						Constructors
		//------------------------------------------------------
		public UndoCmd_DynMeasureRemove(DynMeasures dms, DynMeasures dmList )
		{
			srcDynMeasures = dms;
			dynMeasures = dmList;
		}

		//------------------------------------------------------
		//							Do
		//------------------------------------------------------
		public override void Do()
		{
			foreach (DynMeasure dm in dynMeasures)
				srcDynMeasures.Remove(dm);
			srcDynMeasures.RedoCommand(true);   // Pour redessiner les axes
		}

		//------------------------------------------------------
		//							Undo
		//------------------------------------------------------
		public override void Undo()
		{
			// Measurements are added back in the order of the removal list.
			foreach (DynMeasure dm in dynMeasures)
				srcDynMeasures.Add(dm);
			srcDynMeasures.RedoCommand(true);   // Pour redessiner les axes
		}

		//------------------------------------------------------
		//							Redo
		//------------------------------------------------------
		public override void Redo()
		{
			Do();
		}


		//------------------------------------------------------
		//						GetText
		//------------------------------------------------------
		public override string GetText()
		{
			// One measurement is labelled by its type, more than one gets a fixed text, and an
			// empty list gives an empty string.
			if ( dynMeasures.Count == 1 )
			{
				if ( dynMeasures[0].DynMeasureTypeName == "A" )
					return "Measure angle removal";
				else
					return "Measure rectilinear distance removal";
			}
			else if ( dynMeasures.Count > 1 )
				return "Two measures removal ?";
			else
				return "";
		}
	}
}
