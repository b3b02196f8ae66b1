using System;
namespace VELDENOR
{
	/// <summary>
	/// Quaternion holder for double type.
	/// </summary>
	public class QuaternionD : VectorD
	{
		#region Constructor
		/// <summary>
		/// Define an empty quaternion.
		/// </summary>
		public QuaternionD() : base( 4 )
		{ }

		/// <summary>
		/// Define a quaternion caracterized by his dimension and his all same coefficient.
		/// </summary>
		/// <param name="v">Value for each coefficients.</param>
		public QuaternionD( double v ) : base( 4, v )
		{ }

		/// <summary>
		/// Define a quaternion caracterized by his dimension.
		/// </summary>
		/// <param name="q">Quaternion vector.</param>
		public QuaternionD( double[] q ) : base( q )
		{ }

		/// <summary>
		/// Define a quaternion caracterized by his coordinate.
		/// </summary>
		/// <param name="q0">Scalar part of the quaternion.</param>
		/// <param name="qv">Vector part of the quaternion.</param>
		public QuaternionD( double q0, double[] qv ) : base( 4 )
		{
			// qv must hold at least three values; anything past index 2 is ignored.
			this.V[ 0 ] = q0;
			this.V[ 1 ] = qv[ 0 ];
			this.V[ 2 ] = qv[ 1 ];
			this.V[ 3 ] = qv[ 2 ];
		}

		/// <summary>
		/// Defines a quaternion with equivalent values to the specified orientation vector
		/// and rotation angle.
		/// </summary>
		/// <param name="v">Orientation vector to convert.</param>
		/// <param name="angle">Angle of rotation.</param>
		public QuaternionD( double[] v, double angle ) : base( 4 )
		{
			// The axis is used as given; only a unit-length v gives a unit quaternion.
			this.V[ 0 ] = Math.Cos( angle / 2 );
			double sin = Math.Sin( angle / 2 );
			this.V[ 1 ] = v[ 0 ] * sin;
			this.V[ 2 ] = v[ 1 ] * sin;
			this.V[ 3 ] = v[ 2 ] * sin;
		}

		/// <summary>
		/// Define a quaternion caracterized by his coordinates.
		/// </summary>
		/// <param name="q0">First coefficient.</param>
		/// <param name="q1">Second coefficient.</param>
		/// <param name="q2">Third coefficient.</param>
		/// <param name="q3">Fourth coefficient.</param>
		public QuaternionD( double q0, double q1, double q2, double q3 ) : base( 4 )
		{
			this.V[ 0 ] = q0;
			this.V[ 1 ] = q1;
			this.V[ 2 ] = q2;
			this.V[ 3 ] = q3;
		}

		/// <summary>
		/// Define a quaternion from three Euler angles in radians.
		/// </summary>
		/// <param name="phi">Angle of rotation around X</param>
		/// <param name="theta">Angle of rotation around Y</param>
		/// <param name="psi">Angle of rotation around Z</param>
		public QuaternionD( double phi, double theta, double psi ) : base( 4 )
		{
			// Intermediates
			double   C1   = Math.Cos( phi / 2 );
			double   S1   = Math.Sin( phi / 2 );
			double   C2   = Math.Cos( theta / 2 );
			double   S2   = Math.Sin( theta / 2 );
			double   C3   = Math.Cos( psi / 2 );
			double   S3   = Math.Sin( psi / 2 );
			// r0 <- w
			this.V[ 0 ] = C1 * C2 * C3 + S1 * S2 * S3; // C1C2C3 + S1S2S3
						  // r1 <- x
			this.V[ 1 ] = S1 * C2 * C3 - C1 * S2 * S3; // S1C2C3 - C1S2S3
						  // r2 <- y
			this.V[ 2 ] = C1 * S2 * C3 + S1 * C2 * S3; // C1S2C3 + S1C2S3
						  // r3 <- z
			this.V[ 3 ] = C1 * C2 * S3 - S1 * S2 * C3; // C1C2S3 - S1S2C3
		}
		#endregion
		#region methods
		/// <summary>
		/// Create a copy of this quaternion.
		/// </summary>
		/// <returns>Copy of this quaternion.</returns>
		public QuaternionD Copy()
		{
			QuaternionD q = new QuaternionD();
			for ( int i = 0; i < 4; i++ )
				q[ i ] = this.V[ i ];
			return q;
		}

