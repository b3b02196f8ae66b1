/*
 * Constants for C3D files: parameter data type codes, processor type codes, and the fields of one
 * event record.
 */
namespace Ralralin.Document_Forms.ImportExport
{
    public struct C3DParamDataType
    {
        /// <summary>
        /// CHAR is -1 and the others are 1, 2 and 4, stored as sbyte so the negative code fits.
        /// </summary>
        public const sbyte CHAR = -1;
        public const sbyte BYTE = 1;
        public const sbyte INT16 = 2;
        public const sbyte REAL = 4;
    }

    public enum ProcessorType
    {
        PC = 1,
        DEC = 2,
        MIPS = 3,
    }

    public struct ViconEvent
    {
        public float time;
        public byte switche;
        public byte[] label;
    }
}
