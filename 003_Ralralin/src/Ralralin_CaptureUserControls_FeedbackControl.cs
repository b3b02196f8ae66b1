/*
 * Declares feedback control kinds and what every feedback control provides: name, kind and
 * variable, setup from a document plus key/value pairs, cloning, an editor, geometry, drawing,
 * colours, an optional photo and an optional submenu.
 */
using System.Drawing;
using System.Security.Permissions;
using Ralralin.Application_classes;
using System.ComponentModel;
using System.Windows.Forms;
using Ralralin.CaptureUserControls.FeedbackControlEditors;
using Ralralin.UserControls;

namespace Ralralin
{
  namespace CaptureUserControls
  {
    public enum FeedbackControlType
    {
      Video,
      GigECamera,
      Dyn_OscilloYt,
      Dyn_OscilloYX,
      View3DRT
    };

    public interface IFeedbackControl
    {
      string Name { get; set; }
      Ralralin.UserControls.ControlKind Kind { get; set; }
      string VarName { get; set; }
      /// <summary>
      /// init is a list of (Key, Value) tuples, so keys may repeat and keep their order.
      /// </summary>
      void Init(Ralralin.DocClasses.IDocument doc, System.Collections.Generic.List<(string Key, object Value)> init);
      /// <summary>
      /// Two Clone forms: one returns a control, the other takes a source control and returns
      /// nothing.
      /// </summary>
      IFeedbackControl Clone();
      void Clone(IFeedbackControl srcIFBControl);
      Ralralin.CaptureUserControls.FeedbackControlEditors.FeedbackControlEditor Editor { get; set; }
      void OpenEditor();
      void Dispose();
      void Init();
      bool IsCreated { get; }
      bool IsDynamic { get; }
      Point Location { get; set; }
      Size Size { get; set; }
      Size MinimumSize { get; set; }
      Rectangle Bounds { get; set; }

      void Draw(Graphics g);
      Color ForeColor { get; set; }
      bool SameBackColorAsForm { get; set; }
      Color BackColor { get; set; }
      /// <summary>
      /// CanTakePhoto pairs with Photo, which is a Bitmap.
      /// </summary>
      bool CanTakePhoto { get; }
      Bitmap Photo { get; }
      bool HasSubMenu { get; }
      void AddSubMenuTo(ToolStripMenuItem subMenu);
    }
  }
}
