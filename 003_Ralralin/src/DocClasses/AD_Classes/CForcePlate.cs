using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Ralralin.Utility_classes;
using PointD = VELDENOR.PointD;

namespace Ralralin.DocClasses.AD_Classes
{
	/// <summary>
	/// Base description of one force plate; makers that need calibration gains derive from it.
	/// </summary>
	public partial class CForcePlate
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

		/// <summary>
		/// Name of the plate, as shown in variable names.
		/// </summary>
		public string fp_Name = "";
		/// <summary>
		/// Values are given in the plate's own axes (true) or in the laboratory's (false).
		/// </summary>
		public bool inLocalCoordinateSystem = true;
		/// <summary>
		/// Gains applied to the forces and moments, one an axis.
		/// </summary>
		public double GainX = 1.0, GainY = 1.0, GainZ = 1.0;
		/// <summary>
		/// Offset of the sensors' centre from the plate's centre (x, y), and of the plate's centre in its set-up (x, y, z).
		/// </summary>
		public double b_SensorTo_x, a_SensorTo_y;
		public double[] b_Coordinates = new double[3];
		/// <summary>
		/// Positions of the sensors, in the plate's axes.
		/// </summary>
		public PointD[] PCoordinates = new PointD[6];
		/// <summary>
		/// Outline of the plate ("Rectangular"...).
		/// </summary>
		public string Shape = "Rectangular";

		public CForcePlate()
		{
			Location = new float[3];
			OrientationMatrix = new double[3, 3] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
			nbChanels = 6;
		}

		/// <summary>
		/// Plate number nuPF of a document.
		/// </summary>
		public CForcePlate(IDocument aDoc, short nuPF) : this()
		{
			thisDoc = aDoc;
			itsNumber = nuPF;
			firstChanel = (short)(nuPF * nbChanels);
			fp_Name = "Fp" + nuPF;
		}

		public string Name { get => fp_Name; set => fp_Name = value; }

		public int nuForcePlate => itsNumber;

		public int GetNumberOfFP() => itsNumber;

		public void SetNumberOfFP(int number) => itsNumber = number;

		public int PlateType => itsType;

		public string FileName => itsFPFile;

		public IDocument Document { get => thisDoc; set => thisDoc = value; }

		#region Copy
		public virtual CForcePlate Copy()
		{
			CForcePlate newFp = new CForcePlate();
			newFp.Copy(this);
			return newFp;
		}

		public virtual void Copy(CForcePlate aForcePlate)
		{
			thisDoc = aForcePlate.thisDoc;
			itsType = aForcePlate.itsType;
			itsFPFile = aForcePlate.itsFPFile;
			Location = (float[])aForcePlate.Location.Clone();
			OrientationMatrix = (double[,])aForcePlate.OrientationMatrix.Clone();
			psi = aForcePlate.psi;
			theta = aForcePlate.theta;
			phi = aForcePlate.phi;
			firstChanel = aForcePlate.firstChanel;
			nbChanels = aForcePlate.nbChanels;
			itsLength = aForcePlate.itsLength;
			itsWidth = aForcePlate.itsWidth;
			itsHeight = aForcePlate.itsHeight;
			itsZOffset = aForcePlate.itsZOffset;
			movable = aForcePlate.movable;
			rotated = aForcePlate.rotated;
			itsNumber = aForcePlate.itsNumber;
			c3d_type = aForcePlate.c3d_type;
			fpFileInITree = aForcePlate.fpFileInITree;
			fp_Name = aForcePlate.fp_Name;
			inLocalCoordinateSystem = aForcePlate.inLocalCoordinateSystem;
			GainX = aForcePlate.GainX;
			GainY = aForcePlate.GainY;
			GainZ = aForcePlate.GainZ;
			b_SensorTo_x = aForcePlate.b_SensorTo_x;
			a_SensorTo_y = aForcePlate.a_SensorTo_y;
			b_Coordinates = (double[])aForcePlate.b_Coordinates.Clone();
			PCoordinates = (PointD[])aForcePlate.PCoordinates.Clone();
			Shape = aForcePlate.Shape;
		}
		#endregion

