using System;

namespace VELDENOR
{
	/// <summary>
	/// This is an implementation of the CoPlanar POSIT algorithme.
	/// The theory of this algorithme is described in 
	///	"POSIT: An algorithm for model based pose estimation" by
	///	Daniel Dementhon and Larry Davis, DARPA grant #91-3866
	/// </summary>
	public class CoplanarPosit
	{
		/// <summary>
		/// Focal length in the same units as the image points; it scales the z translation and the
		/// reprojections.
		/// </summary>
		private double			focalLength;


        VectorD[] modelPoints; 
		MatrixD			modelVectors;
		MatrixD			modelPseudoInverse;
		VectorD			modelNormal;
		double			modelRadius;

		double			alternatePoseError;
		double			bestPoseError;

		private bool			checkForDirectAxisSystem = true;

		MatrixD	alternateRotation = new MatrixD (3,3);
		VectorD     alternateTranslation = new VectorD(3);

		MatrixD      bestRotation = new MatrixD(3,3);
		VectorD      bestTranslation = new VectorD(3);

		// Error from where to start to iterate Ang estimation
		const float ErrorLimit = 2;

		// ------------------------------------

	/// Initializes a new instance of the <see cref="CoplanarPosit"/> class.
	public CoplanarPosit( VectorD[] model, double focalLength )
	{
		// At least 4 model points are required; the first one is the origin for the model vectors.
		if ( model.Length < 4 )
			throw new System.ArgumentException( "VELDENOR_CoPoErr1" );

		this.focalLength = focalLength;

		// Store marker's 3d model
		modelPoints = (VectorD[]) model.Clone( );		

		// Compute temporary members
		{
			// Initialize vector on marker's model
			VectorD[] modelVectorsTab = new VectorD[model.Length - 1];
			for ( int i = 1; i < model.Length; i++ )
			{
				modelVectorsTab[i-1] = model[i] - model[0];
			}
			modelVectors = MatrixD.FromRows( modelVectorsTab ); 
			// Get model SVD
			SVD modelSVD = new SVD( modelVectors.Copy() );
			modelPseudoInverse = modelSVD.PseudoInverse;
			// For a coplanar model the right singular vector with the smallest singular value is
			// the plane normal.
			modelNormal = modelSVD.V.GetColumn( modelSVD.W.IndexOfMin );
		}
		// Get model radius as the greatest distance between model's points
		// and model's center.
		{
			// Compute center
			double	xSum = 0, ySum = 0, zSum = 0;
			for ( int i = 0; i < modelPoints.Length; i++ )
			{
				xSum += modelPoints[i].X;
				ySum += modelPoints[i].Y;
				zSum += modelPoints[i].Z;
			}
			PointD Center = new PointD( xSum / modelPoints.Length, ySum / modelPoints.Length, zSum / modelPoints.Length );
			// Get radius as a distance
			 modelRadius = 0;
			foreach ( VectorD p in modelPoints )
			{
				// The radius is the largest distance from this center to any model point.
				double m = ((VectorD)(PointD) p-(VectorD)Center).Norm( 0 );
				if ( m > modelRadius )
					modelRadius = m;
			}
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether check pose estimation for having
	/// direct axis system.
	/// </summary>
	/// 
	/// <value><b>True</b> if check is needed.</value>
	/// 
	/// <remarks>If the property is set to <b>true</b>, then pose estimation results 
	/// (both best and alternate) are checked in the meaning of being directly aligned 
	/// axis or not. If estimation contains flat axis, then it is simply skipped.
	/// 
	/// <para><note>The property should be set only in the case if it is known
	/// in advance that marker's model and image points are directly oriented.
	/// In this case incorrect estimations are removed, which have flat axis system.</note></para>
	/// </remarks>
	///
	public bool CheckForDirectAxisSystem
	{
		get { return checkForDirectAxisSystem; }
		set { checkForDirectAxisSystem = value; }
	}



	/// <summary>
	/// Rotation matrix of the best estimation.
	/// </summary>
	public MatrixD	BestEstimatedRotation
	{
		get { return bestRotation; }
	}

	/// <summary>
	/// Translation vector of the best estimation.
	/// </summary>
	public VectorD	BestEstimatedTranslation
	{
		get { return bestTranslation; }
	}

	/// <summary>
	/// Pose estimation error of the best estimation.
	/// </summary>
	public double	BestEstimationError
	{
		get { return bestPoseError; }
	}

	/// <summary>
	/// Rotation matrix of the alernate estimation.
	/// </summary>
	public MatrixD	AlternateEstimatedRotation
	{
		get { return alternateRotation; }
	}

	/// <summary>
	/// Translation vector of the alternate estimation.
	/// </summary>
	public VectorD	AlternateEstimatedTranslation
	{
		get { return alternateTranslation; }
	}

	/// <summary>
	/// Pose estimation error of the alternate estimation.
	/// </summary>
	public double	AlternateEstimationError
	{
		get { return alternatePoseError; }
	}

	/// <summary>
	/// Model of the pose estimation mark.
	/// </summary>
	/// 
	/// <remarks><para>The 3D model of pose estimation mark - 3D coordinates of
	/// contour's corner points.</para></remarks>
	///
	public VectorD[] Model
	{
		get { return (VectorD[]) modelPoints.Clone( ); }
	}

	/// <summary>
	/// Camera focal length.
	/// </summary>
	/// 
	/// <remarks><para>The fcoal length of camera, which captures video frames.</para></remarks>
	///
	public double FocalLength
	{
		get { return focalLength; }
		set { focalLength = value; }
	}

		/// <summary>
		/// Gets the best transformation matrix.
		/// </summary>
		/// <value>The best transormation matrix.</value>
		public MatrixD BestTransformation
		{
			get
			{
				// Scaling is the identity, so the transform is translation times rotation.
				MatrixD	scaling = MatrixD.DiagonalMatrix( 4, 1.0f );
				scaling[3,3] = 1.0;
				return MatrixD.TranslationFrom(BestEstimatedTranslation) * MatrixD.RotationFrom(BestEstimatedRotation) * scaling;
			}
		}

		/// <summary>
		/// Gets the alternate transformation matrix.
		/// </summary>
		/// <value>The alternate transormation matrix.</value>
		public MatrixD AlternateTransformation
		{
			get
			{
				MatrixD	scaling = MatrixD.DiagonalMatrix( 4, 1.0f );
				scaling[3,3] = 1.0;
				return MatrixD.TranslationFrom(AlternateEstimatedTranslation) * MatrixD.RotationFrom(AlternateEstimatedRotation) * scaling;
			}
		}

	// ---------------- Methods
	/// <summary>
	/// Estimate pose from 2D points detected in an image taken at the fcoal distance = Focal
	/// </summary>
	/// <param name="imagePoints">2D corner points of a mark seen in the image as far as possible.</param>
	/// <exception cref="ArgumentException">
	/// Less than 4 image points were provided.
	/// </exception>
	public void EstimatePose( PointD[] imagePoints )
        {
            if ( imagePoints.Length < 4 )
            throw new System.ArgumentException( "VELDENOR_CoPoErr2" );

            MatrixD rotation1, rotation2;
            VectorD translation1, translation2;
            double error1 = 0, error2 = 0;
            // A null eps gives the first, purely orthographic guess; POS always returns both
            // mirror solutions for a planar target.
            POS( imagePoints, null, out rotation1, out rotation2, out translation1, out translation2 );
            // remove results, which have flat axis system, if user wants this
            bool doIt1 = ( (!checkForDirectAxisSystem) || ( CheckDirectRefAxis(rotation1, translation1) ) );
            bool doIt2 = ((!checkForDirectAxisSystem) || (CheckDirectRefAxis(rotation2, translation2)));
            if (doIt1)
            {
                error1 = Iterate(imagePoints, ref rotation1, ref translation1);
            }
            if (doIt2)
            {
                error2 = Iterate(imagePoints, ref rotation2, ref translation2);
            }
            // Rotation 1 wins when it is valid and has a lower error, or when rotation 2 was
            // rejected; an unrefined pose keeps an error of 0.
            if ((doIt1 && error1 < error2) || !doIt2)
            {
                bestRotation = rotation1;
                bestTranslation = translation1;
                bestPoseError = error1;

                alternateRotation = rotation2;
                alternateTranslation = translation2;
                alternatePoseError = error2;
            }
            else
            {
                bestRotation = rotation2;
                bestTranslation = translation2;
                bestPoseError = error2;

                alternateRotation = rotation1;
                alternateTranslation = translation1;
                alternatePoseError = error1;
            }
        }

        private double Iterate ( PointD[] points, ref MatrixD rotation, ref VectorD translation )
        {
            // The image points are assumed to be in the same corner order as modelPoints.
            double min_error = float.MaxValue;
            double error = 0;
            double oldError = 0;
            int i;

            for ( i = 0; i < 100; i++ )
            {
                MatrixD new_rotation1, new_rotation2;
                VectorD new_translation1, new_translation2;
                // Perspective correction for each model vector: its depth along the third rotation
                // row divided by the current Tz.
                VectorD z = modelVectors * rotation.GetRow(2) / translation.Z;

                // POS algo
                POS( points, z, out new_rotation1, out new_rotation2, out new_translation1, out new_translation2 );

                // error
                double error1 = GetError_Ang( points, new_rotation1, new_translation1);
                double error2 = GetError_Ang( points, new_rotation2, new_translation2);

                // remove results, which have flat axis system, if user wants this
                bool doIt1 = ( (!checkForDirectAxisSystem) || ( CheckDirectRefAxis(new_rotation1, new_translation1) ) );
                bool doIt2 = ( (!checkForDirectAxisSystem) || ( CheckDirectRefAxis(new_rotation2, new_translation2) ) );

                if ( ( !doIt1) && ( !doIt2 ) )
                    break;

                if ( ( doIt1) && ( ( error1 < error2 ) || ( !doIt2 ) ) )
                {
                    if ( error1 < min_error )
                    {
                        rotation = new_rotation1;
                        translation = new_translation1;
                        error = error1;
                    }
                    oldError = error1;
                }
                else
                {
                    if ( error2 < min_error )
                    {
                        rotation = new_rotation2;
                        translation = new_translation2;
                        error = error2;
                    }
                    oldError = error2;
                }

                // decide if we should stop iterations
                if ( ( error <= ErrorLimit ) || ( oldError > min_error ) )
                    break;

                min_error = oldError;
            }

            return error;

        }

        private double GetError_Ang( PointD[] imagePoints, MatrixD rotation, VectorD translation )
        {
            VectorD[] projectedPoints = new VectorD[imagePoints.Length];
            PointD[] normalizedPoints =  new PointD[imagePoints.Length];
            for ( int i = 0; i < imagePoints.Length; i++ )
            {
                // This indexes modelPoints with image indices, so there must be at least as many
                // model points as image points.
                projectedPoints[i] = rotation * modelPoints[i] + translation;
                // normalize to projection coordinates
                projectedPoints[i].X = projectedPoints[i].X * focalLength / projectedPoints[i].Z;
                projectedPoints[i].Y = projectedPoints[i].Y * focalLength / projectedPoints[i].Z;
                normalizedPoints[i] = new PointD( projectedPoints[i].X, projectedPoints[i].Y );
            }
            // compute average error
            double error = 0;

            for ( int i = 0; i < imagePoints.Length; i++ )
            {
                // next point
                int j = ((i+1) % imagePoints.Length);
                // previous point
                int k = (imagePoints.Length - 1 +i) % imagePoints.Length;

                double	realAngle = VectorD.AngleInDgBetween3Points( imagePoints[i], imagePoints[j], imagePoints[k] );
                double	computedAngle = VectorD.AngleInDgBetween3Points( normalizedPoints[i], normalizedPoints[j], normalizedPoints[k] );
                error += Math.Abs( realAngle - computedAngle );
            }

            return error / imagePoints.Length;
        }

        // Helper method - estimates pose error as avarage distance between passed 2D points and points from
        // 3D model projections
        private double GetError_Dist( PointD[] imagePoints, MatrixD rotation, VectorD translation )
        {
            double error = 0;

            for ( int i = 0; i < imagePoints.Length; i++ )
            {
                VectorD	imagePoint = rotation * modelPoints[i] + translation;

                // normalize to projection coordinates
                imagePoint.X = imagePoint.X * focalLength / imagePoint.Z;
                imagePoint.Y = imagePoint.Y * focalLength / imagePoint.Z;

                PointD	pp = new PointD( imagePoint.X, imagePoint.Y );

                error += imagePoints[i].DistanceTo( pp );
            }

            return (error / imagePoints.Length );
        }

        // Helper method - check pose estimation for flat axis system needed for markers
        // with internal orientation
        private bool CheckDirectRefAxis ( MatrixD rotation, VectorD translation )
        {
            // Checks that the model's +Z axis projects below its origin in image Y; this rejects
            // the mirrored one of the two poses.
            PointD	p1 = new PointD(0, 0, 0);
            PointD	p2 = new PointD(0, 0, 1);

            // normalize point1
            VectorD point1 = rotation * ((VectorD)p1) + translation;
            point1.X = point1.X * focalLength / point1.Z;
            point1.Y = point1.Y * focalLength / point1.Z;

            // normalize point2
            VectorD	point2 = rotation * ((VectorD)p2) + translation;
            point2.X = point2.X * focalLength / point2.Z;
            point2.Y = point2.Y * focalLength / point2.Z;

            return( point2.Y > point1.Y );
        }

		// ---------------- Private Methods Member

		/// <summary>
		/// Solves pose using simplified POS (Pose from Orthography and Scaling) algorithm.
		/// </summary>
		/// <param name="imagePoints"></param>
		/// <param name="eps"></param>
		/// <param name="rotation1"></param>
		/// <param name="rotation2"></param>
		/// <param name="translation1"></param>
		/// <param name="translation2"></param>
		private void POS( PointD[] imagePoints, VectorD eps,
            out MatrixD rotation1, out MatrixD rotation2,
            out VectorD translation1, out VectorD translation2 )
        {
            		// vectors of normalized (to the focal distance) points

		VectorD	vectorX = new VectorD( imagePoints.Length - 1 );
		VectorD	vectorY = new VectorD( imagePoints.Length - 1 );
		for ( int i = 1; i < imagePoints.Length; i++ )
		{
			vectorX[i-1] = imagePoints[i].X;
			vectorY[i-1] = imagePoints[i].Y;
		}

		// set initial eps vector, if it was not specified
		VectorD eps2 = ( eps == null ) ? new VectorD( imagePoints.Length-1, 1 ) : eps + 1.0;

		VectorD	vectorXt = vectorX.Multiply( eps2  ) - imagePoints[0].X;
		VectorD	vectorYt = vectorY.Multiply( eps2 ) - imagePoints[0].Y;
		
		VectorD	vectorI = modelPseudoInverse * vectorXt;
		VectorD	vectorJ = modelPseudoInverse * vectorYt;

		// mgu1 and mgu2 are the constraints that make I' and J' equal in length and orthogonal;
		// the two solutions are ±(cos, sin) times sqrt(mgk) along the normal.
		double	mgu1 = vectorJ.Square - vectorI.Square;
		double	mgu2 = VectorD.Dot( vectorI, vectorJ, 0);
		double	mgv2;
		double	mgk;

		// When mgu1 is zero the angle is ±pi/2 and is halved here; the angle is halved through
		// its sign.
		if ( mgu1 == 0 )
		{
			mgv2 = -Math.PI / 2 * Math.Sign(mgu2) / 2;
			mgk = Math.Abs( 2 * mgu2 );
		}
		else
		{
			mgv2 = Math.Atan( -2 * mgu2 / mgu1 );
			if ( mgu1 < 0 )
				mgv2 += Math.PI;

			mgv2 /= 2;

			mgk = Math.Sqrt( mgu1 * mgu1 + 4 * mgu2 * mgu2 );
		}

		double sqrt = Math.Sqrt( mgk );

		double	mgCosNu = sqrt * Math.Cos( mgv2 );
		double	mgSinNu = sqrt * Math.Sin( mgv2 );

		VectorD	vectorIprime = vectorI + modelNormal * mgCosNu;
		VectorD	vectorJprime = vectorJ + modelNormal * mgSinNu;

		// Normalize returns the former length; the average of both lengths is the orthographic
		// scale, and Tz = focal / scale.
		double	scaling1 = vectorIprime.Normalize( );
		double	scaling2 = vectorJprime.Normalize( );

		VectorD	crossIprimeJprime = VectorD.Cross( vectorIprime, vectorJprime );

		// rotation matrix 1
		rotation1 = MatrixD.FromRows( new VectorD[3] { vectorIprime, vectorJprime, crossIprimeJprime } );
		
		// translation vector 1
		double scaling = ( scaling1 + scaling2 ) / 2;

		VectorD modelPoint0 = rotation1 * modelPoints[0];

		translation1 = new PointD(
			imagePoints[0].X / scaling - modelPoint0[0],
			imagePoints[0].Y / scaling - modelPoint0[1],
			focalLength /scaling );

		//	-----
		vectorIprime = vectorI - modelNormal * mgCosNu;
		vectorJprime = vectorJ - modelNormal * mgSinNu;

		scaling1 = vectorIprime.Normalize( );
		scaling2 = vectorJprime.Normalize( );
		
		crossIprimeJprime = VectorD.Cross( vectorIprime, vectorJprime );

		// rotation matrix 2
		rotation2 = MatrixD.FromRows( new VectorD[3] { vectorIprime, vectorJprime, crossIprimeJprime } );

		// translation vector 2
		scaling = ( scaling1 + scaling2 ) / 2;

		modelPoint0 = rotation2 * modelPoints[0];

		translation2 = new PointD(
			imagePoints[0].X / scaling - modelPoint0[0],
			imagePoints[0].Y / scaling - modelPoint0[1],
			focalLength / scaling );

        }

        
	}
}
