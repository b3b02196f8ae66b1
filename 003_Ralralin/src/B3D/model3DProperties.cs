using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing;
using Ralralin.Utility_classes;
using VELDENOR;
using System.Xml;
using System.Globalization;
namespace Ralralin.B3D
{
    /// <summary>
    /// Properties describing the rendering of a particular 3D model
    /// </summary>
    public class Model3DProperties
    {
        private int model3DId;
        private string modelName;
        private string name;
        private string modelFilename;
        private string textureFilename;
        /// <summary>
        /// Built once from the enum at type load, so the list follows the declaration order of
        /// Model3DShapes and holds every member name.
        /// </summary>
        private static string[] shapeStrings = Enum.GetNames(typeof(Model3DShapes));
        private Model3DShapes shape;
        private Color color;
        /// <summary>
        /// Fixed at three slots in yaw, pitch, roll order. Yaw, Pitch and Roll index into it, so an
        /// array assigned through Angles must keep at least three elements.
        /// </summary>
        private float[] angles = new float[3];
        /// <summary>
        /// Three slots in x, y, z order, read and written by XOffset, YOffset and ZOffset. An array
        /// assigned through Offsets must keep at least three elements.
        /// </summary>
        private int[] offsets = new int[3];
        private float[] anglesRepos;
        private QuaternionD qrepos;
        private List<Model3DParts> distalModel3DParts = new List<Model3DParts>();
        private List<Model3DParts> proximalModel3DParts = new List<Model3DParts>();
        /// <summary>
        /// Parallel to distalModel3DParts: entry i belongs to the part at index i of that list. It
        /// stays null until assigned, and the lookups below allow for that.
        /// </summary>
        private List<VectorD> centerToDistals;
        private int axisOfLength;
        private int axisOfHeight;
        private int axisOfDepth;
        /// <summary>
        /// Parallel to proximalModel3DParts: entry i belongs to the part at index i of that list.
        /// It stays null until assigned.
        /// </summary>
        private List<VectorD> proximalsToCenter;
        private VectorD size;

        /// <summary>
        /// Name of the XML element holding a 3D model
        /// </summary>
        public static string XmlElm_Model3D = "Model3D";

        public Model3DProperties()
        {
        }

        /// <summary>A model shown under a name of its own (a sensor's) and known by its model name.</summary>
        public Model3DProperties(string name, string modelName)
        {
            this.name = name;
            this.modelName = modelName;
        }

        /// <summary>Name shown for the model; its model name unless given one.</summary>
        public string Name { get { return name ?? modelName; } set { name = value; } }
        /// <summary>The variable that reads the model's orientation.</summary>
        public object defaultVariable;

        /// <summary>
        /// Always returns null, so DistalModel3Ds and ProximalModel3Ds take their empty-list
        /// branch.
        /// </summary>
        public Model3Ds Body3D { get { return null; } }

