// Stands in for IDS uEye's .NET SDK (uEye.Types, uEye.Defines): the image format description and the
// idle state the program names. No uEye camera is found here.
namespace uEye.Types
{
    public struct ImageFormatInfo
    {
        public int FormatID;
        public string FormatName;
        public int Width;
        public int Height;
    }
}

namespace uEye.Defines
{
    public enum IdleState { None = 0, Wait = 1 }
}
