using System.Windows.Forms;
using System.Xml;
using Ralralin.DocClasses.AD_Classes;
using Ralralin.Utility_classes;

namespace Ralralin.DocClasses.Variable_Classes
{
    /// <summary>
    /// CForce: Variable calculante
    /// </summary>
    public class CForcePlateVar : CADDataVar
    {
        protected CForcePlate itsForcePlate;
        protected CADChannel firstChannel;

		/// <summary>
		/// the force plate number within a measurement acquisition that contains
		/// several samples.
		/// </summary>
		protected short nuPF;

        /// <summary>
        /// The x - y - z - axis
        /// </summary>
        protected short Axis;

        /// <summary>
        /// Axis numbers of the plate's vectors.
        /// </summary>
        protected const int kXAxis = 0, kYAxis = 1, kZAxis = 2;

        /// <summary>
        /// The document's plate of that number, or null.
        /// </summary>
        static CForcePlate FindFP(IDocument doc, short number)
        {
            return doc?.ForcePlates?.Find(fp => fp.GetNumberOfFP() == number);
        }

        /// <summary>
        /// If false: the value is computed relative to its Local coordinate system (i.e. relative to the object/model attached to the force plate
        /// if true: the value is computed relative to the global coordinate system
        /// </summary>
        protected bool inGlobalCoordSystem = false;

        /// <summary>
        /// Xml representation of a [CForcePlateVar]
        /// </summary>
        public const string XmlElem_CForcePlateVar = "CForcePlateVar";

        #region Copy & Test the same

        public override void Copy(CVariable aVariable)
        {
            base.Copy(aVariable);

            CForcePlateVar hisVar = aVariable as CForcePlateVar;
            if (hisVar == null)
                return;

            // The plate object is shared by reference, not cloned. The plate number, which the
            // variable is saved with, is copied with it.
            if (hisVar.itsForcePlate != null)
            {
                itsForcePlate = hisVar.itsForcePlate;
            }
            nuPF = hisVar.nuPF;
            Axis = hisVar.Axis;
            inGlobalCoordSystem = hisVar.inGlobalCoordSystem;
        }

        public override bool IsForcePlateVar()
        {
            return true;
        }
        #endregion Copy & Test the same		

        /// <summary>
        /// Definit la variable 
        /// </summary>
        public override void InitVar()
        {
            base.InitVar();
        }

        /// <summary>
        /// True when the plate's local flag equals the global flag. This throws if no plate is
        /// attached.
        /// </summary>
        public bool IsGlocalOrLocal()
        {
            return (itsForcePlate.inLocalCoordinateSystem == inGlobalCoordSystem);
        }

        #region SET & GET
        public void SetInGlocalAxis(bool global)
        {
            inGlobalCoordSystem = global;
        }

        public CForcePlate GetFP()
        {
            return itsForcePlate;
        }

        public short GetNumberOfFP()
        {
            return (short)itsForcePlate.GetNumberOfFP();
        }

        public void SetNumberOfFP(short numberOfFP)
        {
            // GetFP may return null here. GetFrom and LoadFromXml fall back to a new plate, but
            // this method does not. The number is kept, as the variable is saved with it.
            nuPF = numberOfFP;
            itsForcePlate = FindFP(document, numberOfFP);
        }


        public short GetAxis()
        {
            return Axis;
        }

        public void SetAxis(short anAxis)
        {
            Axis = anAxis;
        }

        #endregion SET & GET
        #region Manipulations sur les échantillons et la fréquence


        /// <summary>
        /// All time and sample conversions go to the attached plate, so each of them needs
        /// itsForcePlate to be set.
        /// </summary>
        public override int NbEc2Im()
        {
            return itsForcePlate.GetNumberOfSamples();
        }

        public override double dNbEc2Im()
        {
            return itsForcePlate.GetNumberOfSamples();
        }

        public override int NuEchIm(int Im)
        {
            return itsForcePlate.NuEchIm(Im);
        }


        public override int cTimEch(double temps)
        {
            return itsForcePlate.cTimEch(temps);
        }