        public int Model3DId { get { return model3DId; } set { model3DId = value; } }
        /// <summary>
        /// B3D assembly part
        /// </summary>
        public Model3DParts Model3DPart
        {
            // The part is kept only as its name string. Enum.Parse throws if modelName is null or
            // not a Model3DParts member name, for example after ModelName is set to free text.
            get { return (Model3DParts)Enum.Parse(typeof(Model3DParts), modelName); }
            set { modelName = value.ToString(); }
        }
        /// <summary>
        /// Name of the 3D model
        /// </summary>
        public string ModelName { get { return modelName; } set { modelName = value; } }
        /// <summary>
        /// Model's name with spaces so XML serailziaiton enum conversion is possible
        /// </summary>
        public string FriendlyModelName { get { return GetFriendlyModelName(Model3DPart); } }
        /// <summary>
        /// Base filename without the file extension
        /// </summary>
        public string BaseFilename { set { modelFilename = value + ".obj"; textureFilename = value + ".png"; } }
        /// <summary>
        /// Set directly or derived through BaseFilename. Whichever is assigned last wins.
        /// </summary>
        public string ModelFilename { get { return modelFilename; } set { modelFilename = value; } }
        public string TextureFilename { get { return textureFilename; } set { textureFilename = value; } }
        /// <summary>
        /// Returns the shared array itself, so a caller that changes an element changes it for
        /// every instance.
        /// </summary>
        public static string[] ShapeStrings { get { return shapeStrings; } private set { shapeStrings = value; } }
        /// <summary>
        /// Name of the shape used to draw the 3D model
        /// </summary>
        public string ShapeString { get { return shape.ToString(); } set { shape = (Model3DShapes)Enum.Parse(typeof(Model3DShapes), value); } }
        /// <summary>
        /// Shape used to draw the 3D model
        /// </summary>
        public Model3DShapes Shape { get { return shape; } set { shape = value; } }
        /// <summary>
        /// Color of the 3D model
        /// </summary>
        public Color Color { get { return color; } set { color = value; } }
        /// <summary>
        /// Angles (Yaw) describing the 3D models orientation
        /// </summary>
        public float Yaw { get { return angles[0]; } set { angles[0] = value; } }
        /// <summary>
        /// Angle (Pitch) describing the 3D Model's orientation
        /// </summary>
        public float Pitch { get { return angles[1]; } set { angles[1] = value; } }
        /// <summary>
        /// Roll angle describing the 3D Model's orientation
        /// </summary>
        public float Roll { get { return angles[2]; } set { angles[2] = value; } }
        /// <summary>
        /// Angle vector describing the 3D Model's orientation as yaw, pitch, roll
        /// </summary>
        public float[] Angles { get { return angles; } set { angles = value; } }
        /// <summary>
        /// Writes go into the shared offsets array. Replacing it through Offsets with a shorter
        /// array makes these accessors throw.
        /// </summary>
        public int XOffset { get { return offsets[0]; } set { offsets[0] = value; } }
        public int YOffset { get { return offsets[1]; } set { offsets[1] = value; } }
        public int ZOffset { get { return offsets[2]; } set { offsets[2] = value; } }
        /// <summary>
        /// Offsets for of the 3D model as x, y, z
        /// </summary>
        public int[] Offsets { get { return offsets; } set { offsets = value; } }
        /// <summary>
        /// Has no default and stays null until assigned.
        /// </summary>
        public float[] AnglesRepos { get { return anglesRepos; } set { anglesRepos = value; } }
        public QuaternionD Qrepos { get { return qrepos; } set { qrepos = value; } }
        /// <summary>
        /// Distal B3D assembly parts that are located distal to this part
        /// </summary>
        public List<Model3DParts> DistalModel3DParts {
            get {
                return distalModel3DParts;
            }
            set {
                distalModel3DParts = value;
            }
        }
        /// <summary>
        /// List of distal Model3D objects that are located distal to this part
        /// </summary>
        public List<Model3DProperties> DistalModel3Ds
        {
            get
            {
                Model3Ds body = Body3D;
                // Returns a new list on every call, so adding to it does not link a part. Change
                // DistalModel3DParts instead.
                return body == null ? new List<Model3DProperties>() : body.Where(IsDistal).ToList();
            }
        }
        /// <summary>
        /// Proximal B3D assembly parts that are located proximal to this part
        /// </summary>
        public List<Model3DParts> ProximalModel3DParts {
            get {
                return proximalModel3DParts;
            }
            set {
                proximalModel3DParts = value;
            }
        }
        /// <summary>
        /// List of proximal Model3D objects that are located proximal to this part
        /// </summary>
        public List<Model3DProperties> ProximalModel3Ds
        {
            get
            {
                Model3Ds body = Body3D;
                // Returns a new list on every call. Only ProximalModel3DParts defines the links.
                return body == null ? new List<Model3DProperties>() : body.Where(IsProximal).ToList();
            }
        }
        /// <summary>
        /// Lists of centers from the joint of this part to each of the
        /// distal joints
        /// </summary>
        public List<VectorD> CenterToDistals { get { return centerToDistals; } set { centerToDistals = value; } }
        /// <summary>
        /// Axis that will be used to draw the length of the pod between its joints
        /// </summary>
        public int AxisOfLength { get { return axisOfLength; } set { axisOfLength = value; } }
        /// <summary>
        /// Axis that will be used to draw the height of the pod between its joints
        /// </summary>
        public int AxisOfHeight { get { return axisOfHeight; } set { axisOfHeight = value; } }
        /// <summary>
        /// Axis that will be used to draw the depth of the pod between its joints
        /// </summary>
        public int AxisOfDepth { get { return axisOfDepth; } set { axisOfDepth = value; } }
        /// <summary>
        /// Gets center to distal joint for given distal Model3DPart
        /// </summary>
        /// <param name="distalPart">Distal B3D assembly part</param>
        /// <returns>Vector of distances from this part's center to the distal joint
        /// for given distal B3D assembly part</returns>
        public VectorD GetCenterToDistalDist(Model3DParts distalPart)
        {
            // Returns null when the part is not linked, when centerToDistals is unset, or when
            // that list is shorter than the parts list. If a part is listed twice, IndexOf uses
            // its first position.
            int index = DistalModel3DParts.IndexOf(distalPart);
            return index >= 0 && centerToDistals != null && index < centerToDistals.Count ? centerToDistals[index] : null;
        }
        /// <summary>
        /// Gets proximal joint to center of the part for given proximal Model3DPart
        /// </summary>
        /// <param name="proxiPart">Proximal B3D assembly part</param>
        /// <returns>Vector of distances from the proximal joint to this part's center
        /// for give proximalPart</returns>
        public VectorD GetProximalsToCenterDist(Model3DParts proxiPart)
        {
            // Same rules as GetCenterToDistalDist: null for an unlinked part, an unset list, or an
            // index past the end of the vector list.
            int index = ProximalModel3DParts.IndexOf(proxiPart);
            return index >= 0 && proximalsToCenter != null && index < proximalsToCenter.Count ? proximalsToCenter[index] : null;
        }
        /// <summary>
        /// Lists of proximals to this part's center for each of the proximal joints
        /// </summary>
        public List<VectorD> ProximalsToCenter { get { return proximalsToCenter; } set { proximalsToCenter = value; } }
        /// <summary>
        /// Size of the 3D pod
        /// </summary>
        public VectorD Size { get { return size; } set { size = value; } }

