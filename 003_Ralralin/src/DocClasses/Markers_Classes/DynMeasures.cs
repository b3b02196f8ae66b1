using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;

using Ralralin.Utility_classes;
using Ralralin.DocClasses;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.DocClasses.Measure;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.ViewForms;
using DraleTix;

namespace Ralralin.DocClasses.Markers_Classes
{
	/// <summary>
	/// List of the dynamic measures of a document; adding through Add(IDocument, DynMeasure) skips
	/// any measure equivalent to one already held and records the change for undo.
	/// </summary>
	public class DynMeasures : Ralralin.Utility_classes.BindingList<DynMeasure>
	{
		public const string XmlElem_ClassName = "DynamicMeasures";
		const string XmlAttb_MeasureType = "MeasureType";
		static XmlDictionary xmlDictionary = null;

		public bool AllVisible { set { foreach (var measure in this) measure.Visible = value; } }

		public void ClearGraphicObjects()
		{
			foreach (var dynMeasure in this)
				dynMeasure.DisposeGraphicObjects();
		}
		public DynMeasures Copy()
		{
			var dms = new DynMeasures();
			foreach (var dm in this)
				dms.Add(dm.Copy());
			return dms;
		}
		/// <summary>
		/// Disposes the graphics of the current measures before taking the given ones as they are,
		/// so the source list and this one then share the same measure objects.
		/// </summary>
		public void Restorefrom(DynMeasures dms)
		{
			foreach (var dm in this)
				dm.Dispose();
			this.Clear();
			foreach (var dm in dms)
				Add(dm);
		}
		public void SetChanged()
		{
			foreach (var measure in this)
				measure.Changed = true;
		}

		/// <summary>
		/// A measure equivalent to one already listed is dropped silently and no change is
		/// registered.
		/// </summary>
		public void Add(IDocument thisDoc, DynMeasure dm)
		{
			DynMeasure similarMeasure = null;
			foreach(var measure in this)
				if (measure.Equivalent(dm))
				{ similarMeasure = measure; break; }
			if (similarMeasure != null)
				return;
			base.Add(dm);
			// The change is recorded against the index of the document's marker set, so the
			// document must be a CDocument.
			int[] mainMarkers = new int[1] { (thisDoc as CDocument).Markers.Index };
			Analog.RegisterChange(thisDoc, Action.Add, mainMarkers, DynamicMeasureOperations.AddDynMeasure, dm);
		}
		public void Remove(IDocument thisDoc, int[] indexes)
		{
			// Removes one contiguous run starting at the first given index, so the indexes are
			// taken to be consecutive and ascending; an empty array removes nothing from index 0.
			this.RemoveRange(indexes.FirstOrDefault(), indexes.Length);
			int[] markerList = new int[1] { (thisDoc as CDocument).Markers.Index };
			Analog.RegisterChange(thisDoc, Action.Remove, markerList, DynamicMeasureOperations.RemoveAllDynMeasure, indexes);
		}
		public void RemoveAll(CDocument thisDoc)
		{
			this.Clear();
			int[] markerList = new int[1] { (thisDoc as CDocument).Markers.Index };
			Analog.RegisterChange(thisDoc, Action.Remove, markerList, DynamicMeasureOperations.RemoveAllDynMeasure);
		}

		public void UpdateNamesFrom(CMarkers markers)
		{
			foreach (var dynMeasure in this)
				dynMeasure.UpdateNamesFrom(markers);
		}
		public void UpdateNumbersFrom(CMarkers markers)
		{
			foreach (var dynMeasure in this)
				dynMeasure.UpdateNumbersFrom(markers);
		}

		public bool ContainsEquivalent(DynMeasure measure)
		{
			foreach (var dm in this)
				if (dm.Equivalent(measure))
					return true;
			return false;
		}

		/// <summary>
		/// Built once and kept for the process; the same dictionary must be used to read what was
		/// written with it.
		/// </summary>
		static XmlDictionary DynMeasuresXmlDictionary()
		{
			if (xmlDictionary == null)
			{
				var dictionary = new XmlDictionary();
				CompleteDictionary(dictionary);
				xmlDictionary = dictionary;
			}
			return xmlDictionary;
		}
		/// <summary>
		/// Every name the binary XML uses must be added here, otherwise the reader and writer
		/// disagree on the dictionary strings.
		/// </summary>
		static public void CompleteDictionary(XmlDictionary dictionary)
		{
			dictionary.Add(XmlElem_ClassName);
			dictionary.Add(XmlAttb_MeasureType);
			DynMeasure.CompleteDictionary(dictionary);
			DynAngle3Pts.CompleteDictionary(dictionary);
		}

