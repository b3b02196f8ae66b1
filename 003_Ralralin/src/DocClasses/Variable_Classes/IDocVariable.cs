/*
 * Declares a document variable: name and type name, a VariableChanged event, Copy, AR filtering,
 * scale and time scale read through a caller's ref argument or set, and setters for samples,
 * edits, index, parameters and changed state.
 */
using System;

namespace Ralralin.DocClasses.Variable_Classes
{
	internal interface IDocVariable
	{
		event EventHandler<VariableChangeEventArg> VariableChanged;

		string Name { get; set; }

		string TypeName { get; }

		IDocVariable Copy();

		bool ARFiltering { get; set; }

		void UpdateARFiltering(bool enabled);

		void GetScale(ref VarScale scale);

		void SetScale(VarScale scale);

		void GetTimeScale(ref VarTimeScale timeScale);

		void SetTimeScale(VarTimeScale timeScale);

		void SetSampleCount(int count);

		void SetInEdit(object value);

		void SelectIndex(int index);

		void SetParameter(int paramIdx, object value);

		void SetChanged(bool changed);

		void ApplyTransform(TransformRec transform);
	}
}