		#region Description files
		/// <summary>
		/// Type name of a plate type (kFPType).
		/// </summary>
		public static string GetTypeName(int fpType) => typeNames[fpType];

		public virtual string GetTypeName() => typeNames[itsType];

		/// <summary>
		/// Plate type (kFPType) of a description file, from its extension; -1 when it is no description file.
		/// </summary>
		public static int GetTypeFromFile(string aPath)
		{
			string ext = Path.GetExtension(aPath);
			return Array.FindIndex(typeFileExtensions, e => string.Equals(e, ext, StringComparison.OrdinalIgnoreCase));
		}

		public static string GetFileExtension(int fpType) => typeFileExtensions[fpType];

		/// <summary>
		/// A new plate of a type (kFPType).
		/// </summary>
		public static CForcePlate Create(int fpType)
		{
			CForcePlate fp;
			switch (fpType)
			{
				case kFPType.kLOGABEX: fp = new CFPLogabex(); break;
				case kFPType.kAMTI: fp = new CFPAmti(); break;
				case kFPType.kKISTLER: fp = new CFPKistler(); break;
				case kFPType.kKISTLERAA: fp = new CFPKistlerAA(); break;
				case kFPType.kStandardFP: fp = new CFPStandard(); break;
				default: fp = new CForcePlate(); break;
			}
			fp.itsType = fpType;
			return fp;
		}

		/// <summary>
		/// The plate a description file describes: its type comes from the file's extension, its name from the
		/// first line ("#Forceplate_description=name"), the rest from the lines of its type. A missing file gives
		/// null, or a plate of that type with its default values when alwaysCreate is set.
		/// </summary>
		public static CForcePlate CreateFromFile(string aPath, IDocument aDoc, bool alwaysCreate = false)
		{
			int fpType = GetTypeFromFile(aPath);
			if (fpType < 0)
				return null;
			CForcePlate fp = Create(fpType);
			fp.thisDoc = aDoc;
			fp.itsFPFile = aPath;
			if (!File.Exists(aPath))
				return alwaysCreate ? fp : null;

			using (ZaldezoStreamReader stream = new ZaldezoStreamReader(aPath))
			{
				fp.fp_Name = stream.CheckNextLine(DescriptionTag);
				fp.LoadFPDescription(stream);
			}
			return fp;
		}

		public const string DescriptionTag = "#Forceplate_description=";

		/// <summary>
		/// Writes the description file of the plate (its extension gives its type).
		/// </summary>
		public bool SaveToFile(string aPath)
		{
			using (StreamWriter stream = new StreamWriter(aPath))
			{
				stream.WriteLine(DescriptionTag + fp_Name);
				if (!SaveFPDecription(stream))
					return false;
			}
			itsFPFile = aPath;
			return true;
		}

		/// <summary>
		/// A generic plate is described by its size, the height of its surface over its sensors and its gains.
		/// </summary>
		public virtual bool LoadFPDescription(ZaldezoStreamReader aStream)
		{
			string[] values = aStream.CheckNextLine("#Size(L;W;H):").Split(';');
			itsLength = Convert.ToInt16(values[0]);
			itsWidth = Convert.ToInt16(values[1]);
			itsHeight = Convert.ToInt16(values[2]);
			itsZOffset = Convert.ToSingle(aStream.CheckNextLine("#ZOffset:"));
			values = aStream.CheckNextLine("#Gain(x;y;z):").Split(';');
			GainX = Convert.ToDouble(values[0]);
			GainY = Convert.ToDouble(values[1]);
			GainZ = Convert.ToDouble(values[2]);
			return true;
		}

