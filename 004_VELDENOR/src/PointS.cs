using System;
using System.Xml;

namespace VELDENOR
{
    /// <summary>
    /// Représentation d'un point en coordonnées 2D, 3D ou 4D.
    /// </summary>
    /// <example>
    /// <code>
    ///     PointS p1 = new PointS(1,2,4);
    ///     PointS p2 = new PointS(0,0,0);
    ///     Console.WriteLine("Le vecteur p2 - p1 est egal à :\n {0}",(VectorS)p2-(VectorS)p1);
    /// </code>
    /// </example>
    public class PointS : VectorS
    {
        /// <summary>
        /// Constructeur d'un point 2D
        /// </summary>
        /// <param name="X">Valeur de l'ordonnée X</param>
        /// <param name="Y">Valeur de l'ordonnée Y</param>
        public PointS(float X, float Y) : base(2)
        {
            this.X = X;
            this.Y = Y;
        }

        /// <summary>
        /// Constructeur d'un point 3D
        /// </summary>
        /// <param name="X">Valeur de l'ordonnée X</param>
        /// <param name="Y">Valeur de l'ordonnée Y</param>
        /// <param name="Z">Valeur de l'ordonnée Z</param>
        public PointS(float X, float Y, float Z) : base(3)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="X">Valeur de l'ordonnée X</param>
        /// <param name="Y">Valeur de l'ordonnée Y</param>
        /// <param name="Z">Valeur de l'ordonnée Z</param>
        /// <param name="W">Valeur de l'ordonnée W</param>
        public PointS(float X, float Y, float Z, float W) : base(4)
        {
            this.X = X;
            this.Y = Y;
            this.Z = Z;
            this.W = W;
        }

        /// <summary>
        /// distance du second point
        /// </summary>
        /// <param name="anotherPoint"></param>
        /// <returns>la distance du point initial au second point</returns>
        public float DistanceTo(PointS anotherPoint)
        {
            // The difference and Norm come from VectorS, so both points should have the same
            // dimension.
            var resultVect = this - anotherPoint;
            return resultVect.Norm();
        }

        /// <summary>
        /// Création d'une copie du point
        /// </summary>
        /// <returns>Une copie du point</returns>
        public PointS Copy()
        {
            // Any dimension other than 2 or 3 is copied as 4D, so the copy needs at least four
            // components.
            if (Dim == 2)
                return new PointS(V[0], V[1]);
            if (Dim == 3)
                return new PointS(V[0], V[1], V[2]);
            return new PointS(V[0], V[1], V[2], V[3]);
        }

        /// <summary>
        /// Lecture des coordonnées X,Y,Z
        /// </summary>
        /// <param name="reader">fichier XML de lecture</param>
        /// <returns>Un nouveau point</returns>
        public static PointS ReadFrom(XmlReader reader)
        {
            // This reads the element's content as a float array. Lengths other than 2 to 4 give
            // null, and the caller has to check for it.
            var mat = (float[]) reader.ReadElementContentAs(typeof(float[]), null);
            switch (mat.Length)
            {
                case 2:
                    return new PointS(mat[0], mat[1]);
                case 3:
                    return new PointS(mat[0], mat[1], mat[2]);
                case 4:
                    return new PointS(mat[0], mat[1], mat[2], mat[3]);
                default:
                    return null;
            }
        }
    }
}
