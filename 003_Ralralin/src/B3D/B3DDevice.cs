/*
 * Holds process-wide Direct3D 9 settings. The static constructor sets device creation to hardware
 * vertex processing and vertex buffer usage to none, and static properties return those values.
 */
using SlimDX.Direct3D9;

namespace Ralralin.B3D {
    public class B3DDevice {

        private static CreateFlags deviceCreateFlags;
        private static Usage vertexBufferUsage;

        public static SlimDX.Direct3D9.CreateFlags DeviceCreateFlags
        {
            get { return deviceCreateFlags; }
            set { }
        }

        public static SlimDX.Direct3D9.Usage VertexBufferUsage
        {
            get { return vertexBufferUsage; }
        }

        static B3DDevice() {
            deviceCreateFlags = CreateFlags.HardwareVertexProcessing;
            vertexBufferUsage = Usage.None;
        }
    }
}