        /// <summary>
        /// Get friendly model name without spaces
        /// Code added so 3D model will open for all body parts in addition to segments
        /// </summary>
        public static string GetFriendlyModelName(Model3DParts Model3DPart)
        {
            string modelName;
            switch (Model3DPart)
            {
                case Model3DParts.HipPelvis:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("HipPelvis");
                    break;
                case Model3DParts.Thorax:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("Thorax");
                    break;
                case Model3DParts.LeftUpperArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftUpperArm");
                    break;
                case Model3DParts.RightUpperArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightUpperArm");
                    break;
                case Model3DParts.LeftForeArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftForeArm");
                    break;
                case Model3DParts.RightForeArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightForeArm");
                    break;
                case Model3DParts.LeftHand:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftHand");
                    break;
                case Model3DParts.RightHand:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightHand");
                    break;
                case Model3DParts.Head:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("Head");
                    break;
                case Model3DParts.LeftThigh:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftThigh");
                    break;
                case Model3DParts.RightThigh:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightThigh");
                    break;
                case Model3DParts.LeftShank:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftShank");
                    break;
                case Model3DParts.RightShank:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightShank");
                    break;
                case Model3DParts.LeftFoot:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftFoot");
                    break;
                case Model3DParts.RightFoot:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightFoot");
                    break;
                case Model3DParts.PelvisThorax:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("HipPelvis");
                    break;
                case Model3DParts.ThoraxHead:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("Thorax");
                    break;
                case Model3DParts.LeftShoulderUpperArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftUpperArm");
                    break;
                case Model3DParts.RightShoulderUpperArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightUpperArm");
                    break;
                case Model3DParts.LeftElbowForeArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftForeArm");
                    break;
                case Model3DParts.RightElbowForeArm:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightForeArm");
                    break;
                case Model3DParts.LeftWristHand:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftHand");
                    break;
                case Model3DParts.RightWristHand:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightHand");
                    break;
                case Model3DParts.LeftHipThigh:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftThigh");
                    break;
                case Model3DParts.RightHipThigh:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightThigh");
                    break;
                case Model3DParts.LeftKneeShank:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftShank");
                    break;
                case Model3DParts.RightKneeShank:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightShank");
                    break;
                case Model3DParts.RightAnkleFoot:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("RightFoot");
                    break;
                case Model3DParts.LeftAnkleFoot:
                    modelName = Ralralin.Utility_classes.MessageUtilities.GetString("LeftFoot");
                    break;
                // Any member not listed gives an empty string. InitStandardPath then yields ".obj"
                // and ".png" with no base name.
                default:
                    modelName = "";
                    break;
            }
            return modelName;
        }

