using System.Xml;
namespace VELDENOR
{
	/// <summary>
	/// Define a specific vector of double number.
	/// </summary>
	public class PointD : VectorD
	{
		/// <summary>
		/// Initialize a point in two dimension.
		/// </summary>
		/// <param name="X">X value</param>
		/// <param name="Y">Y value</param>
		public PointD( double X, double Y ) : base( 2 ) => ( this.X, this.Y ) = ( X, Y );

		/// <summary>
		/// Initialize a point in three dimension.
		/// </summary>
		/// <param name="X">X value</param>
		/// <param name="Y">Y value</param>
		/// <param name="Z">Z value</param>
		public PointD( double X, double Y, double Z ) : base( 3 )
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
		}

		/// <summary>
		/// Initialize a point in four dimension.
		/// </summary>
		/// <param name="X">X value</param>
		/// <param name="Y">Y value</param>
		/// <param name="Z">Z value</param>
		/// <param name="W">W value</param>
		public PointD( double X, double Y, double Z, double W ) : base( 4 )
		{
			this.X = X;
			this.Y = Y;
			this.Z = Z;
			this.W = W;
		}

		/// <summary>
		/// Retrieves the distance between two points.
		/// </summary>
		/// <param name="anotherPoint">The point we want to measure the distance to.</param>
		/// <returns>The distance between two points</returns>
		public double DistanceTo( PointD anotherPoint ) => ( this - anotherPoint ).Norm( 0 );

		/// <summary>
		/// Create a copy of this point.
		/// </summary>
		/// <returns>The copy of this point.</returns>
		public PointD Copy()
		{
			if( this.Dim == 2 )
				return new PointD( this.V[ 0 ], this.V[ 1 ] );
			if( this.Dim == 3 )
				return new PointD( this.V[ 0 ], this.V[ 1 ], this.V[ 2 ] );
			// Every dimension other than 2 or 3 is copied as four components.
			return new PointD( this.V[ 0 ], this.V[ 1 ], this.V[ 2 ], this.V[ 3 ] );
		}

		/// <summary>
		/// Read a point from a XML stream.
		/// </summary>
		/// <param name="reader">Xml reader.</param>
		/// <returns>Point read.</returns>
		public static PointD ReadFrom( XmlReader reader )
		{
			// The element text must parse as a list of doubles. Any count other than 2, 3 or 4
			// returns null instead of throwing.
			object o = reader.ReadElementContentAs( typeof( double[] ), null );
			double[] v = (double[]) o;
			switch( v.Length )
			{
				case 2:
					return new PointD( v[ 0 ], v[ 1 ] );
				case 3:
					return new PointD( v[ 0 ], v[ 1 ], v[ 2 ] );
				case 4:
					return new PointD( v[ 0 ], v[ 1 ], v[ 2 ], v[ 3 ] );
				default:
					return null;
			}
		}
	} // PointD class
}// VELDENOR namespace