		/// <summary>
		/// With replaceExisting false the loaded measures are appended to the current ones; an
		/// empty root element loads nothing but still returns true.
		/// </summary>
		public bool LoadFromXml(byte[] xmlData, bool replaceExisting = false)
		{
			var dictionary = DynMeasuresXmlDictionary();
			using (MemoryStream memStrm = new MemoryStream(xmlData))
			using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(memStrm, dictionary, XmlDictionaryReaderQuotas.Max))
			{
				if (replaceExisting)
					Clear();
				reader.MoveToContent();
				if (reader.IsEmptyElement)
					return true;
				reader.ReadStartElement(XmlElem_ClassName);
				GetFrom(reader);
				return true;
			}
		}
			/// <summary>
			/// Reads sibling measure elements until the first non-element node, then consumes the
			/// closing tag of the enclosing element.
			/// </summary>
			public void GetFrom(XmlReader reader)
			{
				for (; ; )
				{
					var nodeType = reader.MoveToContent();
					if (nodeType != XmlNodeType.Element) break;

					var className = reader.LocalName;
					switch (className)
					{
						case DynMeasure.XmlElem_ClassName:
							// A missing MeasureType attribute makes the conversion throw; an
							// unknown type gives null and the element is skipped.
							var dm = DynMeasure.CreateMeasure((DynMeasureTypes)XmlConvert.ToInt32(reader.GetAttribute(XmlAttb_MeasureType)));
							if (dm == null || reader.IsEmptyElement)
							{
								reader.Skip();
								break;
							}
							reader.ReadStartElement();
							dm.LoadFrom(reader);
							// Loaded measures go through base.Add, so no equivalence check and no
							// undo record take place while loading.
							base.Add(dm);
							break;
						default:
							reader.Skip();
							break;
					}
				}
				reader.ReadEndElement();
			}

		public byte[] ToXmlBinary(XmlDictionary dictionary = null)
		{
			using (var memStrm = new MemoryStream())
			{
				using (var writer = XmlDictionaryWriter.CreateBinaryWriter(memStrm, dictionary ?? DynMeasuresXmlDictionary()))
				{
					writer.WriteStartElement(XmlElem_ClassName);
					PutTo(writer);
					writer.WriteEndElement();
				}
				return memStrm.ToArray();
			}
		}
			/// <summary>
			/// Each measure is written with its type as an attribute so that GetFrom can create the
			/// right subclass before reading its content.
			/// </summary>
			public void PutTo(XmlWriter writer)
			{
				if (this.Count > 0)
				{
					foreach (DynMeasure measure in this)
					{
						writer.WriteStartElement(DynMeasure.XmlElem_ClassName);
						writer.WriteAttributeString(XmlAttb_MeasureType, XmlConvert.ToString((int)measure.DynMeasureType));
						measure.PutTo(writer);
						writer.WriteEndElement();
					}
				}
			}

		public void FinishBuildOnLoad(CMarkers markers)
		{
			foreach (DynMeasure dm in this)
				dm.FinishBuildOnLoad(markers);
		}

		/// <summary>
		/// Layout: a measure count, then per measure its type as an Int32 followed by the subclass
		/// fields; GetFrom reads back in this exact order.
		/// </summary>
		public void PutTo(BinaryWriter bWriter)
		{
			bWriter.Write(this.Count);
			foreach (DynMeasure measure in this)
			{
				bWriter.Write((int)measure.DynMeasureType);
				measure.PutTo(bWriter);
			}
		}

			/// <summary>
			/// Unlike the XML path, an unknown measure type gives a null measure here and the
			/// following GetFrom call fails.
			/// </summary>
			public virtual void GetFrom(BinaryReader bReader, int version, CMarkers markers)
			{
				markers.Reset();
				int nbOfMeasures = bReader.ReadInt32();
				for (int i = 0; i < nbOfMeasures; i++)
				{
					var measureType = (DynMeasureTypes)bReader.ReadInt32();
					DynMeasure measure = DynMeasure.CreateMeasure(measureType);
					measure.GetFrom(bReader, version);
					this.Add(measure);
				}
			}
	}
}
