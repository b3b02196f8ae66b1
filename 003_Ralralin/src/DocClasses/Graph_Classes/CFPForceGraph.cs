/*
 * Defines force-plate curve graphs and undo commands for their display flags. CFPGraph ties a
 * curve graph to one force plate through nuPF and an Axis number, and reads or writes Axis as a
 * versioned XML element. CFPTravelGraph adds two flags, one to draw the plate outline and one for
 * the plate axes, and persists them the same way. Its context-menu handlers never set those flags
 * directly: each builds an UndoCmd_ShowFPFrame or UndoCmd_ShowFPAxis holding the negated value and
 * hands it to DoCmd. UndoCmd_JoinFPVectors toggles joinEndVectors on a CFPForceGraph in the same
 * way.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using System.Numerics;
using Ralralin.Utility_classes;
using Ralralin.Document_Forms.GraphDefForms;
using Ralralin.DocClasses.AD_Classes;


namespace Ralralin.DocClasses.Graph_Classes
  {
  /// <summary>
  /// Undoable change of joinEndVectors. Undo restores the value the flag had when the command was
  /// built, so build it before the flag changes.
  /// </summary>
  public class UndoCmd_JoinFPVectors : UndoCommand
    {
    private CFPForceGraph graph;
    private bool vectorsJoined;
    private bool oldValJoinFp;

    //=============================================================================
    public UndoCmd_JoinFPVectors(CFPForceGraph aGraph, bool joinVectors)
      {
      graph = aGraph;
      vectorsJoined = joinVectors;
      // Captured now, not in Do, so Undo returns to the state before this command ran.
      oldValJoinFp = graph.joinEndVectors;
      }


    //-----------------------------------------------------------------------------
    public override void Do()
      {
      graph.joinEndVectors=vectorsJoined;
      }

    //-----------------------------------------------------------------------------
    public override void Undo()
      {
      graph.joinEndVectors=oldValJoinFp;
      }

    //-----------------------------------------------------------------------------
    public override void Redo()
      {
      // Redo reapplies the same value as Do.
      graph.joinEndVectors=vectorsJoined;
      }

    //-----------------------------------------------------------------------------
    public override string GetText()
      {
      return "Fp-Vektoren verbinden";
      }
    }



  //===========================================================================
  // class CFPGraph
  //
  public class CFPGraph : CCurveXY
    {
    /// <summary>
    /// Compared against CForcePlate.nuForcePlate in DependOn_FP and DrawForcePlateFrame to choose
    /// the plate.
    /// </summary>
    public short nuPF;            // Forceplate index
    public short  Axis;
    public const string XmlElem_CFPGraph = "CFPGraph";
    public const string IOElem_Version = "Version";
    public const string XmlElem_Axis = "Axis";

    //=============================================================================
    public CFPGraph()
      {
      }


    //-----------------------------------------------------------------------------
    public CFPGraph(IDocument aDoc)
      : base(aDoc)
      {
      }



    //-----------------------------------------------------------------------------
    public override void Copy(CGraph aGraph)
      {
      base.Copy(aGraph);
      // The cast gives null for other graph types, and the next line would then throw, so aGraph
      // must be a CFPGraph.
      var theGraph = aGraph as CFPGraph;

      nuPF = theGraph.nuPF;
      Axis        = theGraph.Axis;
      }



    //-----------------------------------------------------------------------------
    public override void UpdateGraphDef()
      {
      base.UpdateGraphDef();
      }



    //-----------------------------------------------------------------------------
    public override void CopyOwnMembers(CGraph theGraph)
      {
      // Copies in the other direction, from this graph into theGraph, which must also be a
      // CFPGraph for the same reason.
      var aGraph = theGraph as CFPGraph;
      aGraph.nuPF  = nuPF;
      aGraph.Axis = Axis;
      }



    //-----------------------------------------------------------------------------
    public override void DoBeforeDrawing()
      {
      base.DoBeforeDrawing();
      // CurveGraphics is used as a count, so the last curve has index CurveGraphics-1. With zero
      // curves no points are fetched.
      if (CurveGraphics>0)
        GetCurvePoints((Curve)GetCurve(CurveGraphics-1));
      }


    //-----------------------------------------------------------------------------
    public override bool DependOn_FP(CForcePlate aFP)
      {
      // True only when this graph's plate number equals the given plate's number. Any other plate
      // is treated as unrelated.
      if (nuPF==aFP.nuForcePlate)
        return true;
      return false;
      }


    //-----------------------------------------------------------------------------
    protected virtual void DefineVariables()
      {
      }





    //-----------------------------------------------------------------------------
    public static void CompleteDictionary(XmlDictionary dictionary)
      {
      // Registers the element name so the XML dictionary knows it.
      dictionary.Add(XmlElem_CFPGraph);
      }



    //-----------------------------------------------------------------------------
    public override void LoadFromXml(XmlReader reader)
      {
      reader.MoveToContent();
      // Reads sibling elements until a non-element node appears. Unknown elements are skipped, so
      // extra data in the file does no harm.
      while (reader.NodeType==XmlNodeType.Element)
        {
        var element = reader.LocalName;

        if (element==XmlElem_CGraph)
          {
          // No Skip follows here, so the base reader must move past the CGraph element itself, or
          // the loop would stay on it.
          base.LoadFromXml(reader);
          continue;
          }

        if (element==XmlElem_CFPGraph)
          {
          int Version = XmlConvert.ToInt16(reader.GetAttribute(IOElem_Version));
          // Only version 1 is read. Any other version leaves Axis as it was and the element is
          // still skipped.
          switch (Version)
            {
            case 1:
              Axis  = XmlConvert.ToInt16(reader.GetAttribute(XmlElem_Axis));
              break;
            }
          // Attributes are read before Skip, because Skip moves the reader off this element.
          reader.Skip();
          continue;
          }
        reader.Skip();
        }
      }



    //-----------------------------------------------------------------------------
    public override void PutTo(XmlWriter writer)
      {
      // Only Axis is written here. nuPF is not part of this element.
      writer.WriteStartElement(XmlElem_CFPGraph);
        writer.WriteAttributeString(IOElem_Version,"1");
        writer.WriteAttributeString(XmlElem_Axis,Axis.ToString());
      writer.WriteEndElement();
      // Writes a newline as text after the element.
      writer.WriteString("\n");
      }

    } // End of class CFPGraph



  public class CFPTravelGraph : CFPGraph
    {
    /// <summary>
    /// When set, DrawContent draws the plate rectangle under the curve. Toggled through
    /// UndoCmd_ShowFPFrame.
    /// </summary>
    public bool showFPFrame;
    public bool showFPAxis;


    public const string XmlElem_CFPTravelGraph = "CFPTravelGraph";
    public const string XmlElem_showFPAxis = "showFPAxis";
    public const string XmlElem_showFPFrame = "showFPFrame";

    //=============================================================================
    public CFPTravelGraph()
      {
      }

    //-----------------------------------------------------------------------------
    public CFPTravelGraph(IDocument aDoc)
      : base(aDoc)
      {
      }



    //-----------------------------------------------------------------------------
    public override CGraph Copy()
      {
      return null;
      }



    //-----------------------------------------------------------------------------
    public override void CopyOwnMembers(CGraph theGraph)
      {
      var aGraph = theGraph as CFPTravelGraph;
      aGraph.showFPFrame=showFPFrame;
      aGraph.showFPAxis=showFPAxis;
      }




    //-----------------------------------------------------------------------------
    protected override void DefineVariables()
      {
      base.DefineVariables();
      }



    //-----------------------------------------------------------------------------
    protected override void DrawContent()
      {
      // The frame is drawn first, so the curve drawn by the base is painted over it.
      DrawForcePlateFrame();
      base.DrawContent();
      }



    //-----------------------------------------------------------------------------
    // Draws the outline of plate nuPF, in the scale of the travel curve
    private void DrawForcePlateFrame()
      {
      // Draws nothing if the flag is off, there is no graphics or document, or there are no curves
      // to take the scale from.
      if (!showFPFrame || currGraphics==null || Doc==null || CurveGraphics==0)
        return;
      // Picks the first plate whose number matches nuPF. If none matches, no frame is drawn.
      CForcePlate plate = Doc.ForcePlates.FirstOrDefault(fp => fp.nuForcePlate==nuPF);
      if (plate==null)
        return;
      // Plate values in its own axes are centred on the plate
      double cx = plate.inLocalCoordinateSystem ? 0.0 : plate.GetOrigine().X;
      double cy = plate.inLocalCoordinateSystem ? 0.0 : plate.GetOrigine().Y;
      Curve curve = GetCurve(CurveGraphics-1);
      // Opposite corners are the centre plus or minus half the length and width. For example, a
      // local plate with length 600 and width 400 gives corners (-300,-200) and (300,200), mapped
      // through the last curve's scale.
      Point p1 = curve.ValueToPoint(cx-plate.itsLength/2.0, cy-plate.itsWidth/2.0);
      Point p2 = curve.ValueToPoint(cx+plate.itsLength/2.0, cy+plate.itsWidth/2.0);
      // Min and Abs make the rectangle valid even when the mapping flips an axis, such as screen Y
      // growing downward, so that p1 ends up below or right of p2.
      using (Pen pen = new Pen(CurveColor))
        currGraphics.DrawRectangle(pen, Math.Min(p1.X,p2.X), Math.Min(p1.Y,p2.Y), Math.Abs(p2.X-p1.X), Math.Abs(p2.Y-p1.Y));
      }



    //-----------------------------------------------------------------------------
    protected override void DrawBackground(Rectangle aRect)
      {
      base.DrawBackground(aRect);
      }



    //-----------------------------------------------------------------------------
    public static void CompleteDictionary(XmlDictionary dictionary)
      {
      dictionary.Add(XmlElem_CFPTravelGraph);
      }



    //-----------------------------------------------------------------------------
    public override void LoadFromXml(XmlReader reader)
      {
      reader.MoveToContent();
      while (reader.NodeType==XmlNodeType.Element)
        {
        var element = reader.LocalName;

        if (element==XmlElem_CGraph)
          {
          base.LoadFromXml(reader);
          continue;
          }

        if (element==XmlElem_CFPTravelGraph)
          {
          // Same versioned scheme as CFPGraph: version 1 carries both flags as XML booleans.
          int Version = XmlConvert.ToInt16(reader.GetAttribute(IOElem_Version));
          switch (Version)
            {
            case 1:
              showFPAxis  = XmlConvert.ToBoolean(reader.GetAttribute(XmlElem_showFPAxis));
              showFPFrame = XmlConvert.ToBoolean(reader.GetAttribute(XmlElem_showFPFrame));
              break;
            }
          reader.Skip();
          continue;
          }
        reader.Skip();
        }
      }



    //-----------------------------------------------------------------------------
    public override void PutTo(XmlWriter writer)
      {
      writer.WriteStartElement(XmlElem_CFPTravelGraph);
        writer.WriteAttributeString(IOElem_Version,"1");
        // XmlConvert writes "true" or "false", which the reader's XmlConvert.ToBoolean accepts.
        writer.WriteAttributeString(XmlElem_showFPAxis,XmlConvert.ToString(showFPAxis));
        writer.WriteAttributeString(XmlElem_showFPFrame,XmlConvert.ToString(showFPFrame));
      writer.WriteEndElement();
      writer.WriteString("\n");
      }



    //-----------------------------------------------------------------------------
    public override void GetFrom(CSagaFile stream)
      {
      base.GetFrom(stream);
      }



    //-----------------------------------------------------------------------------
    public override void BuildContextMenu(ContextMenuStrip menu)
      {
      // Adds the two toggle items, then a separator, then the base graph's items.
      menu.Items.Add("Plattenrahmen zeichnen",null,(a,b) => OnShowFPFrameClick(a,b));
      menu.Items.Add("Plattenachsen zeichnen",null,(a,b) => OnShowFPAxisClick(a,b));
      menu.Items.Add("-");
      base.BuildContextMenu(menu);
      }


    //-----------------------------------------------------------------------------
    private void OnShowFPFrameClick(object a, EventArgs b)
      {
      // Passes the negated flag, so each click flips the frame setting as one undoable step.
      var cmd = new UndoCmd_ShowFPFrame(this,!showFPFrame);
      DoCmd(cmd);
      }



    //-----------------------------------------------------------------------------
    private void OnShowFPAxisClick(object a, EventArgs b)
      {
      // Same toggle pattern for the axes flag.
      var cmd = new UndoCmd_ShowFPAxis(this,!showFPAxis);
      DoCmd(cmd);
      }

    //-----------------------------------------------------------------------------
    protected override GraphEditor CreateEditor()
      {
      return null;
      }

    } // End of class CFPTravelGraph



  /// <summary>
  /// Undoable setting of showFPFrame. The prior value is taken when the command is built.
  /// </summary>
  public class UndoCmd_ShowFPFrame : UndoCommand
    {
    private CFPTravelGraph graph;
    private bool doValue;
    private bool oldValue;

    //=============================================================================
    public UndoCmd_ShowFPFrame(CFPTravelGraph aGraph, bool showFPFrame)
      {
      graph = aGraph;
      doValue= showFPFrame;
      oldValue = graph.showFPFrame;
      }


    //-----------------------------------------------------------------------------
    public override void Do()
      {
      graph.showFPFrame = doValue;
      }


    //-----------------------------------------------------------------------------
    public override void Undo()
      {
      graph.showFPFrame = oldValue;
      }


    //-----------------------------------------------------------------------------
    public override void Redo()
      {
      graph.showFPFrame=doValue;
      }


    //-----------------------------------------------------------------------------
    public override string GetText()
      {
      // The label names the state being applied, not the state before.
      if (doValue)
        return "Plattenrahmen zeichnen";
      else
        return "Plattenrahmen nicht zeichnen";
      }
    }




  //===========================================================================
  public class UndoCmd_ShowFPAxis : UndoCommand
    {
    private CFPTravelGraph graph;
    private bool doValue;
    private bool oldValue;

    //=============================================================================
    public UndoCmd_ShowFPAxis(CFPTravelGraph aGraph, bool showFPAxis)
      {
      // The old value is captured at construction, as in UndoCmd_ShowFPFrame.
      graph = aGraph;
      doValue= showFPAxis;
      oldValue = graph.showFPAxis;
      }


    //-----------------------------------------------------------------------------
    public override void Do()
      {
      graph.showFPAxis = doValue;
      }


    //-----------------------------------------------------------------------------
    public override void Undo()
      {
      graph.showFPAxis = oldValue;
      }


    //-----------------------------------------------------------------------------
    public override void Redo()
      {
      graph.showFPAxis=doValue;
      }


    //-----------------------------------------------------------------------------
    public override string GetText()
      {
      // The label follows doValue, so it matches what Do and Redo set.
      if (doValue)
        return "Plattenachsen zeichnen";
      else
        return "Plattenachsen nicht zeichnen";
      }
    }


  }
