using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Xml;

using Ralralin.DocClasses;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Markers_Classes
{
    /// <summary>
    /// Bindable list of sticks; the loops below raise one Reset event after changing all entries
    /// rather than one per item.
    /// </summary>
    public class CSegments : Ralralin.Utility_classes.BindingList<Baton>
    {
        /// <summary>
        /// Static, so a single dictionary is shared by every instance.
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
            }
        }

        public CSegments Copy()
        {
            return( null );
        }

        public void Restorefrom(CSegments backupSegments)
        {
        }

        public void Clean()
        {
        }

        // retrun a marker with identification to be filled
        public Baton GetNewBaton(CDocument aDoc, bool autoNext)
        {
            return( null );
        }

        public bool IsVisible(int index)
        {
            return(true);
        }

        public void SetVisible(int index, bool visible)
        {
        }

        // flags
        public void SetFlags(int index, uint theflags, uint value)
        {
        }

        public void FlagsAllSegments(uint theflags, uint value)
        {
        }

        public uint TestFlags(int index, uint theflags)
        {
            return (0);
        }

        public Baton NextSegmentWith(ref int index, short Number, uint theflags, uint value)
        {
            return( null );
        }

        // object management
        public Baton FindStick(short Number1, short Number2)
        {
            return( null );
        }

        public int FindStick(Baton searchedBaton)
        {
            return( 0 );
        }

        public List<int> GetListOfRequiredNumOfMarkers()
        {
            return( null );
        }

        public void SetColor(Baton baton, System.Drawing.Color color)
        {
        }

        public void UpdateNamesFrom(CMarkers markers)
        {
            for (int i = 0; i < Count; i++)
                this[i].UpdateNamesFrom(markers);
            // The Reset notification tells bound views to reread the whole list, as every entry
            // may have changed.
            ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }
        /// <summary>
        /// Renumbers each stick from its marker names; sticks whose markers are no longer found get
        /// number zero.
        /// </summary>
        public void UpdateNumbersFrom(CMarkers markers)
        {
            for (int i = 0; i < Count; i++)
                this[i].UpdateNumbersFrom(markers);
            ListChanged(this, new ListChangedEventArgs(ListChangedType.Reset, 0));
        }

        static XmlDictionary getXmlDictionary()
        {
            return( null );
        }

        public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
        {
        }

        // Loading and Saving
        public bool LoadFromXml(byte[] xmlData, bool replaceExisting = false)
        {
            return( true );
        }

        public void LoadFromXml(string fileName)
        {

        }

        void loadFromXml( XmlReader a )
        {
        }

        // Saving
        public byte[] ToXmlBinary(XmlDictionary dictionary = null)
        {
            return( null );
        }

        public void SaveXml(string fileName)
        {
        }

        void saveToXml( XmlWriter a )
        {
        }

        // Sauvegarde / restauration
        public virtual void GetFrom(BinaryReader bReader)
        {

        }

        public virtual void GetFrom(CSagaFile stream, int numItems)
        {

        }

        #region Modified methods

        // Click everywhere except on a marker
        // we need to add the stick from the DlgProjet class to be able to use the UndoCommand
        // So the identification has to be filled befoe adding the stick
        // Definition: 1 - 0 => fix without sticks on the selected number
        //             x - 0 where x > 0 => fix on plate with sticks x on the selected number

        public void Add(IDocument thisDoc, short Number1, short Number2, System.Drawing.Color color)
        {
        }

        public void Add(IDocument thisDoc, short Number1, short Number2)
        {
        }

        /// <summary>
        /// Overloads taking CMarkers have no document to record an undo command in.
        /// </summary>
        public void Add(CMarkers markers, short Number1, short Number2, System.Drawing.Color color)
        {
        }

        public void Add(CMarkers markers, short Number1, short Number2)
        {
        }

        public void Remove(IDocument thisDoc, Baton baton)
        {
       }
        public void Remove(IDocument thisDoc, int[] indexes)
        {
        }

        public void Remove(List<Baton> batons)
        {
        }

        public void RemoveAll(IDocument thisDoc)
        {
        }

        public void SetColor(IDocument thisDoc, Baton baton, System.Drawing.Color color)
        {
        }
        #endregion
    }
}