		#region proprieties
		/// <summary>
		/// Identity quaternion.
		/// </summary>
		/// <returns>Return identity quaternion.</returns>
		public static QuaternionD Identity => new QuaternionD( 1, 0, 0, 0 );

		/// <summary>
		/// Get or set the X axe.
		/// </summary>
		public override double X
		{
			get => this.V[ 1 ];
			set => this.V[ 1 ] = value;
		}

		/// <summary>
		/// Get or set the Y axe.
		/// </summary>
		public override double Y
		{
			get => this.V[ 2 ];
			set => this.V[ 2 ] = value;
		}

		/// <summary>
		/// Get or set the Z axe.
		/// </summary>
		public override double Z
		{
			get => this.V[ 3 ];
			set => this.V[ 3 ] = value;
		}

		/// <summary>
		/// Get or set the Scalar axe.
		/// </summary>
		public override double W
		{
			get => this.V[ 0 ];
			set => this.V[ 0 ] = value;
		}

		/// <summary>
		/// Gets a quaternion that is the result of taking the conjugate of the current instance.
		/// </summary>
		public QuaternionD Conjugate => new QuaternionD( this.V[ 0 ], -this.V[ 1 ], -this.V[ 2 ], -this.V[ 3 ] );

		/// <summary>
		/// Display the inverse of a quaternion
		/// </summary>
		public QuaternionD Inverse
		{
			get
			{
				QuaternionD q = this.Conjugate;
				// The conjugate has the same squared norm as the original. A zero quaternion gives
				// n = 0, and the division fills the result with NaN.
				double n = q[ 0 ] * q[ 0 ] + q[ 1 ] * q[ 1 ] + q[ 2 ] * q[ 2 ] + q[ 3 ] * q[ 3 ];
				q[ 0 ] /= n;
				q[ 1 ] /= n;
				q[ 2 ] /= n;
				q[ 3 ] /= n;
				return q;
			}
		}
		#endregion proprietes

		/// <summary>
		/// Convert a quaternion into a matrix multiplication.
		/// </summary>
		/// <returns>Return the representative matrix.</returns>
		public MatrixD ToMatrix()
		{
			MatrixD m = new MatrixD( 3, 3 );
			m.QuaternionToRotatMatrix( this );
			return m;
		}

		/// <summary>
		/// Rotation matrix in the row-vector form (M12 = 2(xy + wz)), the transpose of ToMatrix();
		/// a DCM read back by the M11..M33 formulas of the pose estimators.
		/// </summary>
		/// <returns>3x3 rotation matrix.</returns>
		public MatrixD ToRotationMatrix()
		{
			MatrixD m = this.ToMatrix();
			m.Transpose();
			return m;
		}

		/// <summary>
		/// Conjugate of the quaternion: W kept, X, Y and Z negated.
		/// </summary>
		/// <returns>New conjugate quaternion.</returns>
		public QuaternionD ConjugateWZ() => this.Conjugate;

		/// <summary>
		/// Normalizes the current quaternion to unit length, in place.
		/// </summary>
		public void SetNormalized() => this.Normalize();

		/// <summary>
		/// Quaternion of a rotation of angle (radians) about an axis.
		/// </summary>
		/// <param name="angle">Angle of rotation in radians.</param>
		/// <param name="axis">Axis of rotation, normalized here.</param>
		/// <returns>Unit quaternion of the rotation.</returns>
		public static QuaternionD AngleAxisRad( double angle, VectorD axis ) => new QuaternionD( axis.GetNormalized(), angle );

		/// <summary>
		/// Defining quaternion with Euler angle in degrees.
		/// </summary>
		/// <param name="phi">Angle of rotation around X in degrees.</param>
		/// <param name="theta">Angle of rotation around Y in degrees.</param>
		/// <param name="psi">Angle of rotation around Z in degrees.</param>
		/// <returns>Define a quaternion from three Euler angles in degrees.</returns>
		public static QuaternionD FromEulerDg( double phi, double theta, double psi )
		{
			return new QuaternionD( phi * Math.PI / 180.0, theta * Math.PI / 180.0, psi * Math.PI / 180.0 );
		}

