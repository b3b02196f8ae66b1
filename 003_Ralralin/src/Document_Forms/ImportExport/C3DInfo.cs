/*
 * Holds what is read from a C3D file: the header's scale, frequencies, frame range, analog layout
 * and events, each parameter's name, element type, dimensions and byte positions, and the identity
 * of the software that wrote the file. These classes only carry values; they read and check
 * nothing, so whatever fills them sets every field.
 */
namespace Ralralin.Document_Forms.ImportExport
{
    public class C3D_HeaderInfo
    {

        public float scaleFactor;

        public float videoFreq;

        public ushort firstIm;

        public ushort lastIm;

        public ushort nbADMeasuresByFrame;

        public ushort ADto3DFreqRatio;

        public ushort nbADChannels;

        public short nbPts;

        public short maxInterpolGap;

        public short startRecordNum;

        public short startLabAndRangeRec;

        public short numTimeEvents;

        public ViconEvent[] eventTab;

        public bool dataAreFloats;

        public sbyte processorType;

        /// <summary>
        /// The image count is stored apart from firstIm and lastIm, and nothing here keeps it in
        /// step with them.
        /// </summary>
        private int nbIm;

        public int NbIm
        {
            get
            {
                return nbIm;
            }
            set
            {
                nbIm = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public C3D_HeaderInfo()
        {
        }
    }

    public class C3DParamInfo
    {
        /// <summary>
        /// Each value is the number of bytes an element takes, as C3D stores it; -1 marks
        /// characters, one byte each.
        /// </summary>
        public enum ElemType
        {

            Char = -1,

            Byte = 1,

            Short = 2,

            Real = 4
        }

        public string paramName;

        public string paramDescription;

        public short elemLength;

        public short nbParamDim;

        public byte[] paramDims;

        public int paramDimIdx;

        public int paramDataIdx;

        public int startParamIdx;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return paramName;
        }
    }

    public struct MANUFACTURER_PARAMS
    {
        public string Company;

        public string Software;

        public string Version;

        public bool IsVicon
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }
    }
}
