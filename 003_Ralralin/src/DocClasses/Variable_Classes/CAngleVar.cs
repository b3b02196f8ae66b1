namespace Ralralin.DocClasses.Variable_Classes
{
	using System;
	using System.Text;
	using Ralralin.DocClasses.Plan_classes;

	/// <summary>
	/// Summary description for CAngleVar.
	/// </summary>
	public class CAngleVar : CMarkerVariable
	{
		public const string XmlElem_CAngleVar = "CAngleVar";

		protected short					AngleUnit;

		protected Ralralin.DocClasses.Plan_classes.CPlan           itsPlan;

		public string					Marker1Name;
		public string					Marker2Name;
		protected short					Marker1;
		protected short					Marker2;

		/// <summary>
		/// Indexed by AngleUnit in the order degrees, radians, grads; GetUnitBaseName throws for
		/// any unit outside 0..2.
		/// </summary>
		protected static string[]		Unit = { "Dg", "Rd", "Grad" };


		/// <summary>
		/// One row per starting quadrant, giving inclusive low and high bounds in degrees. cati2
		/// takes the first row whose bounds contain the angle.
		/// </summary>
		protected static short[,] range1cadran = new short[,]
		{
	 		{	0,		90,		},
			{	90,		180,	},
			{	-180,	-90,	},
			{	-90,	0,		}
		};

		protected static short[,] range2cadran = new short[,]
		{
	 		{	0,		180,		},
			{	90,		270,		},
			{	-180,	0,		},
			{	-90,	90,	}
		};

		protected static short[,] range3cadran = new short[,]
		{
	 		{	0,		270,		},
			{	-270,	0,	},
			{	-180,	90,	},
			{	-90,	180,		}
		};

		protected static short[,] range4cadran = new short[,]
		{
	 		{	0,		360,		},
			{	-270,	90,	},
			{	-180,	180,	},
			{	-90,	270,	}
		};

		/// <summary>
		/// Quadrant sequences, one per row of the matching range table. cati2 writes every
		/// character except the first.
		/// </summary>
		protected static string[] parcours2cadran =
		{
	 		"12",	"23",	"34",	"14"
		};

		protected static string[] parcours3cadran =
		{
	 		"123",	"234",	"134",	"124"
		};

		protected static string[] parcours4cadran =
		{
	 		"1234",	"2341",	"3412",	"4123"
		};


		private bool	fDefinedByPlan;
		private string fProjPlanName;
		short sSide;
		short LastDimTest;
		float[] dgTemp;
		float[] dgTestInit;

		public override CVariable Copy()
		{
			CAngleVar newAngle = new CAngleVar();
			newAngle.Copy(this);
			return newAngle;
		}

		/// <summary>
		/// Throws InvalidCastException unless aVariable is a CAngleVar. The plan, the plan name and
		/// the fDefinedByPlan flag are not copied, so the copy starts with no plan.
		/// </summary>
		public override void Copy(CVariable aVariable)
		{
			CAngleVar var = (CAngleVar)aVariable;
			base.Copy(aVariable);

			Marker1Name = var.Marker1Name;
			Marker2Name = var.Marker2Name;
			Marker1 = var.Marker1;
			Marker2 = var.Marker2;
			AngleUnit = var.AngleUnit;
		}


		public void SetMarker1Name(string aMarkerName)
		{
			Marker1Name = aMarkerName;
		}

		public void SetMarker2Name(string aMarkerName)
		{
			Marker2Name = aMarkerName;
		}


		public void SetAngleUnit(short aUnit)
		{
			AngleUnit = aUnit;
		}

		public short GetAngleUnit()
		{
			return AngleUnit;
		}

		public override string GetUnitBaseName()
		{
			return Unit[AngleUnit];
		}


		public override void InitVar()
		{
			// -1 means no angle has been computed yet; ANG_SG1 stores the DimTest it used.
			LastDimTest = -1;
			
		}

		public override void SetUpUse(bool usage)
		{
			CPlan plan = GetItsPlan(false);
			if ( plan != null )
			{
				plan.SetUpUse(usage);
			}
		}

		public override void CleanUp()
		{
			InitVar();
		}

		public virtual bool CreateAutoPlan()
		{
			return true;
		}

		public bool IsPlanAuto()
		{
			return fDefinedByPlan;
		}

		/// <summary>
		/// Turning the automatic plan off detaches the current plan only when this variable is not
		/// that plan's base variable.
		/// </summary>
		public virtual void SetPlanAuto(bool auto)
		{
			fDefinedByPlan = auto;

			if (auto == false)
			{
				CPlan aPlan = GetItsPlan(false);
				if ( aPlan != null && aPlan.BaseVar != this )
				{
					SetItsPlan(null);
				}
			}
		}


		public string GetProjPlanName()
		{
			return fProjPlanName;
		}
		/// <summary>
		/// An empty name clears the link and the flag. A name not found in GlobalDico leaves every
		/// field unchanged.
		/// </summary>
		public virtual void SetProjPlanName(string aPlanName)
		{
			if (aPlanName == String.Empty)
			{
				fProjPlanName = String.Empty;
				fDefinedByPlan = false;
			}
			else
			{
				CPlan aPlan = (CPlan)App.Current.GlobalDico.FindValue(aPlanName);

				if ( aPlan != null )
				{
					fProjPlanName = aPlanName;
					fDefinedByPlan = true;
					SetItsPlan(aPlan);
				}
			}
		}

		/// <summary>
		/// Keeps a copy of aPlan and records this variable in the original plan's ItsAngleVar. The
		/// old plan gives up its BaseVar and SavedVar links first.
		/// </summary>
		public virtual void SetItsPlan( CPlan aPlan )
		{
			CPlan myPlan = GetItsPlan(false);
			CPlan bPlan;

			if ( aPlan != null )
			{
				SetProjPlanName( aPlan.Name );
				// The plan name has already been stored at this point, even when the method
				// returns early.
				if ( aPlan.BaseVar == this ) return;

				if ( myPlan != null )
				{
					if ( myPlan.BaseVar == this )
						myPlan.BaseVar = null;
					
					myPlan.SavedVar = null;
				}

				bPlan = aPlan.Copy(true);

				aPlan.ItsAngleVar = this;
				itsPlan = bPlan;
			}
			else
			{
				if ( fDefinedByPlan == false ) SetProjPlanName(String.Empty);
				if ( myPlan == null ) return;
				myPlan.BaseVar = null;
				myPlan.SavedVar = null;
				itsPlan = null;
			}

		}

		/// <summary>
		/// With always set to true, an empty plan is created and kept, so the result is never null.
		/// </summary>
		public virtual CPlan GetItsPlan(bool always)
		{
			CPlan aPlan = itsPlan;

			if ( aPlan == null)
			{
				if ( always )
				{
					itsPlan = aPlan = new CPlan();
				}
			}

			return aPlan;
		}

		/// <summary>
		/// gam is always held in degrees. For example, a raw value of π/2 with AngleUnit set to rad
		/// becomes 90.
		/// </summary>
		public override void gam_ang()
		{
			double temp;
			
			GetRawValue(0, out temp);
			
			gam = (float)temp;
			
			if ( AngleUnit == (short)AngleTypes.rad )
			{
				temp = gam * CUnits.RadToDegrees;
				gam = (float)temp;
			}
			else
			{
				if ( AngleUnit == (short)AngleTypes.grad )
				{
					temp = gam * CUnits.GradToDegrees;
					gam = (float)temp;
				}
			}

		}

		//------------------------------------------------------------------

		private char fct974( int iA)
		{
			if ( iA == -2)
				return('i');
			else
				return('I');

		}

		private void cati3_a(StringBuilder swp, char cRealImag)
		{
 
			swp.Append('[');
			swp.Append(cRealImag);
			swp.Append(']');
 
		}
 
		//------------------------------------------------------------------

		private void cati3_zero(StringBuilder swp)
		{

			swp.Append("(+000.000,+000.000)");
		}

		//------------------------------------------------------------------

		private void cati3(StringBuilder swp)
		{
 
			swp.Append(GoodString(dgTemp[0],"0123456789.-+(),",
				"(+000.000,+000.000)"));

		}

		//------------------------------------------------------------------

		private void cati2(string [] pstrRange, short[,] rangeCadran, StringBuilder swp)
		{
			int nCad;
			// The angle is floored and -180 is folded to 180. In range1cadran that value lands in
			// row 1 (90..180), not row 2.
			short angle = (short)Math.Floor(dgTemp[0]);
			short i;

			if ( Math.Abs(angle) == 180 ) angle = 180;
			for( nCad = 0; nCad < 4; nCad++ )
				if ((angle >= rangeCadran[nCad, 0])
					 && (angle <= rangeCadran[nCad, 1]))
						break;

			// No quadrant matched, so the zero placeholder is written instead.
			if (nCad == 4)
			{
				cati3_zero(swp);
				return;
			}
			var strParcours = pstrRange[nCad];

			swp.Append('(');
			for ( i =1; i< strParcours.Length; i++)
					swp.Append(strParcours[i]);
			swp.Append(')');
			
			// Only quadrant row 2 is tagged 'i'; every other row is tagged 'I'.
			cati3_a(swp, fct974((nCad == 2) ? -2 : 0) );

			cati3(swp);

		}
 
		protected virtual double AccordToUnit(double valeur)
		{
			return valeur;
		}

		/// <summary>
		/// The base version returns 0, so ANG_SG1 yields 0 unless a subclass overrides decide.
		/// </summary>
		protected virtual double decide(double a, double b)
		{
			return 0;
		}

		// angle entre m1 -> m2 et m1 -> m3
		public override bool Calvar(int index, out double valeur)
		{
			return ANG_SG1(index, out valeur, out _);
		}


		/// <summary>
		/// DimTest chooses the method. 4 is the 3D case using Marker4 (p3), 5 and 6 use Marker3
		/// (p2), and any other value takes the 2D path. The variable's plan must already be set,
		/// because its DimTest is read without a null check.
		/// </summary>
		protected virtual bool ANG_SG1(int index, out double a, out double b)
		{
			bool	aSuccess;
			float[] m1 = new float[4], m2 = new float[4], m3 = new float[4], m4 = new float[4];
			float[] pt1 = new float[3], pt2 = new float[3];
			CPlan itsAngPlan = GetItsPlan(false);
			CPlan aPlan;
			bool bGetPlan = false;
			double un;
			CPlan mdPlan = App.Current.MasterPlan;
			var ctx = App.Current.Sys.EnCours[0];
			short CurNum = ctx.cPictNum;
			short DimTest = itsAngPlan.DimTest;

			short p0 =	ctx.PrivateMarkerNum(index, Marker1);
			short p1 =	ctx.PrivateMarkerNum(index, Marker2);
			short p2 =	itsAngPlan.Marker3;
			short p3 =	itsAngPlan.Marker4;

			a = 0;
			b = 0;

			switch( DimTest )
			{
				case 4:
					aPlan = mdPlan.FindValue(CurNum, p3, DimTest, ref bGetPlan);
					// When no plan is found, or the plan has a non-zero VectB, the master plan's
					// filter is narrowed and LastValidPlan is used instead.
					if ( aPlan == null || aPlan.VectB != 0 )
					{
						// essayer avec un autre marker 3 ou 4
						mdPlan.FilterT[0] = p0;
						mdPlan.FilterT[1] = p1;
						mdPlan.FilterT[2] = p2;
						mdPlan.FilterT[3] = 0;	// Marker4
						aPlan = mdPlan.LastValidPlan;
					}
					break;

				case 6:
				case 5:
					aPlan = mdPlan.FindValue(CurNum, p2, 4, ref bGetPlan);
					if ( aPlan == null || aPlan.VectB != 0 )
					{
						// essayer avec un autre marker 3
						mdPlan.FilterT[0] = p0;
						mdPlan.FilterT[1] = p1;
						mdPlan.FilterT[2] = 0;
						mdPlan.FilterT[3] = 0;
						aPlan = mdPlan.LastValidPlan;
					}
					break;

				default:
					if ( App.Current.IsLevel3 )
					{
						aPlan = GetItsPlan(false);
					}
					else
					{
						aPlan = mdPlan.FindValue(CurNum, 0, 1, ref bGetPlan);
						if ( aPlan == null || aPlan.VectB != 0 )
						{
							// essayer avec un autre marker 3
							mdPlan.FilterT[0] = p0;
							mdPlan.FilterT[1] = 0;
							mdPlan.FilterT[2] = 0;
							mdPlan.FilterT[3] = 0;
							aPlan = mdPlan.LastValidPlan;
						}
					}
					break;
			}

			if ( aPlan != null )
			{
				aPlan.SetPlanAsCurrentMasterPlan();

				aSuccess = true;
			}
			else
			{
				// -1 in the first filter slot marks the failed lookup for the master plan.
				mdPlan.FilterT[0] = -1;
				return false;
			}

			switch( DimTest )
			{	// 2d or 3d
			case 4:
				CBaton aBaton = ctx.Supérieur;
				//	construction du repère direct 3d:
				//		- origine en 1
				//		- axe x: 1 -> 2
				//		- axe y: 1 -> 3
				//		- axe z à partir de x et y
				double aArmLen;
				ArmsAngRef aAngref = (ArmsAngRef)aBaton.GetArmsAngRef(out aArmLen);
				// The reference type sets the direction of V1. An arm length of 0 falls back to
				// central data instead of polar data.
				switch ( aAngref )
				{
					case ArmsAngRef.clange1:
						ctx.GetCentralMarkerData(pt1, index, p1);
						ctx.GetCentralMarkerData(pt2, index, p0);
						break;
					case ArmsAngRef.clange2:
						ctx.GetCentralMarkerData(pt1, index, p0);
						ctx.GetCentralMarkerData(pt2, index, p1);
						break;
					case ArmsAngRef.angger:
						if ( aArmLen == 0 )
							ctx.GetCentralMarkerData(pt1, index, p1);
						else
							ctx.GetPolarMarkerData(pt1, index, p1, aArmLen);
						ctx.GetCentralMarkerData(pt2, index, p0);
						break;
					default:
						if ( aArmLen == 0 )
							ctx.GetCentralMarkerData(pt1, index, p0);
						else
							ctx.GetPolarMarkerData(pt1, index, p0, aArmLen);
						ctx.GetCentralMarkerData(pt2, index, p1);
						break;
				}

				CVector	V1 = new CVector(pt1, pt2), V2;

				ctx.GetCentralMarkerData(pt1, index, p0);
				ctx.GetCentralMarkerData(pt2, index, p2);
				V2 = new  CVector(pt1, pt2);
				
				var vect = new CVector();

				// A null cross product (collinear markers) gives an angle of 0 and a false result.
				if ( !V1.VectProduct(V2, ref vect) )
				{
					a = 0;
					aSuccess = false;
					return aSuccess;
				}

				ctx.GetCentralMarkerData(pt1, index, p0);
				V2 = new CVector(pt1, p3);

				// The sign of the angle follows which side of V1 the Marker4 vector lies on.
				if ( V1.Scalar(V2) >= 0 )
				{
					a = vect.Angle(V2);
				}
				else
				{
					a = -vect.Angle(V2);
				}

				un = AccordToUnit(a);
				un = decide(a, un);
				a = un;

				LastDimTest = (short)DimTest;
				break;

			case 6:
			case 5:
				aBaton = ctx.Supérieur;
				aAngref = (ArmsAngRef)aBaton.GetArmsAngRef(out aArmLen);
				switch ( aAngref )
				{
					case ArmsAngRef.clange1:
						ctx.GetCentralMarkerData(pt1, index, p1);
						ctx.GetCentralMarkerData(pt2, index, p0);
						break;
					case ArmsAngRef.clange2:
						ctx.GetCentralMarkerData(pt1, index, p0);
						ctx.GetCentralMarkerData(pt2, index, p1);
						break;
					case ArmsAngRef.angger:
						if ( aArmLen == 0 )
							ctx.GetCentralMarkerData(pt1, index, p1);
						else
							ctx.GetPolarMarkerData(pt1, index, p1, aArmLen);
						ctx.GetCentralMarkerData(pt2, index, p0);
						break;
					default:
						if ( aArmLen == 0 )
							ctx.GetCentralMarkerData(pt1, index, p0);
						else
							ctx.GetPolarMarkerData(pt1, index, p0, aArmLen);
						ctx.GetCentralMarkerData(pt2, index, p1);
						break;
				}

				V1 = new CVector(pt1, pt2);
				ctx.GetPolarMarkerData(pt1, index, p0, 0);
				V2 = new CVector(pt1, p2);

				a = V1.Angle(V2);
				un = AccordToUnit(a);
				un = decide(a, un);

				a = un;

				LastDimTest = (short)DimTest;
				break;

			default:

				// The 2D path uses only the x and y of each marker; z is forced to 0.
				m1[0] = ctx.Mestab[index, p0, 0];
				m1[1] = ctx.Mestab[index, p0, 1];
				m1[2] = 0;

				m2[0] = ctx.Mestab[index, p1, 0];
				m2[1] = ctx.Mestab[index, p1, 1];
				m2[2] = 0;

				m3[0] = ctx.Mestab[index, p2, 0];
				m3[1] = ctx.Mestab[index, p2, 1];
				m3[2] = 0;

				CVECT_2(m1, m2, 0);
				CVECT_2(m1, m3, 1);

				// calcul du sens de rotation depuis le Seg2 vers le Seg3
				// = cosinus de l'angle entre le Seg2 et la perpendiculaire au Seg3
				m3[2] = m2[0] * m3[0] + m2[1] * m3[1] + m2[2] * m3[2];

				// The result is in radians, in the range [0, π]. Math.Acos returns NaN if rounding
				// pushes the argument outside [-1, 1].
				a = Math.Acos( -m3[0] * m2[0] - m3[1] * m2[1] - m3[2] * m2[2]);
				un = AccordToUnit(a);
				un = decide(a, un);

				a = un;
				b = 0;

				LastDimTest = (short)DimTest;

				break;
			}

			return aSuccess;
		}

		/// <summary>
		/// Builds a unit vector from the cross product of the ac axis and the segment from pt1 to
		/// pt2, then negates it.
		/// </summary>
		protected virtual bool CVECT(float[] pt1, float[] pt2, float[] V)
		{
			uint	i;
			bool	aSuccess;
			var		ctx = App.Current.Sys.EnCours[0];
			float[]	ac = new float[3], ab = new float[3], ad = new float[3];

			// CVECT calcule un vecteur (normé) colinéaire à la droite dessinée par deux points
			const int na = 2;
			const float pr = 1e-6f;

			for (i = 0; i < 2; i++)
			{
				ac[i] = ctx.PC[ctx.cPictNum, na, i] - ctx.PC[ctx.cPictNum, 4, i];
				ab[i] = pt1[i] - ctx.PC[ctx.cPictNum, na, i];
				ad[i] = pt2[i] - ctx.PC[ctx.cPictNum, na, i];
			}

			ac[2] = 0;
			ab[2] = pt1[2] - ctx.PC[ctx.cPictNum, na, 2];
			ad[2] = pt2[2] - ctx.PC[ctx.cPictNum, na, 2];

			V[0] = ac[1] * (ad[2] - ab[2]) - ac[2] * (ad[1] - ab[1]);
			V[1] =  - ac[0] * (ad[2] - ab[2]) + ac[2] * (ad[0] - ab[0]);
			V[2] = ac[0] * (ad[1] - ab[1]) - ac[1] * (ad[0] - ab[0]);
			var norm = V[0] * V[0] + V[1] * V[1] + V[2] * V[2];

			aSuccess = true;

			// Below 1e-6 the cross product is treated as degenerate. A fallback built from the
			// (1,1,1) direction is normalised instead, and the method returns false.
			if(Math.Abs(norm) < pr)
			{
				aSuccess = false;
				float [] Vec = {1, 1, 1};
				var  Sca = ad[0] * Vec[0] + ad[1] * Vec[1] + ad[2] * Vec[2];
				V[0] = ab[1] * (ad[2] - ab[2] - Sca) - ab[2] * (ad[1] - ab[1] - Sca) + ad[1] * ab[2] - ad[2] * ab[1] + Sca * (ab[1] - ab[2]);
				V[1] =  - ab[0] * (ad[2] - ab[2] - Sca) + ab[2] * (ad[0] - ab[0] - Sca) - ad[0] * ab[2] + ad[2] * ab[0] + Sca * (ab[2] - ab[0]);
				V[2] = ab[0] * (ad[1] - ab[1] - Sca) - ab[1] * (ad[0] - ab[0] - Sca) + ad[0] * ab[1] - ad[1] * ab[0] + Sca * (ab[0] - ab[1]);
				norm = V[0] * V[0] + V[1] * V[1] + V[2] * V[2];
			}

			norm = (float)Math.Sqrt(norm);
			V[0] = -V[0] / norm;
			V[1] = -V[1] / norm;
			V[2] = -V[2] / norm;

			return aSuccess;
		}


		/// <summary>
		/// The net effect is V2 += Mestab[index,4] - Mestab[index,5] in x and y. V1 is subtracted
		/// and then added back. For example, V2 x=3 with an offset of 1 gives 4.
		/// </summary>
		protected virtual bool CVECT_2(float[] V1, float[] V2, int index)
		{
			bool	aSuccess;
			var		ctx = App.Current.Sys.EnCours[0];

			// CVECT_2 calcul le vecteur perpendiculaire à V1 et V2
			float V3;

			var n0 = ctx.CurrentNumPrivMarkerFromEx(Marker1Name);
			if (n0 == -1) aSuccess = false;

			n0 = ctx.CurrentNumPrivMarkerFromEx(Marker2Name);
			if (n0 == -1) aSuccess = false;
			aSuccess = true;

			V3 = ctx.Mestab[index, 4, 0] - ctx.Mestab[index, 5, 0];
			V2[0] = V2[0] - V1[0] + V3;

			V3 = ctx.Mestab[index, 4, 1] - ctx.Mestab[index, 5, 1];
			V2[1] = V2[1] - V1[1] + V3;

			V2[0] += V1[0];
			V2[1] += V1[1];

			return aSuccess;
		}


		/// <summary>
		/// Re-resolves the plan by name. When the variable is not defined by a plan, the name is
		/// cleared first and null is returned.
		/// </summary>
		protected Ralralin.DocClasses.Plan_classes.CPlan GetProjPlan(Ralralin.Utility_classes.CSagaFile stream)
		{
			if ( !fDefinedByPlan )
				fProjPlanName = String.Empty;

			if ( fProjPlanName == String.Empty ) return null;

			CPlan aPlan = (CPlan)App.Current.GlobalDico.FindValue(fProjPlanName);
			
			if ( aPlan == null )
			{
				SetItsPlan(null);
			}
			else
			{
				SetItsPlan(aPlan);
			}

			return aPlan;
		}

		
		/// <summary>
		/// Plan data is read into the existing plan. A plan with a Source other than -1 is dropped
		/// and looked up again by name.
		/// </summary>
		public override void GetFrom(Ralralin.Utility_classes.CSagaFile stream)
		{
			base.GetFrom(stream);

			CPlan aPlan = GetItsPlan(false);
			
			if ( aPlan != null )
			{
				aPlan.GetFrom(stream);
				
				if ( aPlan.Source != -1 )
				{
					itsPlan = null;
					GetProjPlan(stream);
					return;
				}
			}

			if ( AngleUnit == (short)AngleTypes.dg )
			{
				GetProjPlan(stream);
				return;
			}

			var dummy = GetProjPlan(stream);
		}

		public static void CompleteDictionary(System.Xml.XmlDictionary dictionary)
		{
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
		}

		protected Ralralin.DocClasses.Plan_classes.CPlan GetProjPlan(System.Xml.XmlReader reader)
		{
			if ( !fDefinedByPlan )
				fProjPlanName = String.Empty;

			if ( fProjPlanName == String.Empty ) return null;

			CPlan aPlan = (CPlan)App.Current.GlobalDico.FindValue(fProjPlanName);
			
			if ( aPlan == null )
			{
				SetItsPlan(null);
			}
			else
			{
				SetItsPlan(aPlan);
			}

			return aPlan;
		}

		public override void PutTo(System.Xml.XmlWriter writer)
		{
			base.PutTo(writer);
		}
	}
}
