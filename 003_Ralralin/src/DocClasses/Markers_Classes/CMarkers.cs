using System;
using System.Linq;
using System.IO;
using System.Xml;
using System.Drawing;
using Ralralin.Utility_classes;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.DocClasses.Markers_Classes
{
    /// <summary>
    /// An instance of class Marker contains information for each marker corresponding 
    /// to one index in the BindingList of markers. Ex : BL[1] gives us access to 
    /// Marker 1, BL[2] to marker 2 and so forth. In real experiment, there are often 
    /// skipped numbers in the sequence of markers, hence we need this information 
    /// to be sotred explicitly to a marker. A marker has other useful and more visible features :
    ///    - color          (for ex: saga code 32 = 1100)
    ///    - visible or not (saga code 64 = 1000)
    ///    - ...
    /// </summary>
    public partial class Marker
    {
        /// <summary>
        /// Element name for one marker in XML; renaming it stops existing files from being read.
        /// </summary>
        public const string XmlElem_Marker = "Marker";
        public const int LocationStart = 0;
        public const int LocationEnd = 1;

        #region Variables
        // Variables
        /// <summary>
        /// Marker number in Motion file (0)
        /// </summary>
        short number;

        /// <summary>
        /// Marker's index in the binding list of a document
        /// </summary>
        int index;

        /// <summary>
        /// Marker's name in the binding list of a document
        /// </summary>
        string name;

        /// <summary>
        /// Shorter Marker's name (specifier excluded)
        /// </summary>
        string shortName;

        /// <summary>
        /// TRUE if Marker visible, false else... (1)
        /// </summary>
        bool visible;

        /// <summary>
        /// Marker's color (2)
        /// </summary>
        Color color;

        /// <summary>
        /// radius needed for pseudo 3D 
        /// </summary>
        float fMarkerRadius;

        /// <summary>
        /// Backing field for Changed: it marks this marker's data as edited.
        /// </summary>
        bool bChangedIsChanged;

        /// <summary>
        /// Selection state kept per marker and included in the object's own state.
        /// </summary>
        bool bSelected;

        /// <summary>
        /// Backing field for RaysVisible: it decides whether rays from this marker to the cameras
        /// are drawn.
        /// </summary>
        bool bRaysVisible;

        /// <summary>
        /// if this marker can be interpolated or not
        /// </summary>
        bool interpolable;
        #endregion

        #region Constructors

        /// <summary>
        /// Create a new Marker with some defaults values 
        /// </summary>
        public Marker()
        {
        }

        /// <summary>
        /// Create a new Marker with provided values
        /// </summary>
        /// <param name="num">num of the marker</param>
        /// <param name="nom">name of the marker</param>
        public Marker(short num, string nom)
        {
            number = num;
            name = nom;
            shortName = nom;
            visible = true;
            color = Color.Red;
            fMarkerRadius = 3f;
            interpolable = true;
        }
        /// <summary>
        /// Create a new marker, that is a copy of the passed Marker
        /// </summary>
        /// <param name="marker"></param>
        public Marker(Marker marker)
        {
            Copy(marker);
        }
        /// <summary>
        /// Create a new empty named marker (Marker #index)
        /// </summary>
        /// <param name="index">Index is 0 based</param>
        public Marker(int index)
        {
            this.index = index;
            number = (short)(index + 1);
            name = "M" + number;
            shortName = name;
            visible = true;
            color = Color.Red;
            fMarkerRadius = 3f;
            interpolable = true;
        }

        #endregion

        #region Generic Functions

        /// <summary>
        /// Crée une instance d'un nouveau Marker identique à l'instance.
        /// </summary>
        /// <returns>Le Marker</returns>
        public virtual Marker Copy()
        {
            return new Marker(this);
        }

        /// <summary>
        /// Copy d'un Marker dans un Marker existant.
        /// </summary>
        /// <param name="srcMarker">Marker à copier</param>
        public void Copy(Marker srcMarker)
        {
            number = srcMarker.number;
            index = srcMarker.index;
            name = srcMarker.name;
            shortName = srcMarker.shortName;
            visible = srcMarker.visible;
            color = srcMarker.color;
            fMarkerRadius = srcMarker.fMarkerRadius;
            bChangedIsChanged = srcMarker.bChangedIsChanged;
            bSelected = srcMarker.bSelected;
            bRaysVisible = srcMarker.bRaysVisible;
            interpolable = srcMarker.interpolable;
        }

        /// <summary>
        /// Compare this Marker to the passed marker
        /// </summary>
        /// <param name="mrk"></param>
        /// <returns></returns>
        public bool Equals(Marker mrk)
        {
            return mrk != null && mrk.number == number && mrk.name == name && mrk.shortName == shortName
                && mrk.visible == visible && mrk.color.ToArgb() == color.ToArgb() && mrk.fMarkerRadius == fMarkerRadius
                && mrk.interpolable == interpolable;
        }

        /// <summary>
        /// Returns a string representation of a Marker
        /// </summary>
        /// <returns>the string</returns>
        public override string ToString()
        {
            return name;
        }
        /// <summary>
        /// Returns the string representation of the Property that must be used to serialize on non XmlReader.
        /// format XML
        /// </summary>
        /// <returns></returns>
        public static string GetNameProperty()
        {
            return "Name";
        }
        #endregion

        #region gets & sets accessor functions

        /// <summary>
        /// Get the marker's name
        /// </summary>
        public string Name
        {
            // Returns the full name, which can differ from ShortName.
            get { return name; }
            // Sets only the full name. ShortName is left as it is, and no check against other
            // markers' names happens here.
            set { name = value; }
        }

        /// <summary>
        /// Shorter Marker's name (specifier excluded)
        /// </summary>
        /// <summary>
        /// The name shown for the marker.
        /// </summary>
        public string Text
        {
            get { return name; }
            set { name = value; }
        }

        public string ShortName
        {
            get { return shortName; }
            // Set on its own; nothing here keeps it in step with Name.
            set { shortName = value; }
        }

        /// <summary>
        /// Get the marker number
        /// </summary>
        public short Number
        {
            // The number in the motion file, which may skip values, so it need not match Index.
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Get the marker index in the binding list
        /// </summary>
        public int Index
        {
            // Position in the binding list, kept separately from Number because numbering in a
            // recording can have gaps.
            get { return index; }
            set { index = value; }
        }

        /// <summary>
        /// The coordinates last collected for the marker (see CollectCoordinates).
        /// </summary>
        public CCoor3DVar Coordinates { get; set; }

        /// <summary>
        /// The marker's x, y and z at every frame of the document's 3D data (NaN where the marker is
        /// missing), at the document's frame rate; kept as Coordinates.
        /// </summary>
        public CCoor3DVar CollectCoordinates(IDocument workingDoc)
        {
            var axes = CollectAxes(workingDoc);
            Coordinates = new CCoor3DVarOrg(axes[0], axes[1], axes[2], workingDoc.VideoFrameRate) { MarkerName = Name, Document = workingDoc };
            return Coordinates;
        }

        public CDoubleVar CollectXCoordinates(IDocument workingDoc) => new CDoubleVarOrg(CollectAxes(workingDoc)[0], workingDoc.VideoFrameRate);
        public CDoubleVar CollectYCoordinates(IDocument workingDoc) => new CDoubleVarOrg(CollectAxes(workingDoc)[1], workingDoc.VideoFrameRate);
        public CDoubleVar CollectZCoordinates(IDocument workingDoc) => new CDoubleVarOrg(CollectAxes(workingDoc)[2], workingDoc.VideoFrameRate);

        private double[][] CollectAxes(IDocument workingDoc)
        {
            var data = workingDoc?.Data3DPath;
            int n = data?.NbImages ?? 0;
            var axes = new[] { new double[n], new double[n], new double[n] };
            var p = new float[3];
            for (int i = 0; i < n; i++)
            {
                bool found = data.Get3DCoordinatesAtIm(i, index, p);
                for (int axis = 0; axis < 3; axis++)
                    axes[axis][i] = found ? p[axis] : double.NaN;
            }
            return axes;
        }

        /// <summary>
        /// Get the marker visible property
        /// </summary>
        public bool MarkerVisible
        {
            // Shares the visible field with Visible, so writing either property changes both.
            get { return visible; }
            set { visible = value; }
        }
        /// <summary>
        /// Compatibility function
        /// </summary>
        public bool Visible
        {
            // Kept alongside MarkerVisible for callers that use this name; both read and write the
            // same field.
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Get the color of the marker
        /// </summary>
        public Color Color
        {
            get { return this.color; }
            set { this.color = value; }
        }

        /// <summary>
        /// Radius used to draw the marker in pseudo 3D.
        /// </summary>
        public float Radius
        {
            get { return fMarkerRadius; }
            set { fMarkerRadius = value; }
        }

        /// <summary>
        /// flags that marker data is edited
        /// </summary>
        public bool Changed
        {
            // Reads and writes the same flag as the field bChangedIsChanged.
            get { return bChangedIsChanged; }
            set { bChangedIsChanged = value; }
        }

        /// <summary>
        /// Indicates if graphical rays going from the marker to the 
        /// cameras need to be displayed
        /// </summary>
        public bool RaysVisible
        {
            get { return bRaysVisible; }
            set { bRaysVisible = value; }
        }
        /// <summary>
        /// Gets or sets the Interpolable flag indicating if this marker can be interpolated
        /// or not
        /// </summary>
        public bool Interpolable
        {
            // When false, this marker is meant to be left out of interpolation.
            get { return this.interpolable; }
            set { this.interpolable = value; }
        }
        #endregion

        #region Xml serialization definitions

        /// <summary>
        /// static function implementation of the ICStructXmlSerializable interface.
        /// Complete the given XmlDictionary with additive custom data
        /// </summary>
        /// <param name="dictionary">a definition System.Xml.XmlDictionary </param>
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            dictionary.AddKeys(new string[] { XmlElem_Marker, "Number", "Name", "ShortName", "Visible", "Color", "Radius", "Interpolable" });
        }

        /// <summary>
        /// Bootstraps a Marker from an XmlReader
        /// </summary>
        /// <param name="reader">the XmlReader to use </param>
        /// <returns>a new Marker object</returns>
        public static Marker GetFrom(XmlReader reader)
        {
            if (!reader.ReadToFollowing(XmlElem_Marker))
                return null;
            Marker m = new Marker(XmlConvert.ToInt16(reader.GetAttribute("Number")), reader.GetAttribute("Name"));
            m.shortName = reader.GetAttribute("ShortName") ?? m.name;
            m.visible = XmlConvert.ToBoolean(reader.GetAttribute("Visible") ?? "true");
            m.color = Color.FromArgb(XmlConvert.ToInt32(reader.GetAttribute("Color") ?? "0"));
            m.fMarkerRadius = XmlConvert.ToSingle(reader.GetAttribute("Radius") ?? "3");
            m.interpolable = XmlConvert.ToBoolean(reader.GetAttribute("Interpolable") ?? "true");
            return m;
        }

        /// <summary>
        /// serializes a Marker into the given XmlWriter
        /// </summary>
        /// <param name="writer">the writer instance to use</param>
        public virtual void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_Marker);
            writer.WriteAttributeString("Number", XmlConvert.ToString(number));
            writer.WriteAttributeString("Name", name ?? "");
            writer.WriteAttributeString("ShortName", shortName ?? "");
            writer.WriteAttributeString("Visible", XmlConvert.ToString(visible));
            writer.WriteAttributeString("Color", XmlConvert.ToString(color.ToArgb()));
            writer.WriteAttributeString("Radius", XmlConvert.ToString(fMarkerRadius));
            writer.WriteAttributeString("Interpolable", XmlConvert.ToString(interpolable));
            writer.WriteEndElement();
        }
        #endregion

        #region Binary serialization

        /// <summary>
        /// The version argument selects how the binary record is read, so it must match the version
        /// of the data being read.
        /// </summary>
        public void GetFrom(BinaryReader bReader, int version)
        {
            number = bReader.ReadInt16();
            name = bReader.ReadString();
            shortName = bReader.ReadString();
            visible = bReader.ReadBoolean();
            color = Color.FromArgb(bReader.ReadInt32());
            fMarkerRadius = bReader.ReadSingle();
            interpolable = version < 2 || bReader.ReadBoolean();
        }

        #endregion
    }

    /// <summary>
    /// An CMarkers instance is a binding list of markers (Marker classes instances).
    /// </summary>
    public partial class CMarkers : BindingList<Marker>
    {
        /// <summary>
        /// Element name for the whole marker list in XML; files already saved depend on it.
        /// </summary>
        public const string XmlElem_Markers = "Markers";

        /// <summary>
        /// One dictionary shared by every CMarkers instance, since it is static rather than per
        /// list.
        /// </summary>
        private static XmlDictionary xmlDictionary;

        #region Miscellaneous variables
        /// <summary>
        /// Valeurs possibles : exclude, include.
        /// </summary>
        // Indique que la liste des marqueurs contient des marqueurs que l'on ne veut pas dans la liste.
        bool markersListExcluded;

        /// <summary>
        /// Cached array of marker names, built by BuildMarkerNamesList.
        /// </summary>
        string[] strMarkerNames;
        #endregion

        #region Constructs & copy
        /// <summary>
        /// Starts with no markers.
        /// </summary>
        public CMarkers()
        {
        }

        /// <summary>
        /// copy this Markers into a new object
        /// </summary>
        /// <returns>the copy</returns>
        public CMarkers Copy()
        {
            CMarkers markers = new CMarkers();
            foreach (Marker m in this)
                markers.Add(m.Copy());
            return markers;
        }
        #endregion

        #region markers visibility functions


        /// <summary>
        /// Allows to set all markers visibility to visible or invisible
        /// </summary>
        public bool AllMarkersVisible
        {
            // Write-only property: it sets visibility for every marker and cannot be read back.
            set
            {
                SetAllVisibility(value);
            }
        }
        /// <summary>
        /// Same as AllMarkersVisible
        /// </summary>
        public bool AllVisible
        {
            // Write-only, with the same intent as AllMarkersVisible.
            set
            {
                SetAllVisibility(value);
            }
        }

        /// <summary>
        /// Allows to set all markers interpolability to true or false
        /// </summary>
        public bool AllInterpolable
        {
            // Write-only: it sets the interpolable flag for every marker.
            set
            {
                ForEach(m => m.Interpolable = value);
            }
        }

        /// <summary>
        /// Indicates if the marker with the passed index is
        /// visible or not
        /// </summary>
        /// <param name="index">the marker index</param>
        /// <returns>true if visible false else</returns>
        public bool IsVisible(int index)
        {
            return base[index].Visible;
        }

        /// <summary>
        /// allows to set marker with index index to visible or invisible
        /// </summary>
        /// <param name="index">index of the marker to set visibility to</param>
        /// <param name="visible">marker visibility</param>
        public void SetVisible(int index, bool visible)
        {
            base[index].Visible = visible;
        }

        /// <summary>
        /// For a given visible marker index, sets in invisible. If marker is inivisble
        /// sets it to visible
        /// </summary>
        /// <param name="index">of the marker to modify</param>
        /// <returns>the new visibility value of the marker</returns>
        public bool InvertVisibility(int index)
        {
            base[index].Visible = !base[index].Visible;
            return base[index].Visible;
        }

        /// <summary>
        /// allows to set all markers visibility in the markers array to visible or invisible
        /// </summary>
        /// <param name="visible">the desired visibility</param>
        public void SetAllVisibility(bool visible)
        {
            ForEach(m => m.Visible = visible);
        }
        #endregion

        #region add

        /// <summary>
        /// Create and Add N markers (Marker #0, ... Marker #N-1) that wasn't created before at the
        /// indexes (0 .. N-1).
        /// </summary>
        /// <param name="n"></param>
        public void AddN(int n)
        {
            for (int i = 0; i < n; i++)
                AddOne(Count);
        }


        /// <summary>
        /// Adds one new marker if doesn't exist with the passed number.
        /// </summary>
        /// <param name="num">Number of marker to add</param>
        public void AddUpTo(int num)
        {
            while (Count < num)
                AddOne(Count);
        }
        /// <summary>
        /// ensures that all markers from 0 to n-1 exists
        /// </summary>
        /// <param name="markCount">is the number of markers to create</param>
        public void UpdateCountTo(int markCount)
        {
            AddUpTo(markCount);
            PurgeAfter(markCount - 1);
        }

        /// <summary>
        /// Replaces the actual marker array by the one passed as input
        /// </summary>
        public void ReplaceMarkers(CMarkers markers, int markersNbWanted = 0)
        {
            Clear();
            foreach (Marker m in markers)
                Add(m.Copy());
            if (markersNbWanted > 0)
                UpdateCountTo(markersNbWanted);
        }

        /// <summary>
        /// add one new marker to the passed index position
        /// </summary>
        /// <param name="index"></param>
        public void AddOne(int index)
        {
            Add(new Marker(index));
        }

        /// <summary>
        /// Add a named marker to this markers array
        /// </summary>
        /// <param name="name">the name of the marker to add</param>
        public void AddNamedMarker(string name)
        {
            Marker m = new Marker(Count);
            ValidName(ref name);
            m.Name = name;
            m.ShortName = name;
            Add(m);
        }
        #endregion

        #region Accessors
        /// <summary>
        /// Returns the marker at the specified index.
        /// </summary>
        public new Marker this[int index]
        {
            // This indexer hides the base one with new, so code that holds the list as
            // BindingList<Marker> or Collection<Marker> uses the base indexer instead.
            get
            {
                return base[index];
            }
            // Assigning through this indexer goes through the same hiding rule: it is used only
            // when the static type is CMarkers.
            set
            {
                base[index] = value;
            }
        }

        /// <summary>
        /// Gets the marker with the desired number.
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public Marker GetMarkerByNumber(int number)
        {
            return Find(m => m.Number == number);
        }

        /// <summary>
        /// Compares two markers and returns the first identic marker
        /// In this default implementation, the comparison is done using the Marker.Equals method
        /// Markers are considered equal if they have the same name string EXCEPT for the chars 
        /// given in stringEndToExclude that will be removed from each string to make the comparison
        /// </summary>
        /// <param name="marker">the marker to compare</param>
        /// <returns>the identical marker if found or null if not found</returns>
        public Marker FindEqual(Marker marker)
        {
            return Find(m => m.Equals(marker));
        }

        /// <summary>
        /// Get a marker from its index. Auto create FALSE may be used to look for existence of the desired
        /// marker.
        /// </summary>
        public Marker GetMarker(int num, bool autoCreate)
        {
            Marker m = GetMarkerByNumber(num);
            if (m == null && autoCreate)
            {
                m = new Marker((short)num, "M" + num) { Index = Count };
                Add(m);
            }
            return m;
        }

        /// <summary>
        /// gets a marker with the name 'markerName' or returns null of the search failed
        /// </summary>
        /// <param name="markerName">the name of the marker to retrieve</param>
        /// <returns>the marker</returns>
        public Marker GetMarker(string markerName)
        {
            return Find(m => m.Name == markerName);
        }
        /// <summary>
        /// Get the marker name for the passed marker index
        /// </summary>
        /// <param name="index">index of the marker</param>
        /// <returns>the marker name</returns>
        public string GetName(int index)
        {
            return index >= 0 && index < Count ? base[index].Name : null;
        }

        /// <summary>
        /// Get the ShortMarkerNameAttribute value for the passed marker index
        /// </summary>
        /// <param name="index">index of the marker</param>
        /// <returns>the marker short name</returns>
        public string GetName1(int index)
        {
            return GetName(index - 1);
        }

        /// <summary>
        /// Gets the index of the marker with the given name
        /// </summary>
        /// <param name="theName">the name</param>
        /// <returns>the index</returns>
        /// <remarks>the search is a simple equality test</remarks>
        public int GetIndexByName(string theName)
        {
            return FindIndex(m => m.Name == theName);
        }

        /// <summary>
        /// Gets the index of the marker with the given short name
        /// </summary>
        /// <param name="shortName">the name</param>
        /// <returns>the index or -1 if not found</returns>
        public int GetIndexByShortName(string shortName)
        {
            return FindIndex(m => m.ShortName == shortName);
        }
        /// <summary>
        /// Gets the number of the marker with the given name
        /// </summary>
        /// <param name="theName">the name</param>
        /// <returns>the number or 0 if not found</returns>
        public int GetNumberByName(string theName)
        {
            Marker m = Find(x => x.Name == theName);
            return m != null ? m.Number : -1;
        }
        /// <summary>
        /// Gets the number of the marker with the given short name
        /// </summary>
        /// <param name="shortName">the name</param>
        /// <returns>the number or 0 if not found</returns>
        public int GetNumberByShortName(string shortName)
        {
            Marker m = Find(x => x.ShortName == shortName);
            return m != null ? m.Number : -1;
        }
        #endregion

        #region functions

        /// <summary>
        /// Make this object become a copy of a CMarkers object passed in input
        /// </summary>
        /// <param name="backupMarkers">the markers object to make this object become</param>
        public void Restorefrom(CMarkers backupMarkers)
        {
            ReplaceMarkers(backupMarkers);
        }

        /// <summary>
        /// builds the string representation of the markers names list
        /// </summary>
        public void BuildMarkerNamesList()
        {
            strMarkerNames = new string[Count];
            for (int i = 0; i < Count; i++)
                strMarkerNames[i] = base[i].Name;
        }

        /// <summary>
        ///  Returns an array containing the affiliated marker names.
        /// </summary>
        public string[] GetMarkerNamesList()
        {
            BuildMarkerNamesList();
            return strMarkerNames;
        }

        /// <summary>
        /// is the document edited?
        /// </summary>
        /// <returns> true if edited else false</returns>
        public bool IsEdited()
        {
            return Exists(m => m.Changed);
        }
        /// <summary>
        /// Set the document edited flag
        /// </summary>
        /// <param name="edited">true if edited</param>
        public void SetEdited(bool edited)
        {
            ForEach(m => m.Changed = edited);
        }
        /// <summary>
        /// purges markers after marker index with their channels
        /// </summary>
        /// <param name="index">index of the marker to purge this array after</param>
        public void PurgeAfter(int index)
        {
            while (Count > index + 1)
                RemoveAt(Count - 1);
        }

        /// <summary>
        /// gets a marker's color
        /// </summary>
        /// <param name="index">the marker index</param>
        /// <returns>the color</returns>
        public Color GetColor(int index)
        {
            return index >= 0 && index < Count ? base[index].Color : Color.Empty;
        }
        /// <summary>
        /// Set the color for a marker
        /// </summary>
        /// <param name="index">the index of the marker</param>
        /// <param name="aColor">the desired color</param>
        public void SetColor(int index, Color aColor)
        {
            base[index].Color = aColor;
        }

        /// <summary>
        /// Allows to set the color of a marker
        /// </summary>
        /// <param name="marker">The marker to get color from</param>
        /// <param name="aColor">The new color</param>
        public void SetColor(Marker marker, Color aColor)
        {
            marker.Color = aColor;
        }

        /// <summary>
        /// Checks if a new name is valid, that is we verify if we are not trying to set the same name 
        /// to two different markers
        /// </summary>
        /// <param name="newName">the name to verify (new name)</param>
        public void ValidName(ref string newName)
        {
            // A name already used gets the first free suffix: "Knee" becomes "Knee_1".
            string baseName = newName;
            int n = 0;
            while (GetIndexByName(newName) >= 0)
                newName = baseName + "_" + (++n);
        }

        /// <summary>
        /// Set the name of the marker number #index
        /// </summary>
        /// <param name="index">index of the marker</param>
        /// <param name="newName">the desired new name of the marker</param>
        public void SetName(int index, string newName)
        {
            base[index].Name = newName;
            base[index].Changed = true;
        }
        /// <summary>
        /// Set the name of the marker number and the short name
        /// </summary>
        /// <param name="index">index of the marker</param>
        /// <param name="newName">the desired new name of the marker</param>
        public void SetName(int index, string newName, int length)
        {
            SetName(index, newName.Length > length ? newName.Substring(0, length) : newName);
        }

        /// <summary>
        /// resolves the number of the markers using the short name if possible otherwise 
        /// using the full name
        /// </summary>
        /// <param name="markers">the source markers array that will be used as a reference</param>
        public void ResolveShortNamesWith(CMarkers markers)
        {
            foreach (Marker m in this)
            {
                Marker other = markers.GetMarker(m.Name);
                if (other != null)
                    m.ShortName = other.ShortName;
            }
        }

        #endregion


        #region Xml serialization definitions

        /// <summary>
        /// static function implementation of the ICStructXmlSerializable interface.
        /// Returns the Xml definition for a CMarkers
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
            dictionary.AddKeys(new string[] { XmlElem_Markers });
            Marker.CompleteDictionary(dictionary);
        }

        /// <summary>
        /// static function implementation of the ICStructXmlSerializable interface.
        /// Load a structure from a Byte array
        /// </summary>
        /// <param name="xmlData">a binary representation of Xml data</param>
        /// <param name="replaceExisting">(default=false). If true, the existing TList items are removed before readding new ones</param>
        /// <returns>true if the function succeeds</returns>
        public bool LoadFromXml(byte[] xmlData, bool replaceExisting = false)
        {
            if (xmlDictionary == null)
                xmlDictionary = CreateXmlDictionary();
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(xmlData, 0, xmlData.Length, xmlDictionary, XmlDictionaryReaderQuotas.Max))
            {
                if (CBaseXML.GetXmlElemName(reader) != XmlElem_Markers)
                    return false;
                if (replaceExisting)
                    Clear();
                ReadMarkers(reader);
            }
            return true;
        }

        /// <summary>
        /// load from xml file
        /// </summary>
        /// <param name="fileName">name of the file to read from, has to be an xml file</param>
        public void LoadFromXml(string fileName)
        {
            if (!File.Exists(fileName))
                return;
            using (XmlReader reader = XmlReader.Create(fileName))
            {
                if (!reader.ReadToFollowing(XmlElem_Markers))
                    return;
                Clear();
                ReadMarkers(reader);
            }
        }

        /// <summary>
        /// Reads marker elements from the reader's current position, so the caller must place the
        /// reader first.
        /// </summary>
        private void ReadMarkers(XmlReader reader)
        {
            if (reader.IsEmptyElement)
                return;
            using (XmlReader sub = reader.ReadSubtree())
            {
                sub.Read();
                Marker m;
                while ((m = Marker.GetFrom(sub)) != null)
                {
                    m.Index = Count;
                    Add(m);
                }
            }
        }

        /// <summary>
        /// Serialized the document markers data into a Binary serialized array
        /// </summary>
        /// <param name="dictionary">an optional dictionary is XmlReader/XmlWriter where 
        /// all needed tags and simpleDataTypes already are defined. If null value, then a 
        /// default dictionary will be created</param>
        /// <returns>a Binary character string containing the documnet markers data</returns>
        public byte[] ToXmlBinary(XmlDictionary dictionary = null)
        {
            if (dictionary == null)
            {
                if (xmlDictionary == null)
                    xmlDictionary = CreateXmlDictionary();
                dictionary = xmlDictionary;
            }
            MemoryStream xmlStream = new MemoryStream();
            using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(xmlStream, dictionary))
                WriteMarkers(writer);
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
                WriteMarkers(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes each marker through the writer the caller supplies; the caller owns that writer.
        /// </summary>
        private void WriteMarkers(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElem_Markers);
            foreach (Marker m in this)
                m.PutTo(writer);
            writer.WriteEndElement();
        }
        #endregion

        #region Binary serialization services

        /// <summary>
        /// The version argument selects how the binary data is read and must match the data's
        /// version.
        /// </summary>
        public virtual void GetFrom(BinaryReader bReader, int version)
        {
            Clear();
            int n = bReader.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                Marker m = new Marker(i);
                m.GetFrom(bReader, version);
                m.Index = i;
                Add(m);
            }
        }

        /// <summary>
        /// numItems gives how many marker records to read from the capture file.
        /// </summary>
        public virtual void GetFrom(CSagaFile stream, int numItems)
        {
            Clear();
            for (int i = 0; i < numItems; i++)
            {
                Marker m = new Marker(i);
                m.GetFrom(stream.Reader, 1);
                m.Index = i;
                Add(m);
            }
        }

        #endregion

        /// <summary>
        /// Takes the document as well as the marker, which sets it apart from the other SetColor
        /// overloads.
        /// </summary>
        public void SetColor(IDocument thisDoc, Marker marker, Color color)
        {
            UndoCmd_MarkerChangeColor cmd = new UndoCmd_MarkerChangeColor(this, marker, color);
            cmd.Do();
            (thisDoc as CDocument)?.UndoMan.AddUndoCommand(cmd);
        }

    }

    /// <summary>
    /// Cette classe permet d'effectuer le changement d'un marqueur en appuyant sur ctrl-z (et convevrsement, le remplacement 
    /// du marqueur le ctrl-y ).
    /// le constructeur prends les paramètres : Marker modifiedMarker, IDocument c'est à dire le marqueur à modifier ainsi 
    /// que le document suseptible d'être modifié.
    /// La méthode getText permet de stocker les modifs dans le fond de pile du ctrl-z. la méthode Do, Undo, Redo sont 
    /// les méthodes "internes" dont la définition est celle empruntée à un fondamental. 
    /// Chacune d'entre elles réalise le changement de marqueur.
    /// </summary>
    public class UndoCmd_MarkerChange : UndoCommand
    {
        /// <summary>
        /// Document affected by this marker change.
        /// </summary>
        IDocument thisDoc;
        /// <summary>
        /// State used to put the marker back on Undo.
        /// </summary>
        Marker originalMarker;
        // Modified marker (the one that substitutes at the end of the string command)
        Marker modifiedMarker;
        /// <summary>
        /// List position of the marker to replace; it must stay valid between Do, Undo and Redo.
        /// </summary>
        int modifiedMarkerIndex;
        /// <summary>
        /// Which marker parameter this command changes.
        /// </summary>
        MarkerParam paramToModify;

        /// <summary>
        /// The original marker is passed in and the document is kept, so Undo and Redo can swap
        /// marker states in that document.
        /// </summary>
        public UndoCmd_MarkerChange(Marker originalMarker, IDocument thisDoc, int modifiedMarkerIndex, MarkerParam markerParam)
        {
            this.originalMarker = originalMarker.Copy();
            this.thisDoc = thisDoc;
            this.modifiedMarkerIndex = modifiedMarkerIndex;
            paramToModify = markerParam;
            modifiedMarker = thisDoc.MarkersDef[modifiedMarkerIndex].Copy();
        }

        public override string GetText()
        {
            return "Marker " + paramToModify;
        }

        public override void Do()
        {
            Apply(modifiedMarker);
        }


        public override void Undo()
        {
            Apply(originalMarker);
        }

        public override void Redo()
        {
            Apply(modifiedMarker);
        }

        /// <summary>
        /// Puts the changed parameter of the given state into the document's marker.
        /// </summary>
        void Apply(Marker state)
        {
            Marker m = thisDoc.MarkersDef[modifiedMarkerIndex];
            switch (paramToModify)
            {
                case MarkerParam.Number: m.Number = state.Number; break;
                case MarkerParam.Name: m.Name = state.Name; break;
                case MarkerParam.ShortName: m.ShortName = state.ShortName; break;
                case MarkerParam.MarkerVisible:
                case MarkerParam.Visible: m.Visible = state.Visible; break;
                case MarkerParam.Color: m.Color = state.Color; break;
                case MarkerParam.Radius: m.Radius = state.Radius; break;
                case MarkerParam.Interpolable: m.Interpolable = state.Interpolable; break;
                default: m.Copy(state); break;
            }
            thisDoc.BroadcastDocChanged(kDocChgReasons.AllDataChanged, m);
        }

    }

    /// <summary>
    /// Gère l'annulation du changement d'une couleur d'un marqueur.
    /// </summary>
    public class UndoCmd_MarkerChangeColor : UndoCommand
    {
        /// <summary>
        /// Marker list in which the color is changed.
        /// </summary>
        CMarkers markers;
        Marker marker;
        /// <summary>
        /// Color applied by Do and by Redo.
        /// </summary>
        Color newColor;
        /// <summary>
        /// Color put back by Undo.
        /// </summary>
        Color oldColor;

        /// <summary>
        /// Only the new color is passed in; the color to restore is held in oldColor.
        /// </summary>
        public UndoCmd_MarkerChangeColor(CMarkers markers, Marker marker, Color newColor)
        {
            this.markers = markers;
            this.marker = marker;
            this.newColor = newColor;
            oldColor = marker.Color;
        }

        public override void Do()
        {
            markers.SetColor(marker, newColor);
        }

        public override void Undo()
        {
            markers.SetColor(marker, oldColor);
        }

        public override void Redo()
        {
            markers.SetColor(marker, newColor);
        }

        public override string GetText()
        {
            return "Marker color";
        }
    }

    /// <summary>
    /// Marker2DRenameInfo permet de rendre les plans depuis la dernière sauvegarde du fichier de clips. Lors de la sauvegarde 
    /// d'un fichier de clips cet objet est réalisé pour chacuns des markers renommés ce qui rend possible le renommage des markers 
    /// dans les plans chargés à partir de ce fichier de clip. (voir fonction CMarkers::Restorefrom).
    /// </summary>
    public class Marker2DRenameInfo
    {
        /// <summary>
        /// Identifier fields for one renamed marker, with their names kept as they appear in the
        /// code.
        /// </summary>
        public int nuvoie;
        public int Im;
        public int index;
        /// <summary>
        /// The number before the rename, used to find the marker in plans loaded from a clip file.
        /// </summary>
        public int oldNumber;
        /// <summary>
        /// The number after the rename, written in place of oldNumber.
        /// </summary>
        public int newNumber;

        /// <summary>
        /// Only three of the five fields are passed here; oldNumber and newNumber are assigned
        /// after construction.
        /// </summary>
        public Marker2DRenameInfo(int nuvoie, int Im, int index)
        {
            this.nuvoie = nuvoie;
            this.Im = Im;
            this.index = index;
        }

        public Marker2DRenameInfo Clone()
        {
            return (Marker2DRenameInfo)MemberwiseClone();
        }
    }
}
