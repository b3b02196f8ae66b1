using System;
using System.Linq;
using System.Xml;
using Ralralin.Utility_classes;
using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.Plan_classes
{
    /// <summary>
    /// TList d'objets Plans.
    /// </summary>
    public class CPlanArray : BindingList<CPlan>
    {
        /// <summary>
        /// Element name under which the plan list is written; files already saved can only be read
        /// back while this name stays the same.
        /// </summary>
        public const string XmlElem_CPlanArray = "PlansList";

        /// <summary>
        /// One dictionary shared by every CPlanArray instance, since it is static rather than per
        /// list.
        /// </summary>
        private static XmlDictionary xmlDictionary;

        #region Constructor

        /// <summary>
        /// Starts empty; plans are added through the BindingList members or by loading from XML.
        /// </summary>
        public CPlanArray()
        {
        }

        #endregion

        #region Copy functions

        /// <summary>
        /// Copy des plans depuis un Planarray existant.
        /// </summary>
        public void CopyPlans(CPlanArray source, CDocument theDoc)
        {
            Clear();
            foreach (CPlan plan in source)
            {
                CPlan copy = plan.Copy();
                copy.Document = theDoc;
                Add(copy);
            }
        }


        /// <summary>
        /// Cherche le plan paramètre dans la CPlanArray.
        /// Le plan recherché doit avoir un CreationTime et un ServerTime 
        /// identique à un des plans de la CPlanArray.
        /// </summary>
        /// <param name="searchPlan"></param>
        /// <returns>Null si le plan recherché n'a pas été trouvé.</returns>
        public CPlan FindPlan(CPlan searchPlan)
        {
            return Find(p => p.IsPlansEqual(searchPlan) && p.Name == searchPlan.Name);
        }

        #endregion

        #region Access functions

        /// <summary>
        /// Returns the PlanXmlElementName at an index
        /// </summary>
        /// <param name="index">the index of the requested Plan in the array</param>
        /// <returns></returns>
        public string GetName(int index)
        {
            // The index must lie between 0 and Count - 1, or the inherited indexer throws
            // ArgumentOutOfRangeException. The returned name can be null if the plan has none.
            return base[index].Name;
        }


        /// <summary>
        /// Retourne le plan du nom spécifié.
        /// Retourne NULL si le plan n'existe pas dans la PlanArray.
        /// </summary>
        /// <param name="SearchedName"></param>
        /// <returns></returns>
        public CPlan GetPlanByName(string SearchedName)
        {
            return Find(p => p.Name == SearchedName);
        }

        #endregion

        #region Xml serialization definitions

        /// <summary>
        /// static function implementation of the ICStructXmlSerializable interface.
        /// Returns the Xml definition for a CPlanArray
        /// </summary>
        /// <returns>a System.Xml.XmlDictionary Xml tags/simpleDatatypes dictionary </returns>
        private static XmlDictionary CreateXmlDictionary()
        {
            XmlDictionary dictionary = new XmlDictionary();
            CompleteDictionary(dictionary);
            return dictionary;
        }

        /// <summary>
        /// static function implementation of the ICStructXmlSerializable interface.
        /// Complete the given XmlDictionary with additive custom data
        /// </summary>
        /// <param name="dictionary">a definition System.Xml.XmlDictionary </param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.AddKeys(new string[] { XmlElem_CPlanArray });
            CPlan.CompleteDictionary(dictionary);
            CRefPlanPlan.CompleteDictionary(dictionary);
            CTrajAndAxisPlan.CompleteDictionary(dictionary);
        }
        /// <summary>
        /// static function implementation of the ICStructXmlSerializable interface.
        /// Load a structure from a Byte array
        /// </summary>
        /// <param name="xmlData">a binary representation of Xml data</param>
        /// <param name="replaceExisting">(default=false). If true, the existing TList items are removed before readding new ones</param>
        /// <returns>true if redaing was successful</returns>
        public bool LoadFromXml(byte[] xmlData, IDocument theDoc, bool replaceExisting = false)
        {
            if (xmlDictionary == null)
                xmlDictionary = CreateXmlDictionary();
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(xmlData, 0, xmlData.Length, xmlDictionary, XmlDictionaryReaderQuotas.Max))
            {
                if (CBaseXML.GetXmlElemName(reader) != XmlElem_CPlanArray)
                    return false;
                if (replaceExisting)
                    Clear();
                ReadPlans(reader, theDoc);
            }
            return true;
        }
        /// <summary>
        /// load from xml file
        /// </summary>
        /// <param name="fileName">name of the file to read from</param>
        /// <param name="theDoc">current document</param>
        public void LoadFromXml(string fileName, IDocument theDoc)
        {
            if (!System.IO.File.Exists(fileName))
                return;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                if (!reader.ReadToFollowing(XmlElem_CPlanArray))
                    return;
                Clear();
                ReadPlans(reader, theDoc);
            }
        }

        /// <summary>
        /// Reads plan elements from the reader's current position, so the caller must have placed
        /// the reader on the list content first.
        /// </summary>
        private void ReadPlans(XmlReader reader, IDocument theDoc)
        {
            // Each plan is an element named after its class, holding the plan's own elements.
            if (reader.IsEmptyElement)
                return;
            reader.Read();
            while (!reader.EOF && reader.NodeType != XmlNodeType.EndElement)
            {
                if (reader.NodeType != XmlNodeType.Element)
                {
                    reader.Read();
                    continue;
                }
                CPlan plan = CreatePlanFromXmlElementName(reader.LocalName, theDoc);
                if (plan == null)
                {
                    reader.Skip();
                    continue;
                }
                using (XmlReader sub = reader.ReadSubtree())
                    plan.LoadFromXml(sub);
                reader.Read();
                Add(plan);
            }
        }

        /// <summary>
        /// Create a new specified plan, which XmlElementName is passed as parameter
        /// </summary>
        /// <param name="xmlElementName">the XmlElementName of the plan to create </param>
        /// <param name="theDoc">the Document associated with the plan </param>
        /// <returns>the created plan</returns>
        public static CPlan CreatePlanFromXmlElementName(string xmlElementName, IDocument theDoc)
        {
            CPlan plan;
            switch (xmlElementName)
            {
                case CRefPlanPlan.XmlElem_CRefPlanPlan: plan = new CRefPlanPlan(); break;
                case CTrajAndAxisPlan.XmlElem_CTrajAndAxisPlan: plan = new CTrajAndAxisPlan(); break;
                case CPlan.XmlElem_CPlan: plan = new CPlan(); break;
                default: return null;
            }
            plan.Document = theDoc;
            return plan;
        }

        /// <summary>
        /// Serialized the document plans data into a Binary serialized array
        /// </summary>
        /// <param name="dictionary">an optional dictionary is XmlReader/XmlWriter where all needed tags and simpleDataTypes already are defined. If null value, then a default dictionary will be created</param>
        /// <returns>a Binary character string containing the document plans data</returns>
        public byte[] ToXmlBinary(XmlDictionary dictionary = null)
        {
            if (dictionary == null)
            {
                if (xmlDictionary == null)
                    xmlDictionary = CreateXmlDictionary();
                dictionary = xmlDictionary;
            }
            var xmlStream = new System.IO.MemoryStream();
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(xmlStream, dictionary))
                WritePlans(writer);
            return xmlStream.ToArray();
        }
        /// <summary>
        /// save to xml file
        /// </summary>
        /// <param name="fileName">name of the file</param>
        public void SaveXml(string fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(CBaseXML.XmlElem_SagaDoc);
                writer.WriteAttributeString(CBaseXML.XmlElem_VersionType, CBaseXML.Xml_CurrentVersionString);
                WritePlans(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes each plan through the writer the caller supplies; opening and closing that writer
        /// stays with the caller.
        /// </summary>
        private void WritePlans(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_CPlanArray);
            foreach (CPlan plan in this)
            {
                // The plain plan writes its own element; the others are wrapped in theirs.
                bool wrap = !(plan.GetType() == typeof(CPlan));
                if (wrap)
                    writer.WriteStartElement(plan is CRefPlanPlan ? CRefPlanPlan.XmlElem_CRefPlanPlan : CTrajAndAxisPlan.XmlElem_CTrajAndAxisPlan);
                plan.PutTo(writer);
                if (wrap)
                    writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        #endregion
    }


    /// <summary>
    /// Plan defined with respect to a reference plan, whose identifier is kept in refPlan.
    /// </summary>
    public class CRefPlanPlan : CPlan
    {
        /// <summary>
        /// Element name for this plan type in XML; reading depends on this exact string.
        /// </summary>
        public const string XmlElem_CRefPlanPlan = "CRefPlanPlan";

        /// <summary>
        /// Stored as a short while the accessors take and return int, so only values from -32768 to
        /// 32767 fit here.
        /// </summary>
        short refPlan;

        #region Gets & Sets
        /// <summary>
        /// Widens the stored short to int for callers.
        /// </summary>
        public int GetRefPlan()
        {
            return refPlan;
        }

        /// <summary>
        /// The int argument has to fit in the short field refPlan.
        /// </summary>
        public void SetRefPlan(int refPlan)
        {
            this.refPlan = (short)refPlan;
        }

        #endregion

        #region Generic Functions

        /// <summary>
        /// Crée une instance d'un nouveau CRefPlanMarker identique à l'instance.
        /// </summary>
        /// <returns>Résultat de la copie.</returns>
        public override CPlan Copy()
        {
            CRefPlanPlan plan = new CRefPlanPlan();
            plan.Copy(this);
            return plan;
        }

        /// <summary>
        /// Copy d'un CRefPlanMarker dans un CRefPlanMarker existant.
        /// </summary>
        /// <param name="aPlan">Le CRefPlanMarker source pour le copy.</param>
        public override void Copy(CPlan aPlan)
        {
            base.Copy(aPlan);
            if (aPlan is CRefPlanPlan refPlanPlan)
                refPlan = refPlanPlan.refPlan;
        }

        /// <summary>
        /// Calcule le vecteur représentant ce plan. Ce vecteur représente l'intersection 
        /// du plan dont on calcule le vecteur (this) avec un plan horizontal (z=0). La 
        /// composante z de ce vecteur correspond à la position du point d'intersection projeté 
        /// sur la direction de l'axe des X du plan. La composante y de ce vecteur correspond 
        /// à la position du point d'intersection projeté sur la direction de l'axe des Y du 
        /// plan. Nul doute que ces explications limpides vont sauter aux yeux future 
        /// documentaliste.
        /// </summary>
        /// <param name="i">index du vecteur à calculer </param>
        /// <param name="V">Vecteur de sortie</param>
        /// <returns>Un boolean qui indique si le calcul est valide (on ne peut pas calculer lorsqu'il reste moins d'un 
        /// marqueur visible par exemple)</returns>
        public override bool CalVect1(int i, double[] V)
        {
            // The laboratory plane chosen by refPlan: 0 sagittal (X, Z), 1 frontal (Y, Z), else
            // transverse (X, Y).
            V[0] = refPlan == 1 ? 0 : 1;
            V[1] = refPlan == 1 ? 1 : 0;
            V[2] = 0;
            return true;
        }

        /// <summary>
        /// Calcule le vecteur représentant ce plan. Pour en savoir plus 
        /// si on ne sait pas ce quel vecteur représente un plan, se reporter a la fonction 
        /// virtuelle mere.
        /// </summary>
        /// <param name="i">index du vecteur à calculer </param>
        /// <param name="V">Vecteur de sortie</param>
        /// <returns>Un boolean qui indique si le calcul est valide (on ne peut pas calculer lorsqu'il reste moins d'un 
        /// marqueur visible par exemple)</returns>
        public override bool CalVect2(int i, double[] V)
        {
            V[0] = 0;
            V[1] = refPlan == 0 || refPlan == 1 ? 0 : 1;
            V[2] = refPlan == 0 || refPlan == 1 ? 1 : 0;
            return true;
        }

        /// <summary>
        /// Indique si ce plan est identique à un plan test
        /// </summary>
        /// <param name="testPlan">Plan a comparer</param>
        /// <returns>Retourne <b>true</b> si les plans sont identiques</returns>
        public override bool IsPlansEqual(CPlan testPlan)
        {
            return testPlan is CRefPlanPlan other && other.refPlan == refPlan;
        }
        #endregion

        #region Saga Funtions
        /// <summary>
        /// Get plan from Saga file
        /// </summary>
        /// <param name="stream">Stream to read</param>
        public override void GetFrom(CSagaFile stream)
        {
            base.GetFrom(stream);
            stream.Read(out refPlan);
        }
        #endregion

        #region Xml Serialization Operations

        /// <summary>
        /// completes the given dictionary for serialization tasks
        /// </summary>
        /// <param name="dictionary">the dictionary to complete</param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.AddKeys(new string[] { XmlElem_CRefPlanPlan, "RefPlan" });
        }
        /// <summary>
        /// populates a CRefPlanPlan from the given XmlReader
        /// </summary>
        /// <param name="reader">the reader currently placed on the point to start the read</param>
        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            reader.ReadToFollowing(XmlElem_CRefPlanPlan);
            refPlan = XmlConvert.ToInt16(reader.GetAttribute("RefPlan") ?? "0");
        }

        /// <summary>
        /// serializes a CRefPlanPlan into the given XmlWriter
        /// </summary>
        /// <param name="writer">the writer instance to use</param>
        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);
            writer.WriteStartElement(XmlElem_CRefPlanPlan);
            writer.WriteAttributeString("RefPlan", XmlConvert.ToString(refPlan));
            writer.WriteEndElement();
        }

        #endregion
    }

    /// <summary>
    /// Plan defined by a marker trajectory, named in MarkerName, together with an axis.
    /// </summary>
    public class CTrajAndAxisPlan : CPlan
    {
        /// <summary>
        /// Holds the marker name, not its index, so a plan keeps pointing at the marker by name
        /// even when marker positions in the list change.
        /// </summary>
        public string MarkerName;
        short axis = 0;
        public short Axis;

        /// <summary>
        /// Element name for this plan type in XML; reading depends on this exact string.
        /// </summary>
        public const string XmlElem_CTrajAndAxisPlan = "CTrajAndAxisPlan";

        #region Generic Functions
        /// <summary>
        /// Crée une instance d'un nouveau CTrajAndAxisPlanMarker identique à l'instance.
        /// </summary>
        /// <returns>Résultat de la copie.</returns>
        public override CPlan Copy()
        {
            CTrajAndAxisPlan plan = new CTrajAndAxisPlan();
            plan.Copy(this);
            plan.MarkerName = MarkerName;
            plan.Axis = Axis;
            return plan;
        }

        public override void Copy(CPlan aPlan)
        {
            base.Copy(aPlan);
            if (aPlan is CTrajAndAxisPlan trajPlan)
            {
                MarkerName = trajPlan.MarkerName;
                Axis = trajPlan.Axis;
            }
        }

        /// <summary>
        /// Initialization
        /// </summary>
        public override void InitPlan()
        {
            base.InitPlan();
            if (Document != null && !string.IsNullOrEmpty(MarkerName))
                Marker1 = (short)(Document.MarkersDef.GetIndexByName(MarkerName) + 1);
        }


        /// <summary>
        /// Calcule le vecteur représentant ce plan. Pour en savoir plus 
        /// si on ne sait pas ce quel vecteur représente un plan, se reporter a la fonction 
        /// virtuelle mere.
        /// </summary>
        /// <param name="i">index du vecteur à calculer </param>
        /// <param name="V">Vecteur de sortie</param>
        /// <returns>Un boolean qui indique si le calcul est valide (on ne peut pas calculer lorsqu'il reste moins d'un 
        /// marqueur visible par exemple)</returns>
        public override bool CalVect1(int i, double[] V)
        {
            // The marker's trajectory: from the image before to the image after.
            double[] a = new double[3], b = new double[3];
            if (!GetMarker(i > 0 ? i - 1 : i, Marker1, a) || !GetMarker(i + 1, Marker1, b))
                return false;
            for (int k = 0; k < 3; k++)
                V[k] = b[k] - a[k];
            return V[0] != 0 || V[1] != 0 || V[2] != 0;
        }

        /// <summary>
        /// Calcule le vecteur représentant ce plan. Pour en savoir plus 
        /// si on ne sait pas ce quel vecteur représente un plan, se reporter a la fonction 
        /// virtuelle mere.
        /// </summary>
        /// <param name="i">index du vecteur à calculer </param>
        /// <param name="V">Vecteur de sortie</param>
        /// <returns>Un boolean qui indique si le calcul est valide (on ne peut pas calculer lorsqu'il reste moins d'un 
        /// marqueur visible par exemple)</returns>
        public override bool CalVect2(int i, double[] V)
        {
            // The laboratory axis 1 (X), 2 (Y) or 3 (Z).
            V[0] = Axis == 1 ? 1 : 0;
            V[1] = Axis == 2 ? 1 : 0;
            V[2] = Axis == 3 ? 1 : 0;
            return Axis >= 1 && Axis <= 3;
        }

        /// <summary>
        /// Indique si ce plan est identique à un plan test
        /// </summary>
        /// <param name="testPlan">Plan a comparer</param>
        /// <returns>Retourne <b>true</b> si les plans sont identiques</returns>
        public override bool IsPlansEqual(CPlan testPlan)
        {
            return testPlan is CTrajAndAxisPlan other && other.MarkerName == MarkerName && other.Axis == Axis;
        }
        #endregion

        #region Saga Funtions
        /// <summary>
        /// Get plan from Saga file
        /// </summary>
        /// <param name="stream">Stream to read</param>
        public override void GetFrom(CSagaFile stream)
        {
            base.GetFrom(stream);
            MarkerName = stream.ReadString((int)VarType.NAME_TYPE);
            stream.Read(out Axis);
        }
        #endregion

        #region Xml Serialization Operations

        /// <summary>
        /// completes the given dictionary for serialization tasks
        /// </summary>
        /// <param name="dictionary">the dictionary to complete</param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.AddKeys(new string[] { XmlElem_CTrajAndAxisPlan, "Marker", "Axis" });
        }
        /// <summary>
        /// populates a CTrajAndAxisPlan from the given XmlReader
        /// </summary>
        /// <param name="reader">the reader currently placed on the point to start the read</param>
        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            reader.ReadToFollowing(XmlElem_CTrajAndAxisPlan);
            MarkerName = reader.GetAttribute("Marker");
            Axis = XmlConvert.ToInt16(reader.GetAttribute("Axis") ?? "0");
        }

        /// <summary>
        /// serializes a CTrajAndAxisPlan into the given XmlWriter
        /// </summary>
        /// <param name="writer">the writer instance to use</param>
        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);
            writer.WriteStartElement(XmlElem_CTrajAndAxisPlan);
            writer.WriteAttributeString("Marker", MarkerName ?? "");
            writer.WriteAttributeString("Axis", XmlConvert.ToString(Axis));
            writer.WriteEndElement();
        }

        #endregion
    }
}
