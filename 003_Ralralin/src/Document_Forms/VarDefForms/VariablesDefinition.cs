using System;
using System.Collections;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms.VarDefForms
{
	/// <summary>
	/// The document's variables; a variable is edited in the editor of its kind (CAngleVar in
	/// VAngleEditor, CWlChannelVar in VWlChannelEditor...), its properties otherwise.
	/// </summary>
	public class VariablesDefinition : DocElementsForm
	{
		private readonly Button applyButton = new Button { Text = "Apply", Dock = DockStyle.Bottom };
		private VariableEditor variableEditor;

		public VariablesDefinition()
		{
			Text = "Variables";
			applyButton.Click += (s, e) =>
			{
				if (variableEditor?.EditedVariable is CVariable edited)
					OnElementChanged(edited);
			};
			Controls.Add(applyButton);
		}

		protected override IEnumerable GetElements() => thisDoc.Variables;

		protected override void RemoveElement(object element)
		{
			thisDoc.Variables.Remove((CVariable)element);
		}

		protected override Control CreateEditor(object element)
		{
			variableEditor = null;
			Type editorType = FindEditorType(element.GetType());
			if (editorType == null)
				return base.CreateEditor(element);
			variableEditor = (VariableEditor)Activator.CreateInstance(editorType);
			variableEditor.InitFormWithVariable((CVariable)element, thisDoc);
			return variableEditor;
		}

		/// <summary>
		/// The editor named after the variable's class: CXxxVar (or CXxx) is edited in VXxxEditor,
		/// VXxxVarEditor or XxxVarEditor.
		/// </summary>
		public static Type FindEditorType(Type variableType)
		{
			for (Type type = variableType; type != null && type != typeof(object); type = type.BaseType)
			{
				string core = type.Name.StartsWith("C") ? type.Name.Substring(1) : type.Name;
				if (core.EndsWith("Var"))
					core = core.Substring(0, core.Length - 3);
				foreach (string name in new[] { "V" + core + "Editor", "V" + core + "VarEditor", core + "VarEditor" })
				{
					Type editorType = typeof(VariableEditor).Assembly.GetType(typeof(VariableEditor).Namespace + "." + name);
					if (editorType != null && typeof(VariableEditor).IsAssignableFrom(editorType))
						return editorType;
				}
			}
			return null;
		}
	}
}
