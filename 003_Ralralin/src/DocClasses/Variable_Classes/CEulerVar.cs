using Ralralin.DocClasses.Markers_Classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// Base of the Euler variables: the segment of three markers of the document. The markers are
    /// kept by name; the editors read and set them as the document's markers.
    /// </summary>
    public abstract class CEulerVar : CMarkerVariable
    {
        public string Marker1Name, Marker2Name, Marker3Name;

        public Marker Marker1
        {
            get { return FindMarker(Marker1Name); }
            set { Marker1Name = value?.Name; }
        }

        public Marker Marker2
        {
            get { return FindMarker(Marker2Name); }
            set { Marker2Name = value?.Name; }
        }

        public Marker Marker3
        {
            get { return FindMarker(Marker3Name); }
            set { Marker3Name = value?.Name; }
        }

        private Marker FindMarker(string name)
        {
            return document?.MarkersDef?.GetMarker(name);
        }
    }
}