        /// <summary>
        /// Initializes the file names based on the standard naming structure
        /// given in the 3DModels folder
        /// </summary>
        /// <returns>this for chaining</returns>
        public Model3DProperties InitStandardPath()
        {
            // Overwrites both ModelFilename and TextureFilename. The name comes through
            // MessageUtilities, so it may change with the display language.
            BaseFilename = FriendlyModelName;
            return this;
        }
        #region Load and Save Settings

        /// <summary>
        /// Returns null and reads nothing when the reader is not on a Model3D start element.
        /// Callers must handle null.
        /// </summary>
        public static Model3DProperties LoadFrom(XmlReader reader)
        {
            // IsStartElement may advance the reader past whitespace and other non-content nodes
            // before it checks the name.
            if (reader.IsStartElement(XmlElm_Model3D))
            {
                Model3DProperties model3D = new Model3DProperties();
                model3D.ReadFrom(reader);
                return model3D;
            }
            return null;
        }

        /// <summary>
        /// Reads one entry from the element the reader is on, as PutTo writes it.
        /// </summary>
        public void GetFrom(XmlReader reader)
        {
            ReadFrom(reader);
        }

        private void ReadFrom(XmlReader reader)
        {
            model3DId = int.Parse(reader.GetAttribute("Id"), CultureInfo.InvariantCulture);
            modelName = reader.GetAttribute("Name");
            modelFilename = reader.GetAttribute("Model");
            textureFilename = reader.GetAttribute("Texture");
            ShapeString = reader.GetAttribute("Shape");
            color = Color.FromArgb(int.Parse(reader.GetAttribute("Color"), CultureInfo.InvariantCulture));
            angles = ReadNumbers(reader.GetAttribute("Angles"), float.Parse);
            offsets = ReadNumbers(reader.GetAttribute("Offsets"), int.Parse);
            anglesRepos = ReadNumbers(reader.GetAttribute("AnglesRepos"), float.Parse);
            double[] q = ReadNumbers(reader.GetAttribute("Qrepos"), double.Parse);
            qrepos = q == null ? null : new QuaternionD(q);
            distalModel3DParts = ReadParts(reader.GetAttribute("Distals"));
            proximalModel3DParts = ReadParts(reader.GetAttribute("Proximals"));
            centerToDistals = ReadVectors(reader.GetAttribute("CenterToDistals"));
            proximalsToCenter = ReadVectors(reader.GetAttribute("ProximalsToCenter"));
            int[] axes = ReadNumbers(reader.GetAttribute("Axes"), int.Parse);
            axisOfLength = axes[0];
            axisOfHeight = axes[1];
            axisOfDepth = axes[2];
            double[] sizes = ReadNumbers(reader.GetAttribute("Size"), double.Parse);
            size = sizes == null ? null : new VectorD(null, sizes);
        }