		/// <summary>
		/// Convert current quaternion to Euler angle in radians.
		/// </summary>
		/// <param name="roll">Angle of rotation around X</param>
		/// <param name="pitch">Angle of rotation around Y</param>
		/// <param name="yaw">Angle of rotation around Z</param>
		/// <param name="sequence">Euler sequences to compile the Euler angle.</param>
		/// <param name="extrinsic">Boolean for only implementing sequences available with
		/// only one element from x, y or z in quaternion arguments (natif sequence)</param>
		public void ToEuler( out double roll, out double pitch, out double yaw,
							 EulerSequences sequence = EulerSequences.XYZ, bool extrinsic = false )
		{
			// Every sequence except natif takes the general path below; natif falls through to the
			// fixed formulas after the return.
			if( sequence != EulerSequences.natif )
			{
				int i = EulerSequence.I( sequence );
				int j = EulerSequence.J( sequence );
				int k = EulerSequence.K( sequence );
				// i != k marks the six Tait-Bryan orders such as XYZ; the six proper orders such
				// as ZYZ repeat their first axis.
				bool singular = i != k;
				// Proper orders (ZYZ...) take the remaining axis as k for the parity and d.
				if( !singular )
					k = 6 - i - j;
				// Coefficent of parity
				int odd = ( ( i - j ) * ( j - k ) * ( k - i ) ) / 2;
				double a, b, c, d;
				if( singular )
				{
					// For Tait-Bryan orders the components are mixed so the same half-angle
					// formulas as the proper orders apply; pitch is shifted back by Pi/2 at the
					// end.
					a = this.V[ 0 ] - this.V[ j ];
					b = this.V[ i ] + this.V[ k ] * odd;
					c = this.V[ j ] + this.V[ 0 ];
					d = this.V[ k ] * odd - this.V[ i ];
				}
				else
				{
					a = this.V[ 0 ];
					b = this.V[ i ];
					c = this.V[ j ];
					d = this.V[ k ] * odd;
				}
				double a2 = a * a, b2 = b * b, c2 = c * c, d2 = d * d;
				// Dividing by the sum of squares means the quaternion need not be unit length. If
				// a, b, c and d are all zero the ratio is NaN and every angle comes out NaN.
				double theta2 = Math.Acos( 2 * ( a2 + b2 ) / ( a2 + b2 + c2 + d2 ) - 1 );
				double epsilon = 1e-7;
				// Within 1e-7 of 0 or Pi the first and third angles cannot be separated, so the
				// first is set to 0 and the whole turn goes into the third.
				bool deff0 = Math.Abs( theta2 ) >= epsilon,
						deffpi = Math.Abs( theta2 - Math.PI ) >= epsilon;
				bool firstAngle = deff0 && deffpi;
				// Find a first angle
				double ang1 = 0;
				// Initalize secondAngle
				double ang2 = 0;
				// Define the angle of first and third rotated-axis
				double angleXZ1 = Math.Atan2( b, a );
				double angleXZ2 = Math.Atan2( d, c );
				// If we find a first angle
				if( firstAngle )
				{
					// Theta2 != 0 && Theta2 != Pi => regular position
					ang1 = angleXZ1 - angleXZ2;
					ang2 = angleXZ1 + angleXZ2;
				}
				else if( !deff0 )
				{
					// Theta2 = 0 => singular Position
					ang1 = 0;
					ang2 = 2 * angleXZ1;
				}
				else
				{
					// Theta2 = Pi => singular position
					ang1 = 0;
					ang2 = 2 * angleXZ2;
				}
				////// Process to normalize angle ////////
				// in [ -Pi ; Pi ]
				if( ang1 < -Math.PI )
					ang1 += 2 * Math.PI;
				else if( ang1 > Math.PI )
					ang1 -= 2 * Math.PI;
				// Acos returns values in [0, Pi], so this wrap never fires for theta2.
				if( theta2 < -Math.PI )
					theta2 += 2 * Math.PI;
				else if( theta2 > Math.PI )
					theta2 -= 2 * Math.PI;
				if( ang2 < -Math.PI )
					ang2 += 2 * Math.PI;
				else if( ang2 > Math.PI )
					ang2 -= 2 * Math.PI;
				if( singular )
				{
					// Translate the result with initial coefficient k
					ang2 *= odd;
					theta2 -= Math.PI / 2;
				}
				roll = ang1;
				pitch = theta2;
				yaw = ang2;
				return;
			}// Natif sequence
			// Natif uses the fixed roll-pitch-yaw formulas that the Roll, Pitch and Yaw properties
			// also use; extrinsic is never read.
			double a11 = this.V[ 0 ] * this.V[ 0 ], a22 = this.V[ 1 ] * this.V[ 1 ], a33 = this.V[ 2 ] * this.V[ 2 ], a44 = this.V[ 3 ] * this.V[ 3 ];
			roll = Math.Atan2( 2 * ( this.V[ 0 ] * this.V[ 1 ] + ( this.V[ 2 ] * this.V[ 3 ] ) ), a11 + a44 - a22 - a33 );
			// Tangeant hyperbolics
			pitch = 2 * Math.Atan2( Math.Sqrt( 1 + 2 * ( this.V[ 0 ] * this.V[ 2 ] - this.V[ 1 ] * this.V[ 3 ] ) ), Math.Sqrt( 1 - 2 * ( this.V[ 0 ] * this.V[ 2 ] - this.V[ 1 ] * this.V[ 3 ] ) ) ) - Math.PI / 2.0;
			yaw = Math.Atan2( 2 * ( this.V[ 0 ] * this.V[ 3 ] + this.V[ 1 ] * this.V[ 2 ] ), a11 + a22 - a33 - a44 );
		}

