namespace Ralralin.DB
{
    /// <summary>
    /// A stored 3D position in float precision; saved inside the row that owns it.
    /// </summary>
    public class FPoint3D
    {
        public FPoint3D()
        {
        }

        public FPoint3D(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }
    }
}