		public virtual bool SaveFPDecription(StreamWriter stream)
		{
			stream.WriteLine("#Size(L;W;H):" + itsLength + ";" + itsWidth + ";" + itsHeight);
			stream.WriteLine("#ZOffset:" + itsZOffset);
			stream.WriteLine("#Gain(x;y;z):" + GainX + ";" + GainY + ";" + GainZ);
			return true;
		}

		public const string XmlElem_ForcePlate = "ForcePlate";

		/// <summary>
		/// The plate as a test keeps it: its type, number, name, channels, size, location, height over its
		/// sensors and their offset, then its description.
		/// </summary>
		public void PutTo(XmlWriter writer)
		{
			writer.WriteStartElement(XmlElem_ForcePlate);
			writer.WriteAttributeString("Type", XmlConvert.ToString(itsType));
			writer.WriteAttributeString("Number", XmlConvert.ToString(itsNumber));
			writer.WriteAttributeString("Name", fp_Name);
			writer.WriteAttributeString("FirstChannel", XmlConvert.ToString(firstChanel));
			writer.WriteAttributeString("Channels", XmlConvert.ToString(nbChanels));
			writer.WriteAttributeString("Size", XmlConvert.ToString(itsLength) + ";" + XmlConvert.ToString(itsWidth) + ";" + XmlConvert.ToString(itsHeight));
			writer.WriteAttributeString("ZOffset", XmlConvert.ToString(itsZOffset));
			writer.WriteAttributeString("Location", XmlConvert.ToString(Location[0]) + ";" + XmlConvert.ToString(Location[1]) + ";" + XmlConvert.ToString(Location[2]));
			writer.WriteAttributeString("SensorTo", XmlConvert.ToString(b_SensorTo_x) + ";" + XmlConvert.ToString(a_SensorTo_y));
			MemoryStream description = new MemoryStream();
			using (StreamWriter stream = new StreamWriter(description))
				SaveFPDecription(stream);
			writer.WriteString(System.Text.Encoding.UTF8.GetString(description.ToArray()));
			writer.WriteEndElement();
		}

