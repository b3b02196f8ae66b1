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
            // Returns -1 when no axis configuration is attached.
            if (axesConfiguration != null)
                return axesConfiguration.GetMarkerNumber(theName);
            return -1;
        }

        /// <summary>
        /// read the variable from disk
        /// </summary>
        /// <param name="stream"></param>
        public override void GetFrom(CSagaFile stream)
        {
            //redefine the lenght header
            stream.Pos = 0;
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
            {
                // Restores the saved stream position when a marker is present.
                int curPos = reader.GetIntAttribute(VarType.MARKER_AXIS_CONFIGURATION_TYPE);
                if (curPos != (int)XmlStreamMarkerType.Null)
                    stream.Pos = curPos;
            }
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            writer.WriteStartElement(XmlElem_CMarkerVariable);
            {
                // Saves the stream position, which LoadFromXml reads back as a marker.
                writer.WriteAttributeWithMarker(VarType.MARKER_AXIS_CONFIGURATION_TYPE, stream.Pos);
            }
            writer.WriteEndElement(); //XmlElem_CMarkerVariable
        }
        #endregion
    }
}
