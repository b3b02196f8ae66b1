using System;
using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// CMarkerVariable: Variable calculante
    /// </summary>
    public class CMarkerVariable : CVariable
    {
        /// <summary>
        /// Xml representation of a [CMarkerVariable]
        /// </summary>
        public const string XmlElem_CMarkerVariable = "CMarkerVariable";

        #region Copy & Test

        public override void Copy(CVariable aVariable)
        {
            base.Copy(aVariable);
        }

        public override bool IsMarkerVar()
        {
            return true;
        }

        #endregion Copy & Test

        /// <summary>
        /// Get the axis number of the marker with the adress "theName".
        /// </summary>
        /// <param name="theName"></param>
        /// <returns></returns>
        public virtual short GetMarkerNumber(String theName)
        {
            // Returns -1 when the document has no marker of that name; numbers count from 1 and
            // give the marker's slot in the 3D data.
            if (document == null || document.MarkersDef == null || string.IsNullOrEmpty(theName))
                return -1;
            int index = document.MarkersDef.GetIndexByName(theName);
            return index < 0 ? (short)-1 : (short)(index + 1);
        }

        /// <summary>
        /// 3D position of the marker number markerNum (from 1) at the sample index; false when the
        /// marker is missing there.
        /// </summary>
        protected bool GetPoint(int index, int markerNum, float[] p)
        {
            // An image outside the recording (a derivative at its ends) has no point.
            int im = cEchIm(index);
            if (document == null || document.Data3DPath == null || markerNum <= 0 || im < 0 || im >= document.Data3DPath.NbImages)
                return false;
            return document.Data3DPath.Get3DCoordinatesAtIm(im, markerNum - 1, p);
        }

        /// <summary>
        /// The rotation matrix (rows of the laboratory axes, columns of the segment's x, y, z) at the
        /// sample index.
        /// </summary>
        protected bool SegmentFrame(int index, int Marker1, int Marker2, int Marker3, out double[][] R)
        {
          R = null;
          float[] a = new float[3], b = new float[3];
          if (!GetSegment(index, Marker1, Marker2, a) || !GetSegment(index, Marker1, Marker3, b))
            return false;
          double[] x = { a[0], a[1], a[2] }, w = { b[0], b[1], b[2] };
          double[] z = { x[1] * w[2] - x[2] * w[1], x[2] * w[0] - x[0] * w[2], x[0] * w[1] - x[1] * w[0] };
          double nx = System.Math.Sqrt(x[0] * x[0] + x[1] * x[1] + x[2] * x[2]);
          double nz = System.Math.Sqrt(z[0] * z[0] + z[1] * z[1] + z[2] * z[2]);
          if (nx == 0.0 || nz == 0.0)
            return false;
          for (int k = 0; k < 3; k++)
          {
            x[k] /= nx;
            z[k] /= nz;
          }
          double[] y = { z[1] * x[2] - z[2] * x[1], z[2] * x[0] - z[0] * x[2], z[0] * x[1] - z[1] * x[0] };
          R = new double[3][];
          for (int r = 0; r < 3; r++)
            R[r] = new double[] { x[r], y[r], z[r] };
          return true;
        }

        /// <summary>
        /// Coordinate axis (0 x, 1 y, 2 z) of the marker at the sample index, or its speed or
        /// acceleration by central differences.
        /// </summary>
        protected bool GetCoordinate(int index, int markerNum, int axis, DerivationOrders deriv, out double value)
        {
            float[] p0 = new float[3], pm = new float[3], pp = new float[3];
            value = 0.0;
            double rate = GetRate();
            switch (deriv)
            {
                case DerivationOrders.kVitesse:
                    if (!GetPoint(index - 1, markerNum, pm) || !GetPoint(index + 1, markerNum, pp))
                        return false;
                    value = (pp[axis] - pm[axis]) * rate / 2.0;
                    return true;
                case DerivationOrders.kAccelere:
                    if (!GetPoint(index - 1, markerNum, pm) || !GetPoint(index, markerNum, p0) || !GetPoint(index + 1, markerNum, pp))
                        return false;
                    value = (pp[axis] - 2.0 * p0[axis] + pm[axis]) * rate * rate;
                    return true;
                default:
                    if (!GetPoint(index, markerNum, p0))
                        return false;
                    value = p0[axis];
                    return true;
            }
        }

        /// <summary>
        /// The vector from the marker from to the marker to at the sample index.
        /// </summary>
        protected bool GetSegment(int index, int from, int to, float[] V)
        {
            float[] a = new float[3], b = new float[3];
            if (!GetPoint(index, from, a) || !GetPoint(index, to, b))
                return false;
            for (int k = 0; k < 3; k++)
                V[k] = b[k] - a[k];
            return true;
        }

        /// <summary>
        /// read the variable from disk
        /// </summary>
        /// <param name="stream"></param>
        public override void GetFrom(CSagaFile stream)
        {
            int curPos = (int)stream.Pos;
            // Only the header and the trailing error marker are read. This class has no fields of
            // its own.
            int lng = stream.ReadInt((int)VarType.LENGHT__TYPE);

            base.GetFrom(stream);

            //read the private variables
            curPos = (int)stream.Pos;

            // If the marker is missing, the stream steps back 4 bytes.
            stream.ReadInt((int)CSagaFile.kERROR_TYPE);
            if (stream.LastError != 0)
                stream.Pos = ((int)stream.Pos) - 4;
        }

        #region XML-functions
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CVariable.CompleteDictionary(dictionary);

            dictionary.AddKeys(new string[]
            {
                XmlElem_CMarkerVariable
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            reader.ReadToFollowing(XmlElem_CMarkerVariable);
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            writer.WriteStartElement(XmlElem_CMarkerVariable);
            writer.WriteEndElement(); //XmlElem_CMarkerVariable
        }
        #endregion
    }
}