		/// <summary>
		/// Convert current quaternion to Euler angle in radians.
		/// </summary>
		/// <param name="roll">Angle of rotation around X</param>
		/// <param name="pitch">Angle of rotation around Y</param>
		/// <param name="yaw">Angle of rotation around Z</param>
		/// <param name="sequence">Euler sequences to compile the Euler angle.</param>
		public void ToEulerDg( out double roll, out double pitch, out double yaw,
							   EulerSequences sequence = EulerSequences.XYZ )
		{
			// The default extrinsic value is passed through, so natif still uses the same fixed
			// formulas.
			this.ToEuler( out roll, out pitch, out yaw, sequence );
			roll *= 180.0 / Math.PI;
			pitch *= 180.0 / Math.PI;
			yaw *= 180.0 / Math.PI;
		}

		/// <summary>
		/// Calculate rotation angle from current quaternion.
		/// </summary>
		public double Angle => 2d * Math.Atan2( this.Norm( 1 ), this.V[ 0 ] );

		/// <summary>
		/// Convert rotation angle in degrees.
		/// </summary>
		public double AngleDg => this.Angle * 180.0 / Math.PI;

		/// <summary>
		/// Calculate Roll value for current quaternion.
		/// </summary>
		public double Roll
		{
			get
			{
				double q0 = this.V[ 0 ], q1 = this.V[ 1 ], q2 = this.V[ 2 ], q3 = this.V[ 3 ];
				double q00 = q0 * q0, q11 = q1 * q1, q22 = q2 * q2, q33 = q3 * q3;
				return Math.Atan2( 2 * ( q0 * q1 + q2 * q3 ), q00 + q33 - q11 - q22 );
			}
		}

		/// <summary>
		/// Calculate Pitch value for current quaternion.
		/// </summary>
		public double Pitch
		{
			get
			{
				double q0 = this.V[ 0 ], q1 = this.V[ 1 ], q2 = this.V[ 2 ], q3 = this.V[ 3 ];
				double q00 = q0 * q0, q11 = q1 * q1, q22 = q2 * q2, q33 = q3 * q3;
				return 2 * Math.Atan2( Math.Sqrt( 1 + 2 * ( q0 * q2 - ( q1 * q3 ) ) ),
							 Math.Sqrt( 1 - 2 * ( q0 * q2 - ( q1 * q3 ) ) ) ) - Math.PI / 2.0;
			}
		}

		/// <summary>
		/// Calculate Yaw value for current quaternion.
		/// </summary>
		public double Yaw
		{
			get
			{
				double q0 = this.V[ 0 ], q1 = this.V[ 1 ], q2 = this.V[ 2 ], q3 = this.V[ 3 ];
				double q00 = q0 * q0, q11 = q1 * q1, q22 = q2 * q2, q33 = q3 * q3;
				return Math.Atan2( 2 * ( q0 * q3 + q1 * q2 ), q00 + q11 - q22 - q33 );
			}
		}

		/// <summary>
		/// First angle (radians) of the Euler decomposition in the sequence.
		/// </summary>
		public double EulerAngleForSequence( EulerSequences sequence )
		{
			this.ToEuler( out double first, out _, out _, sequence );
			return first;
		}

		/// <summary>
		/// Pan, tilt and twist (radians): the Euler angles of the ZYZ sequence.
		/// </summary>
		public double QPan { get { this.ToEuler( out double a, out _, out _, EulerSequences.ZYZ ); return a; } }
		public double QTilt { get { this.ToEuler( out _, out double a, out _, EulerSequences.ZYZ ); return a; } }
		public double QTwist { get { this.ToEuler( out _, out _, out double a, EulerSequences.ZYZ ); return a; } }
		#endregion
		#region operators

