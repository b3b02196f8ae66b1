using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Graph_Classes
{
    /// <summary>
    /// A bindable list of the document's graphs; order is list order, and names are looked up by
    /// first match, so duplicate names resolve to the earliest graph.
    /// </summary>
    public class CGraphArray :  Ralralin.Utility_classes.BindingList<CGraph>
    {
        // XML Identifiers
        public const string XmlElem_CGraphArray = "GraphsList";

        // Static dictionary
        private static XmlDictionary m_Dictionary;

        // Constructor
        public CGraphArray() : base()
        {
        }

        /// <summary>
        /// Replaces this list's content with copies of every graph in source, rebound to theDoc; an
        /// empty source leaves this list empty.
        /// </summary>
        public void CopyGraphs(CGraphArray source, CDocument theDoc)
        {
            // Existing graphs are dropped first, so calling this with the list itself as source
            // would empty it before the loop reads it.
            Clear();

            // Add all graphs
            foreach (CGraph curve in source)
            {
                CGraph newGraph;
                newGraph = curve.Copy();
                newGraph.Doc = theDoc;
                // The copy is rebound to the new document before its moveables, drawing state and
                // time event drawings are rebuilt, because those steps read Doc.
                newGraph.InitMoveables();
                newGraph.DoBeforeDrawing();
                newGraph.CleanTimeEventDrawings();
                // Name and lock flag are set after the rebuild steps, so nothing in those steps
                // can overwrite them on the copy.
                newGraph.Name = curve.Name;
                newGraph.SetLockFlag(curve.GetLockFlag());
                this.Add(newGraph);
            }
        }


        // Returns graph name or null if bad index
        public string GetName(int index)
        {
            // Any index outside 0..Count-1, including negative values, yields null rather than
            // throwing.
            if (index >= 0 && index < Count)
                return this[index].Name;
            else
                return null;
        }

        // Return -1 if not found 
        public int GetIndexByName(string SearchedName)
        {
            // Linear scan; a null SearchedName matches the first graph whose name is null.
            for (int idx = 0; idx < Count; idx++)
                if (GetName(idx) == SearchedName)
                    return idx;

            return -1;
        }

        // Return searched graph or null if not found
        public CGraph GetGraphByName(string SearchedName)
        {
            int idx = GetIndexByName(SearchedName);

            // GetIndexByName returns -1 or a valid index, so this range test only filters the
            // not-found case.
            if (idx >= 0 && idx < Count)
                return this[idx];
            else
                return null;
        }


        // ---------------- XML Loading/Saving ----------------

        // Builds static dictionary containing all element and attribute names
        private static XmlDictionary BuildDictionary()
        {
            XmlDictionary dictionary = new XmlDictionary();

            // Elements
            dictionary.Add(XmlElem_CGraphArray);

            return dictionary;
        }

        // Builds static dictionary containing all element and attribute names
        // Use all the tables, across system data integrity is assured
        static public void CompleteDictionary(XmlDictionary dictionary)
        {
            // Elements 
            dictionary.Add(XmlElem_CGraphArray);
            CHexDocument.CompleteDictionary(dictionary);

            // Documents classes
            CMultiVarGraph.CompleteDictionary(dictionary);
        }

        /// <summary>
        /// Reads a binary XML blob written by ToXmlBinary; returns false when the root element is
        /// not the graph list, and leaves the list untouched in that case.
        /// </summary>
        public bool LoadFromXml(byte[] xmlData, IDocument theDoc, bool replaceExisting = false)
        {
            // Create Xml Reader
            XmlDictionaryReaderQuotas quota = new XmlDictionaryReaderQuotas();
            // Decoding uses the static dictionary, so strings written through a dictionary must
            // match the one used when the blob was written.
            XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(
                xmlData, 0, xmlData.Length, m_Dictionary, quota, null);

            // Simple check 
            if (CBaseXML.GetXmlElemName(reader) != XmlElem_CGraphArray)
                return false;

            // Remove existing CurveGraphs (generally first one only)
            if (replaceExisting)
            {
                // Without replaceExisting the loaded graphs are appended after the graphs already
                // present.
                Clear();
            }

            // Load all CurveGraphs (position reader at next node)
            reader.Read();
            // The loop body runs at least once, so one graph is always read even when the list
            // element holds no graph.
            do
            {
                // Every loaded entry becomes a CMultiVarGraph, whatever graph type was saved.
                CMultiVarGraph graph = new CMultiVarGraph(theDoc);

                graph.LoadFromXml(reader);
                this.Add(graph);

                // Advance reader after reSet the file offset
                reader.Read();

            } while (!reader.EOF);

            return true;
        }


        /// <summary>
        /// Loads graphs from a text XML file; a missing file or a reader in error state returns
        /// silently with nothing loaded.
        /// </summary>
        public void LoadFromXml(string fileName, IDocument theDoc)
        {
            // File exists ?
            if (!File.Exists(fileName)) return;

            // open xml reader
            XmlTextReader reader = new XmlTextReader(fileName);
            // Clearing the resolver keeps external entities and DTDs from being fetched while
            // reading the file.
            reader.XmlResolver = null;
            if (reader.ReadState == ReadState.Error)
                return;

            // skip spaces & others text reader nodes
            reader.WhitespaceHandling = WhitespaceHandling.Significant;
            // Skips the declaration and other non-element nodes so the reader sits on the root
            // element; None stops the loop on an empty file.
            while (reader.NodeType != XmlNodeType.Element && reader.NodeType != XmlNodeType.None)
                reader.Read();

            // Load header
            this.LoadFromXml(reader, theDoc);

            // close reader
            reader.Close();
        }


        /// <summary>
        /// Like the binary loader, but each graph is bound to the document and prepared for drawing
        /// as it is read.
        /// </summary>
        private void LoadFromXml(XmlReader reader, IDocument theDoc)
        {
            // Simple check 
            if (reader.Name != XmlElem_CGraphArray)
                return;

            // Load all CurveGraphs (position reader at next node)
            reader.Read();
            // At least one graph read is always attempted after the list element.
            do
            {
                CMultiVarGraph graph = new CMultiVarGraph(theDoc);

                graph.LoadFromXml(reader);
                // Doc is set after LoadFromXml and before DoBeforeDrawing, since the drawing
                // preparation reads the document.
                graph.Doc = theDoc;
                graph.DoBeforeDrawing();
                graph.CleanTimeEventDrawings();

                this.Add(graph);

                // Advance reader after reSet the file offset
                reader.Read();

            } while (!reader.EOF);
        }


        /// <summary>
        /// Serialises all graphs to binary XML; with no dictionary given, a fresh empty one is
        /// used, so reading back needs a matching dictionary.
        /// </summary>
        public byte[] ToXmlBinary(XmlDictionary dictionary = null)
        {
            int i;

            // Create Stream & dictionary
            MemoryStream xmlStream = new MemoryStream();
            // A caller-supplied dictionary may be filled by CompleteDictionary so element names
            // are written as short dictionary keys.
            if (dictionary == null)
                dictionary = new XmlDictionary();

            // Creates XmlWriter
            XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(xmlStream, dictionary);

            // Put Header
            writer.WriteStartElement(XmlElem_CGraphArray);

            // PutTo all graphs
            for (i = 0; i < Count; i++)
                this[i].PutTo(writer);

            // Put End Header
            writer.WriteEndElement();

            // Flush, Close and return Stream
            writer.Flush();
            // Closing the writer flushes remaining output into the memory stream before its bytes
            // are copied.
            writer.Close();

            // ToArray copies only the written length, not the stream's whole internal buffer.
            return xmlStream.ToArray();
        }

        // Save to xml file
        public void SaveXml(string fileName)
        {
            // Create stream to file
            FileStream xmlStream = File.Open(fileName, FileMode.Create);

            // Create Xml Writer
            XmlTextWriter writer = new XmlTextWriter(xmlStream, Encoding.UTF8);

            // Init & PutTo Header
            writer.Formatting = Formatting.None;

            // The file layout is document root, a version attribute, then the graphs list element
            // holding each graph's XML.
            writer.WriteStartDocument();
            writer.WriteStartElement(CBaseXML.XmlElem_SagaDoc);
            writer.WriteAttributeString(CBaseXML.XmlElem_VersionType, CBaseXML.Xml_CurrentVersionString);
            writer.WriteStartElement(CDocument.XmlElem_GraphsList);
            this.PutTo(writer);
            writer.WriteEndElement();
            writer.WriteEndElement();
            writer.WriteEndDocument();

            // Closing the writer also closes the file stream it wraps; an exception before this
            // point leaves the file open.
            writer.Close();
        }

        // Saves to writer, simple version without any test
        private void PutTo(XmlWriter writer)
        {
            // PutTo all graphs
            for (int i = 0; i < Count; i++)
                this[i].PutTo(writer);
        }

        /// <summary>
        /// Returns the first CMultiVarGraph in the list, extended with any missing variables, or a
        /// new one added to the list; null when no variables are given.
        /// </summary>
        public CCurve CreateMultiVarGraph(IDocument doc, List<CVariable> variables, bool sameScale,
            bool sameAxis, string graphName = null)
        {
            // Si aucune variable, sort
            if (variables == null || variables.Count <= 0)
                return null;

            // Only the first multi-variable graph is ever reused; later ones are never considered.
            CMultiVarGraph multiVarGraph = null;

            // Gestion du cas courant
            bool hasGraph = false;
            bool matchVars = false;

            foreach (CGraph g in this)
            {
                if (g is CMultiVarGraph)
                {
                    // Stop at the first match so repeated calls always extend the same graph.
                    multiVarGraph = g as CMultiVarGraph;
                    break;
                }
            }

            if (multiVarGraph != null)
            {
                // Has a graph already been built
                hasGraph = true;
                // Starts true and is cleared by the first variable the graph lacks.
                matchVars = true;

                // Check if all variables are already represented in the graph
                foreach (CVariable v in variables)
                {
                    if (!multiVarGraph.HasVariable(v))
                    {
                        matchVars = false;
                        break;
                    }
                }
            }

            // With no existing graph, a new one is built, rebound to doc and prepared before it is
            // added.
            if (!hasGraph)
            {
                // Need to create a new graph
                multiVarGraph = new CMultiVarGraph(doc, variables, graphName);
                multiVarGraph.Doc = doc;
                multiVarGraph.InitMoveables();
                multiVarGraph.DoBeforeDrawing();
                multiVarGraph.CleanTimeEventDrawings();

                // Multiple variable graphs don't need any helper graph
                Add(multiVarGraph);
            }
            else
            {
                // Only variables the graph lacks are added, so a variable never appears twice.
                if (!matchVars)
                {
                    // Add each variable to graph
                    foreach (CVariable v in variables)
                    {
                        if (!multiVarGraph.HasVariable(v))
                        {
                            multiVarGraph.AddVariable(v);
                        }
                    }
                }
            }

            // The scale and axis flags are overwritten even on a reused graph, so the last call
            // decides them.
            multiVarGraph.SameScale = sameScale;
            multiVarGraph.SameYAxis = sameAxis;

            return multiVarGraph;
        }

        // Creates Menu items from GraphArray
        // For quick access from Graph menu
        public void FillDropDownMenuWithGraphs(ToolStripDropDownMenu dropDownMenu, EventHandler menuItemClick = null)
        {
            // Adds one item per graph in list order; Tag holds the graph so the click handler can
            // find it.
            foreach (CGraph curveGraph in this)
            {
                ToolStripMenuItem GraphMenu_item = new ToolStripMenuItem();
                GraphMenu_item.Text = curveGraph.Name;
                GraphMenu_item.Tag = curveGraph;

                // Without a handler the items are shown but clicking them does nothing.
                if (menuItemClick != null)
                    GraphMenu_item.Click += new EventHandler(menuItemClick);

                dropDownMenu.Items.Add(GraphMenu_item);
            }
        }
    }
}
