/*
 * Keeps the document's sticks as a BindingList of Baton, with flag masking, lookups by marker
 * number and bulk renaming against a CMarkers set. Sticks move in and out of files as text XML
 * wrapped in a document root, or as binary XML built on one lazily created XmlDictionary that
 * reading and writing share. They can also be read as binary records, either with a count prefix
 * or with a count given by the caller. The Add, Remove and SetColor overloads that take an
 * IDocument wrap the change in an undo command and run it, then register it when the document is a
 * CDocument; the commands call the plain overloads back.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Xml;

using Ralralin.DocClasses;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Markers_Classes
{
    public class CSegments : Ralralin.Utility_classes.BindingList<Baton>
    {
        /// <summary>
        /// Built once by getXmlDictionary and reused by every binary load and save, so reader and
        /// writer keys match.
        /// </summary>
        static XmlDictionary   XmlDictionary = null;

        // XmlSchema
        public const string XmlElem_Segments = "Segments";

        public CSegments()
        {
        }

        public bool AllVisible
        {
            set
            {
                // Goes through each Visible setter, so only sticks whose visibility actually
                // changes are marked Changed.
                ForEach(b => b.Visible = value);
            }
        }

        /// <summary>
        /// Deep copy: each Baton is duplicated, so edits to the copy do not reach this list.
        /// </summary>
        public CSegments Copy()
        {
            CSegments segments = new CSegments();
            foreach (Baton b in this)
                segments.Add(b.Copy());
            return( segments );
        }

        /// <summary>
        /// Fills the list with copies of the backup's sticks, so the backup stays independent and
        /// can be restored from again.
        /// </summary>
        public void Restorefrom(CSegments backupSegments)
        {
            Clear();
            foreach (Baton b in backupSegments)
                Add(b.Copy());
        }

        /// <summary>
        /// Walks from the end so RemoveAt never shifts a stick not yet checked; [A(0,5), B(3,0),
        /// C(1,2)] keeps C and removes B, then A. Number3 plays no part.
        /// </summary>
        public void Clean()
        {
            // Sticks without both ends go.
            for (int i = Count - 1; i >= 0; i--)
                if (this[i].Number1 == 0 || this[i].Number2 == 0)
                    RemoveAt(i);
        }

        // retrun a marker with identification to be filled
        public Baton GetNewBaton(CDocument aDoc, bool autoNext)
        {
            // The name follows the current count, e.g. four sticks give "S5", so after removals a
            // name can repeat; both numbers are 0 until the ends are filled.
            Baton baton = new Baton(0, 0, "S" + (Count + 1));
            baton.Color = System.Drawing.Color.White;
            return( baton );
        }

        public bool IsVisible(int index)
        {
            return(this[index].Visible);
        }

        public void SetVisible(int index, bool visible)
        {
            this[index].Visible = visible;
        }

        // flags
        public void SetFlags(int index, uint theflags, uint value)
        {
            // Replaces only the bits in theflags with the matching bits of value: Flags 0b101,
            // theflags 0b001 and value 0 give 0b100. Visible is not updated from the kVisibleBaton
            // bit.
            this[index].Flags = (this[index].Flags & ~theflags) | (value & theflags);
        }

        public void FlagsAllSegments(uint theflags, uint value)
        {
            for (int i = 0; i < Count; i++)
                SetFlags(i, theflags, value);
        }

        /// <summary>
        /// Returns the masked bits, not a bool; nonzero means at least one requested bit is set.
        /// </summary>
        public uint TestFlags(int index, uint theflags)
        {
            return (this[index].Flags & theflags);
        }

        /// <summary>
        /// Resumable search: scans from index for a stick with either end equal to Number whose
        /// masked flags equal value, then leaves index one past the match so the next call
        /// continues; returns null with index at Count when none remain. value must lie inside
        /// theflags, or no stick can match.
        /// </summary>
        public Baton NextSegmentWith(ref int index, short Number, uint theflags, uint value)
        {
            for (; index < Count; index++)
            {
                Baton b = this[index];
                if ((b.Number1 == Number || b.Number2 == Number) && (b.Flags & theflags) == value)
                {
                    index++;
                    return b;
                }
            }
            return( null );
        }

        // object management
        public Baton FindStick(short Number1, short Number2)
        {
            // Ends match in either order, so (3,7) finds a stick stored as (7,3); the first such
            // stick is returned.
            return( Find(b => (b.Number1 == Number1 && b.Number2 == Number2) || (b.Number1 == Number2 && b.Number2 == Number1)) );
        }

        public int FindStick(Baton searchedBaton)
        {
            // Same either-order test, comparing only the two end numbers of searchedBaton, so a
            // different instance with the same ends matches.
            return( FindIndex(b => (b.Number1 == searchedBaton.Number1 && b.Number2 == searchedBaton.Number2) || (b.Number1 == searchedBaton.Number2 && b.Number2 == searchedBaton.Number1)) );
        }

        /// <summary>
        /// Collects distinct positive end numbers and sorts them: sticks (3,1), (1,0) and (5,3)
        /// give [1, 3, 5]. Number3 is not considered.
        /// </summary>
        public List<int> GetListOfRequiredNumOfMarkers()
        {
            var numbers = new List<int>();
            foreach (Baton b in this)
                foreach (int n in new int[] { b.Number1, b.Number2 })
                    if (n > 0 && !numbers.Contains(n))
                        numbers.Add(n);
            numbers.Sort();
            return( numbers );
        }

        public void SetColor(Baton baton, System.Drawing.Color color)
        {
            // Marks the stick Changed without checking that it belongs to this list;
            // UndoCmd_StickChangeColor calls this both to apply a color and to restore one.
            baton.Color = color;
            baton.Changed = true;
        }

        public void UpdateNamesFrom(CMarkers markers)
        {
            for (int i = 0; i < Count; i++)
                this[i].UpdateNamesFrom(markers);
            // The sticks change in place and do not report it, so one Reset tells bound views to
            // reread the whole list.
            ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        public void UpdateNumbersFrom(CMarkers markers)
        {
            for (int i = 0; i < Count; i++)
                this[i].UpdateNumbersFrom(markers);
            ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        static XmlDictionary getXmlDictionary()
        {
            // Built on first use; the Segments name is added before Baton's names, and that order
            // fixes the keys.
            if (XmlDictionary == null)
            {
                XmlDictionary = new XmlDictionary();
                CompleteDictionary(XmlDictionary);
            }
            return( XmlDictionary );
        }

        public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
            dictionary.AddKeys(new string[] { XmlElem_Segments });
            Baton.CompleteDictionary(dictionary);
        }

        // Loading and Saving
        public bool LoadFromXml(byte[] xmlData, bool replaceExisting = false)
        {
            // Quotas are set to Max, so no size limits apply while reading.
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(xmlData, 0, xmlData.Length, getXmlDictionary(), XmlDictionaryReaderQuotas.Max))
            {
                // A wrong root returns false before any Clear, leaving the list unchanged.
                if (CBaseXML.GetXmlElemName(reader) != XmlElem_Segments)
                    return( false );
                // By default the loaded sticks are appended to the existing ones.
                if (replaceExisting)
                    Clear();
                loadFromXml(reader);
            }
            return( true );
        }

        public void LoadFromXml(string fileName)
        {
            // A missing file, or one without a Segments element, returns silently with the list
            // unchanged; otherwise, unlike the byte overload, this one always replaces the
            // contents.
            if (!File.Exists(fileName))
                return;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                // ReadToFollowing finds Segments at any depth, so the SagaDoc root written by
                // SaveXml is passed over.
                if (!reader.ReadToFollowing(XmlElem_Segments))
                    return;
                Clear();
                loadFromXml(reader);
            }
        }

        void loadFromXml( XmlReader a )
        {
            // An empty Segments element has no end tag to stop at, so the method returns before
            // reading.
            if (a.IsEmptyElement)
                return;
            a.Read();
            while (a.NodeType != XmlNodeType.EndElement && !a.EOF)
            {
                // Unknown elements are skipped whole and other nodes are stepped over one at a
                // time; the loop stops on the Segments end tag.
                if (a.NodeType == XmlNodeType.Element)
                {
                    Baton b = Baton.GetFrom(a);
                    if (b != null)
                        Add(b);
                    else
                        a.Skip();
                }
                else
                    a.Read();
            }
        }

        // Saving
        public byte[] ToXmlBinary(XmlDictionary dictionary = null)
        {
            MemoryStream xmlStream = new MemoryStream();
            // A dictionary passed in must hold the same strings in the same order as
            // getXmlDictionary, or LoadFromXml cannot read the bytes back; the writer is disposed
            // before ToArray so every byte is flushed.
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(xmlStream, dictionary ?? getXmlDictionary()))
                saveToXml(writer);
            return( xmlStream.ToArray() );
        }

        public void SaveXml(string fileName)
        {
            // Overwrites the file and wraps Segments in a SagaDoc root that carries the current
            // version string.
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement(CBaseXML.XmlElem_SagaDoc);
                writer.WriteAttributeString(CBaseXML.XmlElem_VersionType, CBaseXML.Xml_CurrentVersionString);
                saveToXml(writer);
                writer.WriteEndElement();
            }
        }

        void saveToXml( XmlWriter a )
        {
            a.WriteStartElement(XmlElem_Segments);
            foreach (Baton b in this)
                b.PutTo(a);
            a.WriteEndElement();
        }

        // Sauvegarde / restauration
        public virtual void GetFrom(BinaryReader bReader)
        {
            Clear();
            // This layout starts with an Int32 count; a count of 0 or less leaves the list empty.
            int n = bReader.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                Baton b = new Baton();
                b.GetFrom(bReader);
                Add(b);
            }
        }

        public virtual void GetFrom(CSagaFile stream, int numItems)
        {
            // The count comes from the caller, so no count prefix is read from the stream.
            Clear();
            for (int i = 0; i < numItems; i++)
            {
                Baton b = new Baton();
                b.GetFrom(stream.Reader);
                Add(b);
            }
        }

        #region Modified methods

        // Click everywhere except on a marker
        // we need to add the stick from the DlgProjet class to be able to use the UndoCommand
        // So the identification has to be filled befoe adding the stick
        // Definition: 1 - 0 => fix without sticks on the selected number
        //             x - 0 where x > 0 => fix on plate with sticks x on the selected number

        public void Add(IDocument thisDoc, short Number1, short Number2, System.Drawing.Color color)
        {
            // Names come from the document's marker set and cmd.Do adds the stick; with a null
            // document the stick is still added, but neither names nor an undo entry are set.
            Baton baton = new Baton(Number1, Number2, color);
            if (thisDoc != null)
                baton.UpdateNamesFrom(thisDoc.MarkersDef);
            UndoCmd_StickAdd cmd = new UndoCmd_StickAdd(this, baton);
            cmd.Do();
            (thisDoc as CDocument)?.UndoMan.AddUndoCommand(cmd);
        }

        public void Add(IDocument thisDoc, short Number1, short Number2)
        {
            // The default color here is black, while the CMarkers overload defaults to white.
            Add(thisDoc, Number1, Number2, System.Drawing.Color.Black);
        }

        public void Add(CMarkers markers, short Number1, short Number2, System.Drawing.Color color)
        {
            // No undo command here: the stick is added directly.
            Baton b = new Baton(Number1, Number2, color);
            b.UpdateNamesFrom(markers);
            Add(b);
        }

        public void Add(CMarkers markers, short Number1, short Number2)
        {
            Add(markers, Number1, Number2, System.Drawing.Color.White);
        }

        public void Remove(IDocument thisDoc, Baton baton)
        {
            Remove(thisDoc, new int[] { IndexOf(baton) });
        }
        public void Remove(IDocument thisDoc, int[] indexes)
        {
            // Sticks are collected as objects before anything is removed, so removals cannot shift
            // the remaining indexes; out-of-range indexes are ignored.
            var batons = new List<Baton>();
            foreach (int i in indexes)
                if (i >= 0 && i < Count)
                    batons.Add(this[i]);
            UndoCmd_SticksRemove cmd = new UndoCmd_SticksRemove(this, batons);
            cmd.Do();
            (thisDoc as CDocument)?.UndoMan.AddUndoCommand(cmd);
        }

        public void Remove(List<Baton> batons)
        {
            // Removes by instance; UndoCmd_SticksRemove uses this for Do and Redo.
            foreach (Baton b in batons)
                Remove(b);
        }

        public void RemoveAll(IDocument thisDoc)
        {
            // Passes every index, so clearing the list is one undoable command.
            var all = new int[Count];
            for (int i = 0; i < Count; i++)
                all[i] = i;
            Remove(thisDoc, all);
        }

        public void SetColor(IDocument thisDoc, Baton baton, System.Drawing.Color color)
        {
            // The command records the old color when it is built, before Do applies the new one.
            UndoCmd_StickChangeColor cmd = new UndoCmd_StickChangeColor(this, baton, color);
            cmd.Do();
            (thisDoc as CDocument)?.UndoMan.AddUndoCommand(cmd);
        }
        #endregion
    }
}
