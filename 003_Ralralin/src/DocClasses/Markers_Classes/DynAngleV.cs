/*
 * Reuses all of the horizontal angle's mouse handling, drawing and storage, and changes only the
 * geometry and the finder. MakeDynAxisPoint and InitBeforeDrawing put the reference point 50
 * pixels above the vertex and the needle radius pixels above it. FinishBuild swaps the range
 * finder for the one returned by MakeRangeFinderV and gives it only the vertex. In XML the
 * horizontal element is nested inside a DynAngleV element, and LoadFrom unwraps that layer before
 * delegating.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using System.Runtime.CompilerServices;
using Ralralin.DocClasses.DataAccess;
using Ralralin.Utility_classes;
using Ralralin.DocClasses.Measure;
using Ralralin.DocClasses.Variable_Classes;
using Ralralin.Application_classes;
using Ralralin.Document_Forms.MarkersForm;
using static Ralralin.DocClasses.Measure.StaticMeasure;
using Ralralin.Document_Forms.ViewForms;

namespace Ralralin.DocClasses.Markers_Classes
{
	/// <summary>
	/// Vertical angle: same logic as DynAngleH, but the reference axis points up from the vertex.
	/// </summary>
	public class DynAngleV : DynAngleH
	{
		public const string XmlElem_ClassName = "DynAngleV";
        //--------------- Constructors ---------------
        #region Constructors ---------------

        //------------------------------------------------------------
        //					DynAngle.makeRangeFinder
        // Constructeur d'un angle en deux étapes
        //------------------------------------------------------------
        public DynAngleV():
        base()
		{
			// Set after the base constructor has run, so it replaces any horizontal type code set
			// there.
			typeOfMeasure = DynMeasureTypes.AngleVerti;
		}

		//------------------------------------------------------------
		//				DynAngle.makeRangeFinder
		//------------------------------------------------------------
		public DynAngleV( Control control, Size videoSize, Point startPoint ):
				base(control, videoSize, startPoint)
		{
			// Same override for the three-argument path used by Copy.
			typeOfMeasure = DynMeasureTypes.AngleVerti;
		}

		#endregion Constructors ---------------


		//------------------------------------------------------------
		//							DynAngle.Copy
		//------------------------------------------------------------
		public  override DynMeasure Copy()
		{
			// Creating a DynAngleV keeps the vertical kind in the copy; the inherited
			// Copy(DynMeasure) moves the fields.
			DynAngleV dynMeasure = new DynAngleV(control, videoSize, startPoint);

			dynMeasure.Copy(this);

			return dynMeasure;
		}

		//-------------------------------------------------------------------
		//						DynMeasureType
		//-------------------------------------------------------------------
		public override string DynMeasureTypeName => "V";

		//------------------------------------------------------
		//				ComputeSweepAngle
		// Calcule l'angle balayé par l'aiguille.
		//------------------------------------------------------
		protected override float ComputeSweepAngle(float newAngle)
		{
			float sweep;

			// With startAngle 0 and a new angle of 90, the sweep is 90.
			sweep = newAngle - startAngle;

			return sweep;
		}


		//------------------------------------------------------
		//				FixStartAngle
		// La base impose 0
		//------------------------------------------------------
		protected override float FixStartAngle( float newAngle )
        {
            // As in the horizontal form, the sweep is counted from the vertical axis.
            return 0; // Imposé
        }


        //------------------------------------------------------
        //				MakeDynAxisPoint
        //------------------------------------------------------
        protected override void MakeDynAxisPoint(int radius = 30)
		{
			Pt0 = new Point(CurrentManipPoint.X, CurrentManipPoint.Y);
			Pt0Video = IgV.videoToShowControl.ToVideoPoint(valNum, CurrentManipPoint.X, CurrentManipPoint.Y);
			// Smaller Y is higher on screen, so the reference lies 50 pixels straight above the
			// vertex.
			Pt2 = new Point(Pt0.X, Pt0.Y - 50);

			// The needle starts radius pixels above the vertex, on the vertical axis, so there is
			// no sweep yet.
			Point Y1 = new System.Drawing.Point(Pt0.X, Pt0.Y - radius);

			MeasPoint = Y1;
		}


        //--------------------------------------------------------------
        //							FinishBuild
        //--------------------------------------------------------------
        public override void FinishBuild(CMarkers markers)
        {
            // The base sets the horizontal finder points first; the finder is then replaced by
            // MakeRangeFinderV and only its vertex is set here.
            base.FinishBuild(markers);

            angle2DRangeFinder = angle2DRangeFinder.MakeRangeFinderV();
            angle2DRangeFinder.Pt0 = Pt0Video;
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

            // Unlike the base, only MouseAxisOffset is computed; TestMouseAxisOffset is left as it
            // was.
            MouseAxisOffset = new Point(
                        CurrentManipPoint.X - IgV.videoToShowControl.InverseScaleX(valNum, MeasPoint.X),
                        CurrentManipPoint.Y - IgV.videoToShowControl.InverseScaleY(valNum, MeasPoint.Y)
                    );

			MouseAxisOffsetComputed = true;

            Pt0Video = IgV.videoToShowControl.ToVideoPoint(valNum, Pt0.X, Pt0.Y);
            // The vertical reference 50 pixels above the vertex, converted to video space; only
            // the vertex is passed on to the finder.
            Pt2 = new Point(Pt0.X, Pt0.Y - 50);
            Pt2Video = IgV.videoToShowControl.ToVideoPoint(valNum, Pt2.X, Pt2.Y);
            
			angle2DRangeFinder.Pt0 = Pt0Video;
        }

        //--------------------------------------------------------------
        //						CompleteDictionary
        //--------------------------------------------------------------
        new public static void CompleteDictionary(XmlDictionary dictionary)
        {
            // Hides the base static with new and delegates to XmlPerfData.
            XmlPerfData.CompleteDictionary(dictionary);
        }

        //------------------------------------------------------
        //						PutTo
        //------------------------------------------------------
        public override void PutTo(XmlWriter writer)
        {
            // The output is DynAngleV containing the whole DynAngleH element.
            writer.WriteStartElement(XmlElem_ClassName);
            base.PutTo(writer);
            writer.WriteEndElement();   // Toute DynAngle
        }


        //------------------------------------------------------
        //						LoadFrom
        // On suppose que l'élément "DynAngleV" a déjà été trouvé
        // mais pas lu
        //------------------------------------------------------
        public override void LoadFrom(XmlReader reader)
        {
            // Steps into the DynAngleV element, lets the base read the DynAngleH child, then
            // consumes the outer end tag; an empty element is stepped over, and any other name
            // leaves the reader untouched.
            if (reader.Name == XmlElem_ClassName)
            {
                if (!reader.IsEmptyElement)
                {
                    reader.Read();
                    base.LoadFrom(reader);
                    reader.ReadEndElement();
                }
                else
                    reader.Read();
            }
        }
    }
}
