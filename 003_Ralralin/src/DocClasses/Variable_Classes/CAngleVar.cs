namespace Ralralin.DocClasses.Variable_Classes
{
	using System;
	using System.Text;
	using Ralralin.Utility_classes;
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
		/// <summary>
		/// The angle at the first sample, in degrees.
		/// </summary>
		protected float gam;
		float[] dgTestInit;

		public override CVariable Copy()
		{
			CAngleVar newAngle = new CAngleVar();
			newAngle.Copy(this);
			return newAngle;
		}

		/// <summary>
		/// Throws InvalidCastException unless aVariable is a CAngleVar. The copy keeps the plan it
		/// is projected on.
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
			fDefinedByPlan = var.fDefinedByPlan;
			fProjPlanName = var.fProjPlanName;
			itsPlan = var.itsPlan;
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
			Marker1 = GetMarkerNumber(Marker1Name);
			Marker2 = GetMarkerNumber(Marker2Name);
			CPlan plan = GetItsPlan(false);
			if (plan != null && plan.Document == null)
				plan.Document = document;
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
				CPlan aPlan = document?.Plans.GetPlanByName(aPlanName);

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
				// SetProjPlanName sets the plan found under that name back here: only a new name
				// goes through it.
				if ( fProjPlanName != aPlan.Name )
					SetProjPlanName( aPlan.Name );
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
				temp = gam * 180.0 / Math.PI;
				gam = (float)temp;
			}
			else
			{
				if ( AngleUnit == (short)AngleTypes.grad )
				{
					temp = gam * 0.9;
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

		/// <summary>
		/// The value written with the allowed characters only; else the default text.
		/// </summary>
		private static string GoodString(float value, string allowed, string defaultText)
		{
			string text = value.ToString("+000.000;-000.000", System.Globalization.CultureInfo.InvariantCulture);
			foreach (char c in text)
				if (allowed.IndexOf(c) < 0)
					return defaultText;
			return text;
		}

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
 
		/// <summary>
		/// An angle in radians expressed in the variable's unit (degrees, radians or grads).
		/// </summary>
		protected virtual double AccordToUnit(double valeur)
		{
			switch ((AngleTypes)AngleUnit)
			{
				case AngleTypes.rad: return valeur;
				case AngleTypes.grad: return valeur * 200.0 / Math.PI;
				default: return valeur * 180.0 / Math.PI;
			}
		}

		/// <summary>
		/// Chooses the value kept: the angle in the variable's unit.
		/// </summary>
		protected virtual double decide(double a, double b)
		{
			return b;
		}

		// angle entre m1 -> m2 et le vecteur de référence (CVECT_2), dans le plan de la variable s'il y en a un
		public override bool Calvar(int index, out double valeur)
		{
			return ANG_SG1(index, out valeur, out _);
		}

		protected bool GetRawValue(int index, out double valeur)
		{
			return Calvar(index, out valeur);
		}

		/// <summary>
		/// The angle at the sample index between the segment Marker1 -> Marker2 and the reference
		/// vector CVECT_2 gives. With a plan, both are projected on it and the angle is signed
		/// around its normal; without, it is the angle between them, from 0 to pi.
		/// </summary>
		protected virtual bool ANG_SG1(int index, out double a, out double b)
		{
			float[] V1 = new float[3], V2 = new float[3];
			a = 0;
			b = 0;

			if (!GetSegment(index, Marker1, Marker2, V1) || !CVECT_2(V1, V2, index))
				return false;

			double[] v1 = { V1[0], V1[1], V1[2] }, v2 = { V2[0], V2[1], V2[2] };
			double[] n = new double[3];
			CPlan aPlan = GetItsPlan(false);
			if (aPlan != null && aPlan.GetNormal(index, n))
			{
				Project(v1, n);
				Project(v2, n);
				double[] c = Cross(v1, v2);
				a = Math.Atan2(Dot(c, n), Dot(v1, v2));
			}
			else
			{
				double n1 = Math.Sqrt(Dot(v1, v1)), n2 = Math.Sqrt(Dot(v2, v2));
				if (n1 == 0.0 || n2 == 0.0)
					return false;
				a = Math.Acos(Math.Max(-1.0, Math.Min(1.0, Dot(v1, v2) / (n1 * n2))));
			}

			double un = AccordToUnit(a);
			a = decide(a, un);
			LastDimTest = itsPlan != null ? itsPlan.DimTest : (short)3;
			return true;
		}

		protected static double Dot(double[] u, double[] v)
		{
			return u[0] * v[0] + u[1] * v[1] + u[2] * v[2];
		}

		protected static double[] Cross(double[] u, double[] v)
		{
			return new double[] { u[1] * v[2] - u[2] * v[1], u[2] * v[0] - u[0] * v[2], u[0] * v[1] - u[1] * v[0] };
		}

		/// <summary>
		/// Removes from v its component along the unit vector n.
		/// </summary>
		protected static void Project(double[] v, double[] n)
		{
			double d = Dot(v, n);
			for (int k = 0; k < 3; k++)
				v[k] -= d * n[k];
		}

		/// <summary>
		/// CVECT calcule un vecteur (normé) colinéaire à la droite dessinée par deux points
		/// </summary>
		protected virtual bool CVECT(float[] pt1, float[] pt2, float[] V)
		{
			for (int i = 0; i < 3; i++)
				V[i] = pt2[i] - pt1[i];
			double norm = Math.Sqrt(V[0] * V[0] + V[1] * V[1] + V[2] * V[2]);
			// Below 1e-6 the two points are taken as one and no direction exists.
			if (norm < 1e-6)
				return false;
			for (int i = 0; i < 3; i++)
				V[i] = (float)(V[i] / norm);
			return true;
		}

		/// <summary>
		/// The reference vector the segment V1 is measured against: here the X axis.
		/// </summary>
		protected virtual bool CVECT_2(float[] V1, float[] V2, int index)
		{
			V2[0] = 1;
			V2[1] = 0;
			V2[2] = 0;
			return true;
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

			CPlan aPlan = document?.Plans.GetPlanByName(fProjPlanName);
			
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
		/// <summary>
		/// Once the document's plans are read, the plan named in the file is found again.
		/// </summary>
		public void UpdatePlanPtr(CPlanArray plans)
		{
			if (!fDefinedByPlan || string.IsNullOrEmpty(fProjPlanName))
				return;
			CPlan aPlan = plans.GetPlanByName(fProjPlanName);
			if (aPlan != null)
				SetItsPlan(aPlan);
		}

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
			CMarkerVariable.CompleteDictionary(dictionary);
			dictionary.AddKeys(new string[] { XmlElem_CAngleVar, "Marker1", "Marker2", "AngleUnit", "Plan" });
		}

		public override void LoadFromXml(System.Xml.XmlReader reader)
		{
			base.LoadFromXml(reader);
			reader.ReadToFollowing(XmlElem_CAngleVar);
			Marker1Name = reader.GetAttribute("Marker1");
			Marker2Name = reader.GetAttribute("Marker2");
			AngleUnit = System.Xml.XmlConvert.ToInt16(reader.GetAttribute("AngleUnit") ?? "0");
			fProjPlanName = reader.GetAttribute("Plan") ?? String.Empty;
			fDefinedByPlan = fProjPlanName != String.Empty;
		}

		protected Ralralin.DocClasses.Plan_classes.CPlan GetProjPlan(System.Xml.XmlReader reader)
		{
			if ( !fDefinedByPlan )
				fProjPlanName = String.Empty;

			if ( fProjPlanName == String.Empty ) return null;

			CPlan aPlan = document?.Plans.GetPlanByName(fProjPlanName);
			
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
			writer.WriteStartElement(XmlElem_CAngleVar);
			writer.WriteAttributeString("Marker1", Marker1Name ?? "");
			writer.WriteAttributeString("Marker2", Marker2Name ?? "");
			writer.WriteAttributeString("AngleUnit", System.Xml.XmlConvert.ToString(AngleUnit));
			writer.WriteAttributeString("Plan", fDefinedByPlan ? fProjPlanName ?? "" : "");
			writer.WriteEndElement();
		}
	}
}