		/// <summary>
		/// Conjugate of a quaternion.
		/// </summary>
		/// <param name="q">Quaternion to conjugate.</param>
		/// <returns>Conjugate quaternion.</returns>
		public static QuaternionD operator --( QuaternionD q ) => q.Conjugate;

		/// <summary>
		///  Add a quaternion to another one.
		/// </summary>
		/// <param name="a">First left quaternion to add.</param>
		/// <param name="b">Second right quaternion to add.</param>
		/// <returns>Quaternion result of addition.</returns>
		public static QuaternionD operator +( QuaternionD a, QuaternionD b )
		{
			QuaternionD q = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				q[ i ] = a[ i ] + b[ i ];
			return q;
		}

		/// <summary>
		/// Add a scalar value to each element of the quaternion
		/// </summary>
		/// <param name="q">Vector to add.</param>
		/// <param name="value">Scalar value to add.</param>
		/// <returns>Add a value on quaternion.</returns>
		public static QuaternionD operator +( QuaternionD q, double value )
		{
			QuaternionD res = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				res[ i ] = q[ i ] + value;
			return res;
		}

		/// <summary>
		/// Add a scalar value to each element of the quaternion
		/// </summary>
		/// <param name="value">Scalar value to add.</param>
		/// <param name="q">Vector to add.</param>
		/// <returns>Add a value on quaternion.</returns>
		public static QuaternionD operator +( double value, QuaternionD q )
		{
			QuaternionD res = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				res[ i ] = q[ i ] + value;
			return res;
		}

		/// <summary>
		/// Substract quaternion a from another quaternion b.
		/// </summary>
		/// <param name="a">First left quaternion to substract.</param>
		/// <param name="b">Second right quaternion to substract.</param>
		/// <returns>Quaternion result of substraction.</returns>
		public static QuaternionD operator -( QuaternionD a, QuaternionD b )
		{
			QuaternionD q = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				q[ i ] = a[ i ] - b[ i ];
			return q;
		}

		/// <summary>
		/// Substract generic vector b from quaternion a.
		/// </summary>
		/// <param name="a">First left quaternion to substract.</param>
		/// <param name="b">Second right vector to substract.</param>
		/// <returns>Quaternion result of substraction.</returns>
		public static QuaternionD operator -( QuaternionD a, VectorD b )
		{
			QuaternionD q = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				q[ i ] = a[ i ] - b[ i ];
			return q;
		}

		/// <summary>
		/// Inverse each element in current quaternion vector.
		/// </summary>
		/// <param name="a">Vector to revers.</param>
		/// <returns>Vector result of reversed.</returns>
		public static QuaternionD operator -( QuaternionD a )
		{
			QuaternionD q = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				q[ i ] = -a[ i ];
			return q;
		}

		/// <summary>
		/// Substract a scalar value from each element of the quaternion
		/// </summary>
		/// <param name="a">Vector to substract.</param>
		/// <param name="value">Scalar value to substract.</param>
		/// <returns>Substract a value on quaternion.</returns>
		public static QuaternionD operator -( QuaternionD a, double value )
		{
			QuaternionD q = new QuaternionD();
			for( int i = 3; i >= 0; i-- )
				q[ i ] = a[ i ] - value;
			return q;
		}

		/// <summary>
		/// Multiply two quaternion.
		/// </summary>
		/// <param name="q1">First left quaternion to multiply.</param>
		/// <param name="q2">Second right quaternion to multiply.</param>
		/// <returns>Quaternion result of multiplication.</returns>
		public static QuaternionD operator *( QuaternionD q1, QuaternionD q2 )
		{
			// This is the Hamilton product with the scalar at index 0. It does not commute, so q1
			// * q2 differs from q2 * q1.
			return new QuaternionD
			{
				[ 0 ] = q1[ 0 ] * q2[ 0 ] - q1[ 1 ] * q2[ 1 ] - q1[ 2 ] * q2[ 2 ] - q1[ 3 ] * q2[ 3 ],
				[ 1 ] = q1[ 0 ] * q2[ 1 ] + q1[ 1 ] * q2[ 0 ] + q1[ 2 ] * q2[ 3 ] - q1[ 3 ] * q2[ 2 ],
				[ 2 ] = q1[ 0 ] * q2[ 2 ] - q1[ 1 ] * q2[ 3 ] + q1[ 2 ] * q2[ 0 ] + q1[ 3 ] * q2[ 1 ],
				[ 3 ] = q1[ 0 ] * q2[ 3 ] + q1[ 1 ] * q2[ 2 ] - q1[ 2 ] * q2[ 1 ] + q1[ 3 ] * q2[ 0 ]
			};
		}