        public override double cEchTim(double Ech)
        {
            return itsForcePlate.cEchTim(Ech);
        }


        public override double GetRate()
        {
            return itsForcePlate.GetForcePlateSampleRate();
        }

        #endregion Manipulations sur les échantillons et la fréquence

        /// <summary>
        /// Read from a binary stream
        /// </summary>
        /// <param name="stream"></param>
        public override void GetFrom(CSagaFile stream)
        {
            //read the variable lenght and test its value
            stream.Pos = 0;
            int lng  = stream.ReadInt((int)VarType.LENGHT__TYPE);
            int curPos = (int)stream.Pos;

            base.GetFrom(stream);


            /*read: itsForcePlateUnNameSize' + #9 +itsForcePlateUnName + #9 +
                    'nuPF' + #9 + nuPF + #9 +
                    'Axis' + #9 + 'x' + #9 + 'y' + #9 + 'z' + #9 +
                    'InGlocalAxis' + #9 + InGlocalAxis
            */
            curPos = (int)stream.Pos;

            nuPF = stream.ReadShort((int)VarType.FORCE_PLATE_INDEX_TYPE);
			// An unknown plate number still gets a plate object, so later calls never see null.
			itsForcePlate = FindFP(document, nuPF);
			if (itsForcePlate == null)
                itsForcePlate = new CForcePlate(this.document, nuPF);

            Axis = stream.ReadShort((int)VarType.AXIS_TYPE);
            // Binary stores 0 for global. XML, by contrast, treats non-zero as global, so the two
            // formats are inverted.
            inGlobalCoordSystem = stream.ReadInt((int)VarType.IN_G_LOCAL_AXES_TYPE) == 0;

            // If the trailing error marker is missing, the stream steps back 4 bytes.
            stream.ReadInt((int)CSagaFile.kERROR_TYPE);
            if (stream.LastError != 0)
                stream.Pos = ((int)stream.Pos) - 4;
        }

        #region XML-functions
        public static void CompleteDictionary(XmlDictionary dictionary)
        {
            CADDataVar.CompleteDictionary(dictionary);

            dictionary.AddKeys(new string[]
            {
                XmlElem_CForcePlateVar,

                VarType.FORCE_PLATE_INDEX_TYPE.ToString(),
                VarType.AXIS_TYPE.ToString(),
                VarType.IN_G_LOCAL_AXES_TYPE.ToString(),
            });
        }

        public override void LoadFromXml(XmlReader reader)
        {
            base.LoadFromXml(reader);
            reader.ReadToFollowing(XmlElem_CForcePlateVar);

            //read the private variables
            nuPF = XmlConvert.ToInt16(reader.GetAttribute(VarType.FORCE_PLATE_INDEX_TYPE.ToString()) ?? "0");
			itsForcePlate = FindFP(document, nuPF);
			if (itsForcePlate == null)
                itsForcePlate = new CForcePlate(document, nuPF);

            Axis                = XmlConvert.ToInt16(reader.GetAttribute(VarType.AXIS_TYPE.ToString()) ?? "0");
            inGlobalCoordSystem = XmlConvert.ToInt32(reader.GetAttribute(VarType.IN_G_LOCAL_AXES_TYPE.ToString()) ?? "0") != 0;
        }


        public override void PutTo(XmlWriter writer)
        {
            base.PutTo(writer);

            writer.WriteStartElement(XmlElem_CForcePlateVar);
            {
                writer.WriteAttributeString(VarType.FORCE_PLATE_INDEX_TYPE.ToString(), XmlConvert.ToString(nuPF));
                writer.WriteAttributeString(VarType.AXIS_TYPE.ToString(), XmlConvert.ToString(Axis));
                // XML writes 1 for global, the opposite of the binary encoding read in GetFrom.
                writer.WriteAttributeString(VarType.IN_G_LOCAL_AXES_TYPE.ToString(), inGlobalCoordSystem ? "1" : "0");
            }
            writer.WriteEndElement(); //XmlElem_CForcePlateVar
        }
        #endregion
    }
}
