using System.Numerics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Ralralin.Utility_classes;
using SlimDX;

namespace Ralralin.DocClasses.AD_Classes
{
	/// <summary>
	/// Base description of one force plate; makers that need calibration gains derive from it.
	/// </summary>
	public class CForcePlate
	{
		/// <summary>
		/// Index-aligned with typeFileExtensions: entry i of each array describes the same plate
		/// type, so add, remove or reorder both together.
		/// </summary>
		private static string[] typeNames = new string[] { "GENERIC", "LOGABEX", "AMTI", "KISTLER", "KISTLER_AA", "Standard FP" };
		private static string[] typeFileExtensions = new string[] { ".gFP", ".Loga", ".Amti", ".Kist", ".KAA", ".sfp" };

		protected IDocument thisDoc;
		protected int itsType;
		protected string itsFPFile;
		protected float[] Location;
		protected double[,] OrientationMatrix;
		protected double psi;
		protected double theta;
		protected double phi;
		/// <summary>
		/// First channel of the plate's contiguous block of nbChanels channels.
		/// </summary>
		public short firstChanel;
		public short nbChanels;
		public short itsLength;
		public short itsWidth;
		public short itsHeight;
		protected float itsZOffset;
		protected bool movable;
		protected bool rotated;
		private int itsNumber;
		protected short c3d_type;
		private bool fpFileInITree;
		private static XmlDictionary xmlDictionary;
	}
}
