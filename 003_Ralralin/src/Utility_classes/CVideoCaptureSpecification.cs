using System.Drawing;
using System.IO;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// How a video was captured: its image size and frame rate, and the camera's name (from version 10 on).
    /// </summary>
    public class CVideoCaptureSpecification
    {
        public Size Dim;
        public float FrameRate;
        public string CameraName = "";

        public void GetFrom(BinaryReader reader, int version)
        {
            Dim = new Size(reader.ReadInt32(), reader.ReadInt32());
            FrameRate = reader.ReadSingle();
            if (version >= 10)
                CameraName = reader.ReadString();
        }

        public void PutTo(BinaryWriter writer)
        {
            writer.Write(Dim.Width);
            writer.Write(Dim.Height);
            writer.Write(FrameRate);
            writer.Write(CameraName ?? "");
        }
    }
}