		/// <summary>
		/// The plate PutTo wrote, on the document; the reader moves past its element.
		/// </summary>
		public static CForcePlate CreateFrom(XmlReader reader, IDocument aDoc)
		{
			CForcePlate fp = Create(XmlConvert.ToInt32(reader.GetAttribute("Type")));
			fp.thisDoc = aDoc;
			fp.itsNumber = XmlConvert.ToInt32(reader.GetAttribute("Number"));
			fp.fp_Name = reader.GetAttribute("Name");
			fp.firstChanel = XmlConvert.ToInt16(reader.GetAttribute("FirstChannel"));
			fp.nbChanels = XmlConvert.ToInt16(reader.GetAttribute("Channels"));
			string[] values = reader.GetAttribute("Size").Split(';');
			fp.itsLength = XmlConvert.ToInt16(values[0]);
			fp.itsWidth = XmlConvert.ToInt16(values[1]);
			fp.itsHeight = XmlConvert.ToInt16(values[2]);
			fp.itsZOffset = XmlConvert.ToSingle(reader.GetAttribute("ZOffset"));
			values = reader.GetAttribute("Location").Split(';');
			fp.SetLocation(XmlConvert.ToSingle(values[0]), XmlConvert.ToSingle(values[1]), XmlConvert.ToSingle(values[2]));
			values = reader.GetAttribute("SensorTo").Split(';');
			fp.b_SensorTo_x = XmlConvert.ToDouble(values[0]);
			fp.a_SensorTo_y = XmlConvert.ToDouble(values[1]);
			using (ZaldezoStreamReader stream = new ZaldezoStreamReader(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(reader.ReadElementString()))))
				fp.LoadFPDescription(stream);
			return fp;
		}
		#endregion

		#region Geometry
		/// <summary>
		/// Origin of the plate (centre of its surface) in the laboratory.
		/// </summary>
		public PointD GetOrigine() => new PointD(Location[0], Location[1], Location[2]);

		/// <summary>
		/// Height of the plate's top surface in the laboratory (z of its origin).
		/// </summary>
		public double Elevation => Location[2];

		public void SetOrigine(PointD origine)
		{
			Location[0] = (float)origine.X;
			Location[1] = (float)origine.Y;
			Location[2] = (float)origine.Z;
		}

		public virtual void GetC3D_Origin(float[] origine)
		{
			origine[0] = 0;
			origine[1] = 0;
			origine[2] = -itsZOffset;
		}

		public virtual void SetC3D_Origin(float[] origine)
		{
			itsZOffset = -origine[2];
		}

		public virtual void GetScales(double[] scales)
		{
			scales[0] = GainX;
			scales[1] = GainY;
			scales[2] = GainZ;
		}

		/// <summary>
		/// Orientation of the plate in the laboratory, from its three angles (radians, rotations about Z, Y then X).
		/// </summary>
		public void SetOrientation(double psi, double theta, double phi)
		{
			this.psi = psi; this.theta = theta; this.phi = phi;
			double cps = Math.Cos(psi), sps = Math.Sin(psi), cth = Math.Cos(theta), sth = Math.Sin(theta), cph = Math.Cos(phi), sph = Math.Sin(phi);
			OrientationMatrix = new double[3, 3]
			{
				{ cps * cth, cps * sth * sph - sps * cph, cps * sth * cph + sps * sph },
				{ sps * cth, sps * sth * sph + cps * cph, sps * sth * cph - cps * sph },
				{ -sth, cth * sph, cth * cph },
			};
			rotated = psi != 0 || theta != 0 || phi != 0;
		}

		public void SetLocation(float x, float y, float z)
		{
			Location[0] = x; Location[1] = y; Location[2] = z;
		}

		/// <summary>
		/// Sensor layout of a plate whose half sides are diag: index and position of the right, left, anterior and
		/// posterior sensors, and the indices of the left-anterior corner (L), of the left (l), anterior (ant) and
		/// posterior middle (post) sensors.
		/// </summary>
		public void GetGeometry(double[] diag, out double[] right, out double[] left, out double[] anterior, out double[] posterior, out int l, out int L, out int ant, out int post)
		{
			right = new double[] { 0, -diag[0], diag[1] };
			left = new double[] { 1, diag[0], diag[1] };
			posterior = new double[] { 2, -diag[0], -diag[1] };
			anterior = new double[] { 3, 0, -diag[1] };
			l = 1;
			L = 4;
			ant = 3;
			post = 5;
		}

		/// <summary>
		/// Turns a vector of the plate's axes into the laboratory's.
		/// </summary>
		protected void ToGlobal(double[] v)
		{
			double x = v[0], y = v[1], z = v[2];
			for (int i = 0; i < 3; i++)
				v[i] = OrientationMatrix[i, 0] * x + OrientationMatrix[i, 1] * y + OrientationMatrix[i, 2] * z;
		}
		#endregion

		#region Values
		/// <summary>
		/// Value of the plate's k-th channel at a sample (channels Fx, Fy, Fz, Mx, My, Mz from firstChanel).
		/// </summary>
		protected virtual double GetChannelValue(int k, int index) => thisDoc.ChanelTab.GetValue((short)(firstChanel + k), index);

		/// <summary>
		/// Force along an axis (0, 1, 2) in the plate's axes, in N.
		/// </summary>
		public virtual double GetSingleForceDbl(int index, int anAxis)
		{
			double[] gains = { GainX, GainY, GainZ };
			return GetChannelValue(anAxis, index) * gains[anAxis];
		}

		/// <summary>
		/// Moment about an axis (0, 1, 2) in the plate's axes, in N.m.
		/// </summary>
		public virtual double GetSingleMomentDbl(int index, int anAxis)
		{
			double[] gains = { GainX, GainY, GainZ };
			return GetChannelValue(3 + anAxis, index) * gains[anAxis];
		}

		public virtual void GetForceVectorDbl(int index, double[] theForce)
		{
			for (int i = 0; i < 3; i++)
				theForce[i] = GetSingleForceDbl(index, i);
		}

		public virtual void GetMomentumVectorDbl(int index, double[] theMomentum)
		{
			for (int i = 0; i < 3; i++)
				theMomentum[i] = GetSingleMomentDbl(index, i);
		}

		/// <summary>
		/// Centre of pressure along an axis (0: x, 1: y) in the plate's axes: the point of the surface, itsZOffset
		/// over the sensors' origin, where the moments of the force vanish.
		/// </summary>
		public virtual double GetLocalPosition(int index, short anAxis)
		{
			double fz = GetSingleForceDbl(index, kFP.axeZ);
			if (anAxis == kFP.axeX)
				return -(GetSingleMomentDbl(index, kFP.axeY) + GetSingleForceDbl(index, kFP.axeX) * itsZOffset) / fz + b_Coordinates[0];
			return (GetSingleMomentDbl(index, kFP.axeX) - GetSingleForceDbl(index, kFP.axeY) * itsZOffset) / fz + b_Coordinates[1];
		}

		/// <summary>
		/// Centre of pressure in the laboratory (the plate's origin moved by the local position); false without
		/// vertical force.
		/// </summary>
		public virtual bool GetPositionVectorDbl(int index, double[] theApplicPoint)
		{
			if (GetSingleForceDbl(index, kFP.axeZ) == 0)
				return false;
			theApplicPoint[0] = GetLocalPosition(index, kFP.axeX);
			theApplicPoint[1] = GetLocalPosition(index, kFP.axeY);
			theApplicPoint[2] = 0;
			ToGlobal(theApplicPoint);
			theApplicPoint[0] += Location[0];
			theApplicPoint[1] += Location[1];
			theApplicPoint[2] += Location[2];
			return true;
		}

		private double Component(Action<int, double[]> getVector, int index, int axis, bool global)
		{
			double[] v = new double[3];
			getVector(index, v);
			if (global)
				ToGlobal(v);
			return v[axis];
		}

		public double ForceX(int index, bool global) => Component(GetForceVectorDbl, index, kFP.axeX, global);
		public double ForceY(int index, bool global) => Component(GetForceVectorDbl, index, kFP.axeY, global);
		public double ForceZ(int index, bool global) => Component(GetForceVectorDbl, index, kFP.axeZ, global);
		public double MomentX(int index, bool global) => Component(GetMomentumVectorDbl, index, kFP.axeX, global);
		public double MomentY(int index, bool global) => Component(GetMomentumVectorDbl, index, kFP.axeY, global);
		public double MomentZ(int index, bool global) => Component(GetMomentumVectorDbl, index, kFP.axeZ, global);

		/// <summary>
		/// Centre of pressure: in the laboratory when global, else in the plate's axes.
		/// </summary>
		public double PosX(int index, bool global) => global ? Position(index)[kFP.axeX] : GetLocalPosition(index, kFP.axeX);
		public double PosY(int index, bool global) => global ? Position(index)[kFP.axeY] : GetLocalPosition(index, kFP.axeY);
		public double PosZ(int index, bool global) => global ? Position(index)[kFP.axeZ] : 0.0;

		private double[] Position(int index)
		{
			double[] p = new double[3];
			if (!GetPositionVectorDbl(index, p))
				p[0] = p[1] = p[2] = EVARIABLES.DNAN;
			return p;
		}
		#endregion

		#region Samples
		public double GetForcePlateSampleRate() => thisDoc.ChanelTab.GetFrequency(firstChanel);

		public int GetNumberOfSamples() => thisDoc.ChanelTab.NbEc2Im(firstChanel);

		public int NuEchIm(int Im) => thisDoc.ChanelTab.NuEchIm(Im, firstChanel);

		public int cTimEch(double temps) => thisDoc.ChanelTab.cTimEch(temps, firstChanel);

		public double cEchTim(double Ech) => thisDoc.ChanelTab.cEchTim(Ech, firstChanel);
		#endregion
	}
}