        public void PutTo(XmlWriter writer)
        {
            writer.WriteStartElement(XmlElm_Model3DEntry);
            writer.WriteAttributeString("Id", model3DId.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("Name", modelName);
            writer.WriteAttributeString("Model", modelFilename);
            writer.WriteAttributeString("Texture", textureFilename);
            writer.WriteAttributeString("Shape", ShapeString);
            writer.WriteAttributeString("Color", color.ToArgb().ToString(CultureInfo.InvariantCulture));
            WriteNumbers(writer, "Angles", angles);
            WriteNumbers(writer, "Offsets", offsets);
            WriteNumbers(writer, "AnglesRepos", anglesRepos);
            WriteNumbers(writer, "Qrepos", qrepos == null ? null : (double[])qrepos);
            writer.WriteAttributeString("Distals", string.Join(",", distalModel3DParts));
            writer.WriteAttributeString("Proximals", string.Join(",", proximalModel3DParts));
            WriteVectors(writer, "CenterToDistals", centerToDistals);
            WriteVectors(writer, "ProximalsToCenter", proximalsToCenter);
            WriteNumbers(writer, "Axes", new[] { axisOfLength, axisOfHeight, axisOfDepth });
            WriteNumbers(writer, "Size", size == null ? null : (double[])size);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Name of the XML element holding one entry of a Model3Ds list
        /// </summary>
        public static string XmlElm_Model3DEntry = "Model3DProperties";

        private static void WriteNumbers<T>(XmlWriter writer, string name, T[] values) where T : IFormattable
        {
            if (values != null)
                writer.WriteAttributeString(name, string.Join(" ", values.Select(v => v.ToString(typeof(T) == typeof(int) ? null : "R", CultureInfo.InvariantCulture))));
        }

        private static T[] ReadNumbers<T>(string text, Func<string, IFormatProvider, T> parse)
        {
            return text?.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(t => parse(t, CultureInfo.InvariantCulture)).ToArray();
        }

        private static void WriteVectors(XmlWriter writer, string name, List<VectorD> vectors)
        {
            if (vectors != null)
                writer.WriteAttributeString(name, string.Join(";", vectors.Select(v => string.Join(" ", ((double[])v).Select(d => d.ToString("R", CultureInfo.InvariantCulture))))));
        }

        private static List<VectorD> ReadVectors(string text)
        {
            return text?.Split(';').Select(t => new VectorD(null, ReadNumbers(t, double.Parse))).ToList();
        }

        private static List<Model3DParts> ReadParts(string text)
        {
            return text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(t => (Model3DParts)Enum.Parse(typeof(Model3DParts), t)).ToList();
        }
        #endregion

        private bool IsDistal(Model3DProperties model3D)
        {
            // Goes through Model3DPart, so it throws if the other model's name does not parse as a
            // Model3DParts member.
            return DistalModel3DParts.Contains(model3D.Model3DPart);
        }

        private bool IsProximal(Model3DProperties model3D)
        {
            return ProximalModel3DParts.Contains(model3D.Model3DPart);
        }
    }

    /// <summary>
    /// Args for model angles changed events
    /// </summary>
    public class Model3DAngleChangedEventArgs : EventArgs
    {
        public float Yaw;
        public float Pitch;
        public float Roll;
        public Model3DParts Model3DPart;
        /// <summary>
        /// If no part is passed, the event reports LeftFoot.
        /// </summary>
        public Model3DAngleChangedEventArgs(float yaw, float pitch, float roll, Model3DParts model3DPart = Model3DParts.LeftFoot)
        {
            Yaw = yaw;
            Pitch = pitch;
            Roll = roll;
            Model3DPart = model3DPart;
        }
    }  
    
    /// <summary>
    /// Args for model offsets changed events
    /// </summary>
    public class Model3DOffsetChangedEventArgs : EventArgs
    {
        public int XOffset;
        public int YOffset;
        public int ZOffset;
        public Model3DParts Model3DPart;
        /// <summary>
        /// If no part is passed, the event reports LeftFoot.
        /// </summary>
        public Model3DOffsetChangedEventArgs(int xOffset, int yOffset, int zOffset, Model3DParts model3DPart = Model3DParts.LeftFoot)
        {
            XOffset = xOffset;
            YOffset = yOffset;
            ZOffset = zOffset;
            Model3DPart = model3DPart;
        }
    }
}
