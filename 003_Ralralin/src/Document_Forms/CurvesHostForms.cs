using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Ralralin.DocClasses;

namespace Ralralin.Document_Forms
{
	/// <summary>A window hosting controls for one document; it tells them when it stops being the active one.</summary>
	public class CHostingForm : Form
	{
		public IDocument doc;

		public event EventHandler LosingActivation;

		public CHostingForm()
		{
		}

		public CHostingForm(IDocument doc)
		{
			this.doc = doc;
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			LosingActivation?.Invoke(this, e);
		}
	}

	/// <summary>A document sub window with the custom properties of what it shows; both signal lists start raw.</summary>
	public class CSubWindow : Form
	{
		readonly List<CCustomProperties> customProperties = new List<CCustomProperties> { new CCustomProperties() };

		public CSubWindow()
		{
			customProperties[0].SetValue(CustomPropertyKeys.CSignalListNode1To4, UserControls.CGlobals.ESignalType.Raw);
			customProperties[0].SetValue(CustomPropertyKeys.CSignalListNode2To5, UserControls.CGlobals.ESignalType.Raw);
		}

		public List<CCustomProperties> GetCustomProperties() => customProperties;
	}

	/// <summary>A window showing the data of a temporary document.</summary>
	public class CDataView : Form
	{
		public UserControls.TempDocument Document { get; set; }
	}

	/// <summary>The tool strip buttons shared by the curve views.</summary>
	public static class CLMPAckteil
	{
		public static UserControls.PredefinedButtonLists predefinedButtonLists = new UserControls.PredefinedButtonLists();
	}
}

namespace Ralralin.Document_Forms.Graph_Forms
{
	/// <summary>The curves bound to the back plot window, shared by the curve views.</summary>
	public class CMepBackPlotWindow
	{
		static readonly CMepBackPlotWindow instance = new CMepBackPlotWindow();

		public static CMepBackPlotWindow GetInstance() => instance;

		public List<DocClasses.Graph_Classes.CCurve> Bindings { get; } = new List<DocClasses.Graph_Classes.CCurve>();

		public void ClearBindings() => Bindings.Clear();
	}
}
