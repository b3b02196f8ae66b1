using System.Linq;
using System.Windows.Forms;
using Ralralin.DocClasses.DataAccess;

namespace Ralralin.DocClasses.Computer3D
{
	public partial class BodyModel
	{
		public BodyModel()
		{
		}

		/// <summary>
		/// The file the model comes from.
		/// </summary>
		public string Filepath { get; set; }

		/// <summary>
		/// The model's links, which constrain the lengths between their markers.
		/// </summary>
		public BodyLink[] LengthConstraints
		{
			get { return ToArray(); }
		}

		public bool OpenFromFile(string fileName)
		{
			Filepath = fileName;
			return LoadBodyModel(fileName);
		}

		/// <summary>
		/// Lets the user choose the model's file, in the document's 3D window when it has one; false when he cancels.
		/// </summary>
		public bool SelectModelFromWindow(CDocument doc)
		{
			curDoc = doc;
			data3D = doc.Data3DPath;
			if (doc.SagaDocumentContainer != null)
			{
				string file = doc.SagaDocumentContainer.SelectBodyModel();
				Filepath = file ?? Filepath;
				return file != null;
			}
			using (var dialog = new OpenFileDialog { Title = "Body model", FileName = Filepath ?? doc.Infoman?.bodyModelFile ?? "" })
			{
				if (dialog.ShowDialog() != DialogResult.OK)
					return false;
				Filepath = dialog.FileName;
				return true;
			}
		}

		public bool Load()
		{
			return LoadBodyModel(Filepath);
		}

		/// <summary>
		/// Adds the links whose markers are not joined yet.
		/// </summary>
		public void AddLengthConstraArray(BodyLink[] links)
		{
			foreach (BodyLink link in links)
				if (!Exists(l => l.Number1 == link.Number1 && l.Number2 == link.Number2 || l.Number1 == link.Number2 && l.Number2 == link.Number1))
					Add(link);
		}

		/// <summary>
		/// Places the model's markers at their positions in the frame.
		/// </summary>
		public void SetSkeletonCenters(AnimationFrame frame)
		{
			im3D = new Image3D { Points = frame.ToArray() };
		}
	}
}
