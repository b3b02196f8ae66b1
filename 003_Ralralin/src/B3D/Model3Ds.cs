/*
 * Holds a named list of 3D model descriptions and a shared catalogue of human body segments, where
 * each segment records its proximal and distal neighbours, an offset vector to each, and a box
 * size. The static constructor fills the catalogue once through LoadHumanParts, which builds a
 * local list and stores it in the shared field only at the end. Entries are looked up either by
 * list position or by body-part value with a linear scan. Lists round-trip through XML: PutTo
 * writes a root element with a Name attribute and a child element with a Count attribute followed
 * by every entry, and GetFrom reads that same shape back.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace Ralralin.B3D
{
	public partial class Model3Ds : List<Model3DProperties>
	{
		/// <summary>
		/// One catalogue instance shared by all callers; LoadHumanParts and the HumanParts setter
		/// replace it, and any change made to its entries is seen everywhere.
		/// </summary>
		private static Model3Ds _modelsHumanParts;
		private string _name;
		/// <summary>
		/// Root element name used by both PutTo and GetFrom; files written under another name are
		/// not recognised as the root when read back.
		/// </summary>
		public static string XmlElm_Model3Ds = "Model3Ds";

		/// <summary>
		/// Runs once, before the type is first used, so HumanParts is already filled when any
		/// caller reads it; an exception here would surface as a TypeInitializationException on
		/// every later use of the type.
		/// </summary>
		static Model3Ds ()
		{
			LoadHumanParts();
		}

		/// <summary>
		/// The setter swaps the catalogue for all callers; calling LoadHumanParts again rebuilds
		/// and restores the built-in one.
		/// </summary>
		public static Model3Ds HumanParts
		{
			get { return _modelsHumanParts; }
			set { _modelsHumanParts = value; }
		}

		public Model3Ds (string name)
		{
			_name = name;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Builds a fresh array on every read, one slot per entry in list order, each being
		/// FriendlyModelName passed through GetFileNameWithoutFolderAndExtension; an empty list
		/// gives an empty array.
		/// </summary>
		public string[] FriendlyModelNames
		{
			get
			{
				string[] modelNames = new string[this.Count];
				for (int i = 0; i < this.Count; i++)
					modelNames[i] = Ralralin.Basic.BasicFiles.GetFileNameWithoutFolderAndExtension(this[i].FriendlyModelName);
				return modelNames;
			}
		}

		/// <summary>
		/// Scans in list order and returns the first entry whose Model3DPart equals the argument,
		/// or null when none matches.
		/// </summary>
		public Model3DProperties this[Model3DParts model3DParts]
		{
			get
			{
				foreach (Model3DProperties m3D in this)
					if (m3D.Model3DPart == model3DParts)
						return m3D;
				return null;
			}
		}

		/// <summary>
		/// Model3DId values run 0 to 17 in insertion order, so each id equals its list index.
		/// Within a segment, the part lists and vector lists pair up by index, and most offsets are
		/// half the segment's third Size component, e.g. foot 0.152 / 2 = 0.076.
		/// </summary>
		public static void LoadHumanParts ()
		{
			Model3Ds modelsHP = new Model3Ds("Human3DParts");

			#region Left Foot
			// The feet are the only body segments given a BaseFilename, a 90 on the first angle
			// and AnglesRepos; their two offsets are equal in size and opposite in sign, -0.076
			// towards the distal end and +0.076 from the proximal one.
			modelsHP.Add(new Model3DProperties()
			{
				Model3DId = 0,
				ModelName = Model3DParts.LeftFoot.ToString(),
				BaseFilename = "left_human_foot",
				Angles = new float[] { 90, 0, 0 },
				Offsets = new int[] { 0, 0, 0 },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.LeftLeg },
				CenterToDistals = new List<VELDENOR.VectorD>() { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.076 }) },
				ProximalsToCenter = new List<VELDENOR.VectorD>() { new VELDENOR.VectorD(null, new double[] { 0, 0,  0.076 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.02, 0.04, 0.152 }),
				AnglesRepos = new float[] {0, 90, 0}  // this file was exported at another orientation - it should be resposition when imported
			}.InitStandardPath());
            #endregion
            #region Right Foot
            modelsHP.Add(new Model3DProperties()
			{
				Model3DId = 1,
				ModelName = Model3DParts.RightFoot.ToString(),
				BaseFilename = "right_human_foot",
				Angles = new float[] { 90, 0, 0 },
				Offsets = new int[] { 0, 0, 0 },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.RightLeg },
				CenterToDistals = new List<VELDENOR.VectorD>() { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.076 }) },
				ProximalsToCenter = new List<VELDENOR.VectorD>() { new VELDENOR.VectorD(null, new double[] { 0, 0, 0.076 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.02, 0.04, 0.152 }),
				AnglesRepos = new float[] { 0, 90, 0 }  // this file was exported at another orientation - it should be resposition when imported
			}.InitStandardPath());
            #endregion
            #region Left Leg
            // Both leg vectors point down the negative third axis by 0.246 / 2 = 0.123, unlike the
            // foot, whose proximal vector is positive.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 2,
				ModelName = Model3DParts.LeftLeg.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts> () { Model3DParts.LeftFoot },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0, -0.1230 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.LeftThigh },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0, -0.1230 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.04,  0.04, 0.246 })
			}.InitStandardPath());
            #endregion
            #region Left Thigh
            // Same layout as the leg with Size 0.245, so each offset is 0.245 / 2 = 0.1225; the
            // proximal part is Pelvis.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 3,
				ModelName = Model3DParts.LeftThigh.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts> () { Model3DParts.LeftLeg },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0, -0.12250 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.Pelvis },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.12250 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.04,  0.04, 0.245 })
			}.InitStandardPath());
            #endregion
            #region Right Leg
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 4,
				ModelName = Model3DParts.RightLeg.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.RightFoot },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.12300 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.RightThigh },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.12300 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.04,  0.04, 0.246 })
			}.InitStandardPath());
            #endregion
            #region Right Thigh
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 5,
				ModelName = Model3DParts.RightThigh.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.RightLeg },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.12250 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.Pelvis },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, -0.12250 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.04,  0.04, 0.245 })
			}.InitStandardPath());
            #endregion
            #region Pelvis
            // Pelvis is the only body segment with no proximal list, so it is the root of the
            // chain. Its three distal vectors follow the order Trunk, LeftThigh, RightThigh: the
            // thighs sit at -0.0955 and +0.0955 on the second axis, half of the 0.191 width, and
            // all three at -0.048, half of 0.096.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 6,
				ModelName = Model3DParts.Pelvis.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.Trunk, Model3DParts.LeftThigh, Model3DParts.RightThigh },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0,  0, -0.04800 }), new VELDENOR.VectorD (null, new double[] { 0,  -0.0955, -0.048 }), new VELDENOR.VectorD (null, new double[] { 0,  0.0955, -0.048 })},
				Size = new VELDENOR.VectorD (null, new double[] { 0.07, 0.191, 0.096 })
			}.InitStandardPath());
            #endregion
            #region Trunk
            // Distal vectors follow Head, LeftArm, RightArm: the head at -0.096 on the third axis,
            // the arms at +0.1295 and -0.1295 on the first axis (half of the 0.259 width) and
            // +0.096, half of the 0.192 height.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 7,
				ModelName = Model3DParts.Trunk.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.Head, Model3DParts.LeftArm, Model3DParts.RightArm },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0, -0.096 }), new VELDENOR.VectorD (null, new double[] { 0.1295, 0, 0.096 }), new VELDENOR.VectorD (null, new double[] { -0.1295, 0, 0.096 })},
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.Pelvis },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.096 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.259, 0.07, 0.192 })
			}.InitStandardPath());
            #endregion
            #region Head
            // Head has no distal parts, so it ends the chain; its offset of -0.090 is half of its
            // 0.18 height.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 8,
				ModelName = Model3DParts.Head.ToString(),
				Angles = new float[] { 0, 0, 0 },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.Trunk },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0,  -0.090 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.13, 0.08, 0.18 })
			}.InitStandardPath ());
            #endregion
            #region Left Arm
            // Arm offsets are +0.093, half of 0.186, on the positive third axis, whereas leg and
            // thigh offsets are negative.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 9,
				ModelName = Model3DParts.LeftArm.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.LeftForearm },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.093 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.Trunk },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.093 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.04,  0.04,  0.186 })
			}.InitStandardPath());
            #endregion
            #region Left Forearm
            // Forearm offsets are 0.146 / 2 = 0.073; the same values are repeated on the right
            // side.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 10,
				ModelName = Model3DParts.LeftForearm.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.LeftHand },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.073 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.LeftArm },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.073 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.03,  0.03,  0.146 })
			}.InitStandardPath());
            #endregion
            #region Left Hand
            // Hands end the arm chains with no distal parts; the offset is 0.108 / 2 = 0.054.
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 11,
				ModelName = Model3DParts.LeftHand.ToString(),
				Angles = new float[] { 0, 0, 0 },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.LeftForearm },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.054 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.03,  0.01,  0.108 })
			}.InitStandardPath ()); 
            #endregion
            #region Right Arm
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 12,
				ModelName = Model3DParts.RightArm.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.RightForearm },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, 0.093 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.Trunk },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0, 0, 0.093 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.04, 0.04, 0.186 })
			}.InitStandardPath()); 
            #endregion
            #region Right Forearm
            modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 13,
				ModelName = Model3DParts.RightForearm.ToString(),
				Angles = new float[] { 0, 0, 0 },
				DistalModel3DParts = new List<Model3DParts>() { Model3DParts.RightHand },
				CenterToDistals = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.073 }) },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.RightArm },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD (null, new double[] { 0,  0,  0.073 }) },
				Size = new VELDENOR.VectorD(null, new double[] { 0.03,  0.03,  0.146 })
			}.InitStandardPath()); 
            #endregion
            #region Right Hand
            modelsHP.Add(new Model3DProperties()
			{
				Model3DId = 14,
				ModelName = Model3DParts.RightHand.ToString(),
				Angles = new float[] { 0, 0, 0 },
				ProximalModel3DParts = new List<Model3DParts>() { Model3DParts.RightForearm },
				ProximalsToCenter = new List<VELDENOR.VectorD> () { new VELDENOR.VectorD(null, new double[] { 0,  0,  0.054 }) },
				Size = new VELDENOR.VectorD (null, new double[] { 0.03,  0.01,  0.108 })
			}.InitStandardPath()); 
			#endregion
			// pour les pieds
			modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 15,
				ModelName = Model3DParts.LeftFootprint.ToString(),
				BaseFilename = "LeftFootprint",
			}.InitStandardPath () );
			// The right footprint mirrors the left entry: an id, a name and a BaseFilename with no
			// geometry or neighbour lists.
			modelsHP.Add ( new Model3DProperties ()
			{
				Model3DId = 16,
				ModelName = Model3DParts.RightFootprint.ToString (),
				BaseFilename = "RightFootprint",
			}.InitStandardPath () );
			// dummy séparateur
			modelsHP.Add(new Model3DProperties()
			{
				Model3DId = 17,
				ModelName = Model3DParts.Unknown.ToString()
			}.InitStandardPath());

			// Publishing only after every Add means the shared field never points at a partly
			// built list.
			_modelsHumanParts = modelsHP;
		}

		/// <summary>
		/// Reads the whole file through GetFrom; the reader is disposed before the name check. When
		/// expectedModelName is given and the Name read from the file differs, the loaded list is
		/// dropped and null is returned. The placeholder "?" remains only if no root element is
		/// met, and a root lacking a Name attribute leaves Name null. Errors from opening or
		/// parsing the file propagate to the caller.
		/// </summary>
		public static Model3Ds GetModel3DsFrom (string fileName, string expectedModelName = null)
		{
			Model3Ds model3Ds = new Model3Ds("?");
			using (StreamReader sr = File.OpenText(fileName))
			using (XmlReader fs = XmlReader.Create(sr))
			{
				model3Ds.GetFrom(fs);
			}

			if ((expectedModelName == null) || (model3Ds.Name == expectedModelName))
				return model3Ds;

			return null;
		}

		/// <summary>
		///		Saves the models to the file '3D.xml'.
		/// </summary>
		public void Save()
		{
			// Always writes "3D.xml" in the current working directory, replacing any existing
			// file, in UTF-16 because Encoding.Unicode is used.
			FileStream fs = File.Create("3D.xml");
			XmlTextWriter xmlOut = new XmlTextWriter(fs, Encoding.Unicode);
			// PrepareSave runs after the file has been created and before PutTo writes any
			// content.
			PrepareSave();
			xmlOut.Formatting = Formatting.Indented;
			PutTo(xmlOut);
			// Closing the XmlTextWriter also closes the underlying FileStream, which flushes the
			// document to disk.
			xmlOut.Close();
		}

		/// <summary>
		/// Appends to the existing entries without clearing them. Elements are only turned into
		/// entries once the Model3D element has been seen (goForIt) and while the counter is still
		/// positive, so at most Count entries are added and later elements are skipped. For
		/// example, Count="2" followed by three elements adds two. Reading stops at the root end
		/// element, or otherwise at the end of the stream.
		/// </summary>
		public void GetFrom(XmlReader reader)
		{
			int count = -1;
			for (bool goForIt = false; reader.Read(); )
				switch (reader.NodeType)
				{
					case XmlNodeType.Element:
						if (reader.Name == XmlElm_Model3Ds)
						{
							// GetAttribute returns null when Name is absent, so the list's Name
							// becomes null.
							_name = reader.GetAttribute("Name");
						}
						else
							if (reader.Name == Model3DProperties.XmlElm_Model3D)
							{
								goForIt = true;
								// ushort.Parse throws on a missing or non-numeric Count. Setting
								// Capacity below the number of entries already held throws, so
								// this must run on a list holding no more than Count items.
								this.Capacity = count = ushort.Parse(reader.GetAttribute("Count"));
							}
							else
								if (goForIt)
									if (count-- > 0)
									{
										Model3DProperties properties = new Model3DProperties();
										// Model3DProperties.GetFrom continues reading from the
										// current element, so how far the reader moves is up to
										// that method.
										properties.GetFrom(reader);
										Add(properties);
									}
								break;
					case XmlNodeType.EndElement:
						if (reader.Name == XmlElm_Model3Ds)
							return;
						break;
				}
		}

		/// <summary>
		/// Writes the same shape that GetFrom expects. The Count attribute is taken from
		/// this.Count, so reading the output back yields every entry written. WriteStartDocument
		/// requires a writer that has not yet written anything.
		/// </summary>
		public void PutTo(XmlWriter writer)
		{
			writer.WriteStartDocument();
			writer.WriteStartElement(XmlElm_Model3Ds);
			writer.WriteAttributeString("Name", _name);
			writer.WriteStartElement(Model3DProperties.XmlElm_Model3D);
			writer.WriteAttributeString("Count", this.Count.ToString());
			for (int m3DIndex = 0; m3DIndex < this.Count; m3DIndex++)
				this[m3DIndex].PutTo (writer);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
