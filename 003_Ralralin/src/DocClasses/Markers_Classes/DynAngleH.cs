/*
 * Measures an angle against a horizontal reference axis through a vertex on the video view.
 * CommonInit and MakeDynAxisPoint place the vertex Pt0 at the manipulated point, a reference Pt2
 * 50 pixels to its right and the needle point MeasPoint on that axis. InitBeforeDrawing,
 * FinishBuild, Copy and GetFrom hand the video-space vertex and reference to angle2DRangeFinder.
 * OnMouseMove asks that finder for the cursor's angle and turns it into a sweep counted from a
 * start angle held at 0, and OnMouseUp sets the counting sense from the sign of that sweep.
 * DrawMeasure paints the axis, a dashed guide and a pie for the sweep, and the same fields are
 * written and read back in XML and binary form in one fixed order.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Runtime.CompilerServices;
using Ralralin.DocClasses.DataAccess;
using Ralralin.DocClasses.Measure;
using Ralralin.DocClasses.Variable_Classes;

using Ralralin.Utility_classes;

using Ralralin.Application_classes;
using Ralralin.Document_Forms.MarkersForm;
using Ralralin.Document_Forms.ViewForms;
using static Ralralin.DocClasses.Measure.StaticMeasure;

namespace Ralralin.DocClasses.Markers_Classes
{
	public class DynAngleH : DynMeasure
	{
		/// <summary>
		/// Going by the code, Pt0 (vertex), Pt1 and Pt2 (reference point on the axis) are in view
		/// coordinates, because Pt0Video and Pt2Video are made from them through ToVideoPoint.
		/// </summary>
		protected Point Pt0; // Angle en coordonnées vidéo
		/// <summary>
		/// Pt1 starts 30 pixels right of the start point in CommonInit; it is copied and saved with
		/// the other points.
		/// </summary>
		protected Point Pt1;
		protected Point Pt2;
		/// <summary>
		/// Video-space copies of the vertex and the reference point; they are what
		/// angle2DRangeFinder works with.
		/// </summary>
		protected Point Pt0Video; 
		protected Point Pt2Video;

		/// <summary>
		/// Pie start in degrees; FixStartAngle keeps it at 0, and only OnMouseUp changes it, by
		/// inverting it when the sense flips.
		/// </summary>
		protected float startAngle;
		/// <summary>
		/// Signed sweep from startAngle, set in OnMouseMove; its sign picks the sense in OnMouseUp
		/// and the dashed-line start in DrawMeasure.
		/// </summary>
		protected float sweepAngle;
		/// <summary>
		/// Last angle taken from the finder, so a mouse move that yields the same angle skips the
		/// whole recomputation.
		/// </summary>
		protected float previousAngle;

		/// <summary>
		/// Set only by OnMouseUp, to ASC or DESC.
		/// </summary>
		protected AngleSense theAngleSense;    // Représente le sens de comptage des degrés


		//--- static members -----
		static string angleDefUnit; // Unité par défaut

		/// <summary>
		/// OnMouseMove reads angles from this finder; Copy, CommonInit, InitBeforeDrawing,
		/// FinishBuild, FinishBuildOnLoad and GetFrom give it Pt0 and Pt2 in video space.
		/// </summary>
		protected Angle2DRangeFinder angle2DRangeFinder = new Angle2DRangeFinder();


		protected const int AxisOffset = 10;

		public const string XmlElem_ClassName = "DynAngleH";

		//--- constructeurs -------

		static DynAngleH()
		{
			// Runs once, when the class is first used, so the default unit comes from the
			// preferences as they stand at that moment.
			angleDefUnit = Preferences.Measures.AngleHV_DefUnit;
		}

		#region ------- Constructors ------

		//------------------------------------------------------------
		//					DynAngle.makeRangeFinder
		// Constructeur d'un angle en deux étapes
		//------------------------------------------------------------
		public DynAngleH()
		{
		}

		//------------------------------------------------------------
		//				DynAngle.makeRangeFinder
		//------------------------------------------------------------
		public DynAngleH( Control control, Size videoSize, Point startPoint ):
				base(control, videoSize, startPoint)
		{
		}

		//------------------------------------------------------------
		//						DynAngle.CommonInit
		// Variables communes aux constructeurs
		//------------------------------------------------------------
		protected override void CommonInit()
		{
			// Base initialisation runs first, then the type code is overwritten with the
			// horizontal kind.
			base.CommonInit();
			typeOfMeasure = DynMeasureTypes.AngleHori;

			// The vertex takes the start point; the needle is moved 30 pixels to the right, so the
			// measure starts on the axis with no sweep.
			Pt0 = MeasPoint;
			PtCenter = Pt0;
			MeasPoint = new Point(MeasPoint.X + 30, MeasPoint.Y);
			Pt1 = MeasPoint;

			TypeVisualMarker = VisualMarkerType.Marker;

			// These video points are refreshed later by InitBeforeDrawing and FinishBuild once the
			// view conversion is used.
			angle2DRangeFinder.Pt0 = Pt0Video;
			angle2DRangeFinder.Pt2 = Pt2Video;
		}
		#endregion ------ Constructors ------

		//------------------------------------------------------------
		//							DynAngle.Copy
		//------------------------------------------------------------
		public override DynMeasure Copy()
		{
			// The new instance gets the same control, video size and start point; the angle state
			// is then copied in by Copy(DynMeasure).
			DynAngleH dynMeasure = new DynAngleH(control, videoSize, startPoint);

			dynMeasure.Copy(this);

			return dynMeasure;
		}

		//------------------------------------------------------------
		//							DynAngle.Copy
		//------------------------------------------------------------
		public override void Copy(DynMeasure srcDynMeasure)
		{
			base.Copy(srcDynMeasure);

			// The source must be a DynAngleH or a subclass; any other type makes srcDynAngle null
			// and the next line throws.
			DynAngleH srcDynAngle = srcDynMeasure as DynAngleH;

			Pt0 = srcDynAngle.Pt0;
			Pt1 = srcDynAngle.Pt1;
			Pt2 = srcDynAngle.Pt2;
			Pt0Video = srcDynAngle.Pt0Video;
			Pt2Video = srcDynAngle.Pt2Video;
			PtCenter = srcDynAngle.PtCenter;
			startAngle = srcDynAngle.startAngle;
			sweepAngle = srcDynAngle.sweepAngle;
			theAngleSense = srcDynAngle.theAngleSense;
			// The finder object is not copied, so its points are rebuilt from the copied video
			// points.
			angle2DRangeFinder.Pt0 = Pt0Video;
			angle2DRangeFinder.Pt2 = Pt2Video;
		}

		//---------------------------------------------------------------
		//							MeasureEnded
		//---------------------------------------------------------------
		public override bool MeasureEnded=> true;

		//-----------------------------------------------------	
		//					   DynMeasureTypeName
		//-----------------------------------------------------	
		public override string DynMeasureTypeName => "H";

		//---------------------------------------------------------------
		//							StartAngle
		//---------------------------------------------------------------
		public override float StartAngle => 0;

		//------------------------------------------------------------------
		//								EndColor
		//------------------------------------------------------------------
		protected override Color EndColor => Color.FromKnownColor(KnownColor.DarkMagenta);


		//------------------------------------------------------------------
		//								TextColor
		//------------------------------------------------------------------
		protected override Color TextColor => Color.FromKnownColor(KnownColor.DarkGreen);

		//------------------------------------------------------------------
		//								PieColor
		//------------------------------------------------------------------
		protected override Color PieColor => Color.FromArgb(150, 0xff, 0x80, 0x40);


		//------------------------------------------------------------------
		//  			  DynAngle.OnMouseMove
		//------------------------------------------------------------------
		public override void OnMouseMove(Point currPt)
		{
			// The needle follows the cursor on every move, whatever the marker number.
			MeasPoint = currPt;
			// Only markers 2 and 3 change the angle; any other marker only moves MeasPoint and
			// redraws.
			if (markerNum == 2 || markerNum == 3)
			{
				float newAngle = 0;
				if ((newAngle =  (float)angle2DRangeFinder.GetAngle(CPointM.ToPoint(MeasPoint.X, MeasPoint.Y))) != previousAngle)
				{
					// A cursor above the vertex (smaller Y on screen) reflects the finder angle: a
					// raw 30 becomes 330.
					if (currPt.Y < Pt0.Y)
					{
						newAngle = 360 - newAngle;
					}
					previousAngle = newAngle;
					// Sweep is measured from startAngle, which is 0 here and in DynAngleV.
					sweepAngle = ComputeSweepAngle(newAngle);
					float sweepANGLE;
					// The sweep and the finder's static Angle go through
					// AngleH.ConvertToFloatDegree; the result only selects the branch below.
					sweepANGLE = new AngleH().ConvertToFloatDegree((float)Angle2DRangeFinder.Angle, sweepAngle);
					float angleHancienNew = sweepANGLE;
					// At 180 or beyond in either direction only Pt1 is moved and startAngle is
					// kept; inside that range startAngle is also reset by FixStartAngle.
					if (angleHancienNew >= 180  || angleHancienNew <= -180 )
                    {
						fixPt1(markerNum, Pt0, MeasPoint);
					}
					else
                    {
						if (theAngleSense == AngleSense.ASC)
						{
							fixPt1(markerNum, Pt0, MeasPoint);
						}
						else
						{
							fixPt1(markerNum, Pt0, MeasPoint);
						}

						startAngle = FixStartAngle(newAngle);
					}
					
				}

			}

			// Called on every move, including moves that did not change the angle.
			RedoCommand();
		}

		//------------------------------------------------------
		//				ComputeSweepAngle
		// Calcule l'angle balayé par l'aiguille.
		//------------------------------------------------------
		protected virtual float ComputeSweepAngle(float newAngle)
		{
			// With startAngle 0 and a new angle of 330, the sweep is 330.
			float sweep;

			sweep = newAngle - startAngle;

			return sweep;
		}


		//------------------------------------------------------
		//				FixStartAngle
		// La base impose 0
		//------------------------------------------------------
		protected virtual float FixStartAngle(float newAngle)
		{
			return 0; // Imposé
		}


		//------------------------------------------------------------------
		//  			  DynAngle.OnMouseUp
		//------------------------------------------------------------------
		public override void OnMouseUp(int markerNum, Point position)
		{
			// Stores the release position before the sense is worked out.
			positionOrigin = position;

			AngleSense theAngle;

			// Within plus or minus 360, a sweep of 0 or more counts as ascending and a negative
			// one as descending: 45 gives ASC, -45 gives DESC.
			if (sweepAngle <= 360 || sweepAngle >= -360)
			{
				if (sweepAngle >= 0 || sweepAngle == 360)
				{
					theAngle = AngleSense.ASC;
				}
				else
				{
					theAngle = AngleSense.DESC;
				}
			}

			else
			{
				if (sweepAngle >= 0 && sweepAngle < 180)
				{
					theAngle = AngleSense.ASC;
				}
				else if (sweepAngle < 0 && sweepAngle > -180)
				{
					theAngle = AngleSense.DESC;
				}
				else
				{
					theAngle = AngleSense.DESC;
				}
			}

			// Only a change of sense touches startAngle, which becomes DynMeasure.InverseAngle of
			// itself; an unchanged sense leaves it as it was.
			if (theAngle != theAngleSense) // On a modifié le sens
			{
				float newStartAngle = DynMeasure.InverseAngle(startAngle);
				startAngle = newStartAngle;
				theAngleSense = theAngle;

			}
			// markerNum here is the parameter, which hides the field of the same name.
			EndBuild(markerNum);

		}

		//------------------------------------------------------------------
		//							DrawMeasure
		//------------------------------------------------------------------
		public override void DrawMeasure(ICineContainer cineContainer, UGraphics g, float timeValue)
		{
			// Registration and base drawing run before this class's own graphics.
			IsDrawn(markerNum, DynMeasureTypeName);
			base.DrawMeasure(cineContainer, g, timeValue);
			try
			{
				// A shared MarkersToPanelDyn with a zero Distance is replaced by
				// MarkersToPanelDynC; any exception is swallowed so drawing goes on.
				if (MoveSignals.MarkersToPanelDyn.Distance == 0)
				{
					MoveSignals.MarkersToPanelDyn = DynMeasure.MoveSignals.MarkersToPanelDynC;
				}
			}
			catch { }
			try
			{

				// Negative sweeps reach maxminUpdate before the visibility test, so hidden
				// measures still feed it.
				if (sweepAngle < 0)
					maxminUpdate(ref cineContainer, sweepAngle);

				if (!MakeVisible)
					return;
				#region ---------------- Draw Axis ------------------------
				Pen axisPen = new Pen(Color.Black);
				axisPen.Width = 2;

				// Pour l'angle alpha :

				float minAngleH =new AngleH().getMinMaxAngle(false);
				float maxAngleH = new AngleH().getMinMaxAngle(true);
				if (minAngleH > 180) minAngleH += -360;
				if (maxAngleH > 180) maxAngleH += -360;

				// A sweep outside [min, max] draws the measure in red; otherwise the fixed colour
				// below is used.
				if (sweepAngle>maxAngleH || sweepAngle<minAngleH) CouleurMesure = Color.Red;
				else CouleurMesure = Color.FromArgb(0xFF, 0x00, 0xF0);

				// Kept on the instance for use outside this call.
				this.cineContainer = cineContainer;


				// The vertex, reference and needle are rebuilt from CurrentManipPoint on every
				// draw.
				MakeDynAxisPoint();

			// The black segment always runs left by the axis length. The green one runs right when
			// the vertex X is below the axis length and left otherwise, 10 pixels longer in both
			// cases.
			if (Pt0.X < IgV.videoView.GetAxisLength(valNum))
			{
				axisPen = new System.Drawing.Pen(System.Drawing.Color.Black);
				g.DrawLine(axisPen, new Point(Pt0.X, Pt0.Y), new Point(Pt0.X - IgV.videoView.GetAxisLength(valNum), Pt0.Y));

				axisPen = new System.Drawing.Pen(System.Drawing.Color.LightGreen);
				g.DrawLine(axisPen, new Point(Pt0.X, Pt0.Y), new Point(Pt0.X + 10 + IgV.videoView.GetAxisLength(valNum), Pt0.Y));
			}
			else
			{
				axisPen = new System.Drawing.Pen(System.Drawing.Color.Black);
				g.DrawLine(axisPen, new Point(Pt0.X, Pt0.Y), new Point(Pt0.X - IgV.videoView.GetAxisLength(valNum), Pt0.Y));

				axisPen = new System.Drawing.Pen(System.Drawing.Color.LightGreen);
				g.DrawLine(axisPen, new Point(Pt0.X, Pt0.Y), new Point(Pt0.X - 10 - IgV.videoView.GetAxisLength(valNum), Pt0.Y));
			}
				#endregion ------------- Draw Axis ----------------------


				#region ------------ Dashed line between axis and pie ----------
				// Gray dashes 2 wide, or the hover colour at width 3 when the measure is selected.
				Pen PointPen = new Pen(Color.FromKnownColor(KnownColor.Gray));
				PointPen.Width = 2;
				PointPen.DashStyle = DashStyle.Dash;
				if (MakeSelected)
				{
					PointPen.Width = 3;
					PointPen.Color = DynMeasure.HoverColor;
				}

				// A positive sweep starts the dashes at the vertex, otherwise 10 pixels left of
				// it; both end below the needle on the vertex row.
				if (sweepAngle > 0)
					g.DrawLine(PointPen, (int)(Pt0.X), (int)(Pt0.Y), (int)(MeasPoint.X), (int)(Pt0.Y));
				else
					g.DrawLine(PointPen, (int)(Pt0.X - 10), (int)(Pt0.Y), (int)(MeasPoint.X), (int)(Pt0.Y));
				#endregion ---------- Dashed line between axis and pie ----------



				#region ---------------- Fill pie ------------------------
				// !!! Out of memory si sweepAngle==0  !!
				if (sweepAngle != 0)
				{
						// startAngle is truncated to int for the pie while the sweep stays a
						// float.
						if (sweepAngle > 0)
							PieUtil.FillPie(g, new Point(Pt0.X, Pt0.Y - 30), new Point(Pt0.X, Pt0.Y - 30), 60, Pt0.Y, (int)startAngle, sweepAngle, Color.FromArgb(0x35, 0x77, 0xa6), Color.FromArgb(0xFF, 0x33, 0x66));
						else
							PieUtil.FillPie(g, new Point(Pt0.X, Pt0.Y - 30), new Point(Pt0.X, Pt0.Y - 30), 60, Pt0.Y, (int)startAngle, sweepAngle, Color.FromArgb(0x35, 0x77, 0xa6), Color.FromArgb(0xFF, 0x33, 0x66));

				}
				#endregion ---------------- Fill pie ------------------------
			}
			catch { }

		}



		//------------------------------------------------------
		//				MakeDynAxisPoint
		//------------------------------------------------------
		protected virtual  void MakeDynAxisPoint(int radius = 30)
		{
			// The vertex is the current manipulation point, also converted to video space.
			Pt0 = new Point(CurrentManipPoint.X, CurrentManipPoint.Y);
			Pt0Video = IgV.videoToShowControl.ToVideoPoint(valNum, CurrentManipPoint.X, CurrentManipPoint.Y);
			// The reference lies 50 pixels right of the vertex, which makes the axis horizontal.
			Pt2 = new Point(Pt0.X + 50, Pt0.Y);

			// The needle sits radius pixels (30 by default) along the axis, so a fresh measure
			// shows no sweep.
			Point Y1 = new Point(Pt0.X + radius, Pt0.Y);

			MeasPoint = Y1;
		}


		//--------------------------------------------------------------
		//							FinishBuild
		//--------------------------------------------------------------
		public override void FinishBuild(CMarkers markers)
		{
			// Base work runs first; the video size is set on the finder before the view points are
			// converted to video space.
			base.FinishBuild(markers);

			angle2DRangeFinder.Pt0 = Pt0Video;
			angle2DRangeFinder.ChangeVideoSize(IgV.videoView.GetVideoSize(valNum));
			angle2DRangeFinder.Pt0 = IgV.videoToShowControl.ToVideoPoint(valNum, Pt0.X, Pt0.Y);
			angle2DRangeFinder.Pt2 = IgV.videoToShowControl.ToVideoPoint(valNum, Pt2.X, Pt2.Y);
		}


		//--------------------------------------------------------------
		//							FinishBuildOnLoad
		//--------------------------------------------------------------
		public override void FinishBuildOnLoad(CMarkers markers)
		{
			base.FinishBuildOnLoad(markers);

			// Same as FinishBuild, but the finder's video size is left unchanged.
			angle2DRangeFinder.Pt0 = IgV.videoToShowControl.ToVideoPoint(valNum, Pt0.X, Pt0.Y);
			angle2DRangeFinder.Pt2 = IgV.videoToShowControl.ToVideoPoint(valNum, Pt2.X, Pt2.Y);
		}

		//--------------------------------------------------------------
		//						InitBeforeDrawing
		// Contrairement à la classe de base, ne fait pas de calcul sur
		// P0 et P1
		//--------------------------------------------------------------
		protected override void InitBeforeDrawing(ICineContainer cineContainer)
		{
			// Initializations
			if (MouseAxisOffsetComputed)
				return;
			// Mouse offset: manipulation point minus the needle scaled back through
			// InverseScaleX/Y; the test offset gets the same value. The guard above makes this run
			// once until the flag is cleared.
			MouseAxisOffset = new Point(
						CurrentManipPoint.X - IgV.videoToShowControl.InverseScaleX(valNum, MeasPoint.X),
						CurrentManipPoint.Y - IgV.videoToShowControl.InverseScaleY(valNum, MeasPoint.Y)
					);
			TestMouseAxisOffset = new Point(
						CurrentManipPoint.X - IgV.videoToShowControl.InverseScaleX(valNum, MeasPoint.X),
						CurrentManipPoint.Y - IgV.videoToShowControl.InverseScaleY(valNum, MeasPoint.Y)
					);
			MouseAxisOffsetComputed = true;
			// The video vertex and the reference 50 pixels to its right are recomputed and passed
			// to the finder.
			Pt0Video = IgV.videoToShowControl.ToVideoPoint(valNum, Pt0.X, Pt0.Y);
			Pt2 = new Point(Pt0.X + 50, Pt0.Y);
				Pt2Video = IgV.videoToShowControl.ToVideoPoint(valNum, Pt2.X, Pt2.Y);

			angle2DRangeFinder.Pt0 = Pt0Video;
			angle2DRangeFinder.Pt2 = Pt2Video;
		}

		//--------------------------------------------------------------
		//						CompleteDictionary
		//--------------------------------------------------------------
		new public static void CompleteDictionary(XmlDictionary dictionary)
		{
			// Hides the base static method with new and delegates to XmlPerfData.
			XmlPerfData.CompleteDictionary(dictionary);
		}

		//------------------------------------------------------
		//						PutTo 
		//------------------------------------------------------
		public override void PutTo(XmlWriter writer)
		{
			// The class element wraps the base content and then each field; LoadFrom accepts these
			// children in any order.
			writer.WriteStartElement(XmlElem_ClassName);
			base.PutTo(writer);
			writer.WriteStartElement(XmlElem_Pt0);
			Pt0.PutTo(writer);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_Pt1);
			Pt1.PutTo(writer);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_Pt2);
			Pt2.PutTo(writer);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_Pt0Video);
			Pt0Video.PutTo(writer);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_Pt2Video);
			Pt2Video.PutTo(writer);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_StartAngle);
			writer.WriteValue(startAngle);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_SweepAngle);
			writer.WriteValue(sweepAngle);
			writer.WriteEndElement();

			writer.WriteStartElement(XmlElem_TheAngleSense);
			theAngleSense.PutTo(writer);
			writer.WriteEndElement();

			writer.WriteEndElement();   // Tout DynAngle
		}

		//------------------------------------------------------
		//						LoadFrom
		// On suppose que l'élément "DynAngleH" a déjà été trouvé
		// mais pas lu
		//------------------------------------------------------
		public override void LoadFrom(XmlReader reader)
		{
			// Acts only when the reader is on a DynAngleH element; a child with any other name
			// ends the loop.
			if (reader.Name == XmlElem_ClassName)
			{
				if (!reader.IsEmptyElement)
				{
					reader.Read();
					while (reader.NodeType == XmlNodeType.Element)
					{
						if (reader.Name == XmlElem_Pt0)
						{
							Pt0 = new Point();
							Pt0.LoadFrom(reader);
						}
						else if (reader.Name == XmlElem_Pt1)
						{
							Pt1 = new Point();
							Pt1.LoadFrom(reader);
						}
						else if (reader.Name == XmlElem_Pt2)
						{
							Pt2 = new Point();
							Pt2.LoadFrom(reader);
						}
						else if (reader.Name == XmlElem_Pt0Video)
						{
							Pt0Video = new Point();
							Pt0Video.LoadFrom(reader);
						}
						else if (reader.Name == XmlElem_Pt2Video)
						{
							Pt2Video = new Point();
							Pt2Video.LoadFrom(reader);
						}
						else if (reader.Name == XmlElem_StartAngle)
						{
							// Read steps onto the text, ReadContentAsFloat consumes it, and the
							// last Read moves past the end tag.
							reader.Read();
							startAngle = reader.ReadContentAsFloat();
							reader.Read();
						}
						else if (reader.Name == XmlElem_SweepAngle)
						{
							reader.Read();
							sweepAngle = reader.ReadContentAsFloat();
							reader.Read();
						}
						else if (reader.Name == XmlElem_TheAngleSense)
						{
							theAngleSense = DynMeasure.AngleSenseFrom(reader);
							reader.Read();
						}
						else
							break;      // ??? sinon on risque une boucle sans fin
					}
					// Consumes the closing DynAngleH tag; a populated element returns here without
					// touching the finder.
					reader.Read();
					return;
				}
			}

			// Reached only when the element is empty or the reader is on another name.
			angle2DRangeFinder.Pt0 = Pt0Video;
			angle2DRangeFinder.Pt2 = Pt2Video;
		}

		//------------------------------------------------------
		//						PutTo 
		//------------------------------------------------------
		public override void PutTo(BinaryWriter bWriter)
		{
			// Base fields come first, then ten ints for the points, two floats and the sense as an
			// int; GetFrom reads them back in exactly this order.
			base.PutTo(bWriter);

			bWriter.Write(Pt0.X);
			bWriter.Write(Pt0.Y);
			bWriter.Write(Pt1.X);
			bWriter.Write(Pt1.Y);
			bWriter.Write(Pt2.X);
			bWriter.Write(Pt2.Y);
			bWriter.Write(Pt0Video.X);
			bWriter.Write(Pt0Video.Y);
			bWriter.Write(Pt2Video.X);
			bWriter.Write(Pt2Video.Y);

			bWriter.Write(startAngle);
			bWriter.Write(sweepAngle);
			bWriter.Write((int)theAngleSense);
		}

		//------------------------------------------------------
		//						GetFrom 
		//------------------------------------------------------
		public override void GetFrom(BinaryReader bReader, int version)
		{
			// version is passed only to the base; this class's layout does not depend on it.
			base.GetFrom(bReader, version);

			Pt0 = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			Pt1 = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			Pt2 = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			Pt0Video = new Point(bReader.ReadInt32(), bReader.ReadInt32());
			Pt2Video = new Point(bReader.ReadInt32(), bReader.ReadInt32());

			startAngle = bReader.ReadSingle();
			sweepAngle = bReader.ReadSingle();
			// The sense is stored as its integer value and cast back here.
			theAngleSense = (AngleSense)bReader.ReadInt32();

			angle2DRangeFinder.Pt0 = Pt0Video;
			angle2DRangeFinder.Pt2 = Pt2Video;
		}

	}
}