		/// <summary>
		/// Multiply a quaternion by a scalar number.
		/// </summary>
		/// <param name="q">Quaternion to multiply.</param>
		/// <param name="a">Scalar number for the multiplication.</param>
		/// <returns>Quaternion result of multiplication.</returns>
		public static QuaternionD operator *( QuaternionD q, double a )
		{
			QuaternionD b = new QuaternionD();
			// Dim comes from the base vector; quaternions here always have Dim 4.
			for( int i = q.Dim - 1; i >= 0; i-- )
				b[ i ] = q[ i ] * a;
			return b;
		}

		/// <summary>
		/// Multiply a scalar number by a quaternion.
		/// </summary>
		/// <param name="a">Scalar number for the multiplication.</param>
		/// <param name="q">Quaternion to multiply.</param>
		/// <returns>Quaternion result of multiplication.</returns>
		public static QuaternionD operator *( double a, QuaternionD q )
		{
			QuaternionD b = new QuaternionD();
			for( int i = q.Dim - 1; i >= 0; i-- )
				b[ i ] = q[ i ] * a;
			return b;
		}
		#endregion
		#region functions

		/// <summary>
		/// Make in order new rotation each accumulation.
		/// </summary>
		/// <param name="cumulative">Accumulated quaternion.</param>
		/// <param name="newRotation">New rotation quaternion.</param>
		/// <param name="firstRotation">First rotation quaternion.</param>
		/// <returns>Quaternion result of rotation accumulation.</returns>
		public static QuaternionD AccumulateQuaternion( QuaternionD cumulative,
														QuaternionD newRotation,
														QuaternionD firstRotation )
		{
			// q and -q are the same rotation. Flipping any rotation that points away from the
			// reference keeps the running sum from cancelling out.
			if( newRotation.Dot( firstRotation, 0 ) < 0 )
				newRotation = -newRotation;
			return cumulative + newRotation;
		}

		/// <summary>
		/// Make an average of quaternion rotation
		/// </summary>
		/// <param name="cumulative">Accumulated  quaternion.</param>
		/// <param name="count">Number of each accumulation.</param>
		/// <returns>Average quaternion rotation.</returns>
		public static QuaternionD AverageQuaternion( QuaternionD cumulative, int count )
		{
			// Count must not be zero. The float literal 1.0f is widened to double before scaling.
			// Normalize restores unit length, since the sum of unit quaternions is not unit.
			QuaternionD q = ( 1.0f / count ) * cumulative;
			q.Normalize();
			return q;
		}

		/// <summary>
		/// Interpolation between two quaternion vector.
		/// </summary>
		/// <param name="q0">First quaternion to interpolate.</param>
		/// <param name="q1">Second quaternion to interpolate.</param>
		/// <param name="u">Step interpolation.</param>
		/// <returns>Quaternion result of interpolation.</returns>
		public static QuaternionD Slerp( QuaternionD q0, QuaternionD q1, double u )
		{
			return q0.Slerp( q1, u );
		}

		/// <summary>
		/// Interpolation between current quaternion vector and another one.
		/// </summary>
		/// <param name="q">Left quaternion to interpolate.</param>
		/// <param name="u">Step interpolation.</param>
		/// <returns>Quaternion result of interpolation.</returns>
		public QuaternionD Slerp( QuaternionD q, double u )
		{
			// Acos needs the dot product in [-1, 1], so both inputs should be unit quaternions.
			// When the inputs are equal, omega is 0 and a linear blend is returned instead. A
			// negative dot product is not flipped, so the blend can take the longer arc.
			double omega = Math.Acos( Math.Min( 1.0, Math.Max( -1.0, this.Dot( q, 0 ) ) ) );
			if( Math.Sin( omega ) == 0 )
				return ( ( 1 - u ) * this ) + ( u * q );
			return ( ( Math.Sin( ( 1 - u ) * omega ) / Math.Sin( omega ) ) * ( this ) )
				   + ( ( Math.Sin( u * omega ) / Math.Sin( omega ) ) * ( q ) );
		} // Slerp()
		#endregion
		// Overriding ToString method
		public override string ToString() => $"X: {X},Y: {Y},Z: {Z},W: {W}";
	}
}
