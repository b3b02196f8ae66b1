/*
 * Draws a list of ShapesView bitmaps, each scaled into its destination rectangle, and overlays the
 * shape bitmaps of selected elements, with the element under the mouse drawn last using highlight
 * attributes. Mouse moves hit-test the views, track the hovered element and update tooltip, cursor
 * and the ElementHitted event when it changes. Clicks raise ElementClicked on an element, or
 * ViewClicked when only a view area is hit. Selection accepts only members of Elements, each at
 * most once, and derived classes provide the overlay ImageAttributes through BuildImageAttributes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace IxlaLix
{
    /// <summary>
    /// Selector of shapes.
    /// </summary>
    public class GraphicElementSelector : UserControl
    {
        /// <summary>
        /// Collection of views
        /// </summary>
        public List<ShapesView> Views { get; private set; } = new List<ShapesView>();

        /// <summary>
        /// Collection of all elements
        /// </summary>
        public List<Element> Elements { get; private set; } = new List<Element>();

        /// <summary>
        /// Selected elements
        /// </summary>
        public List<Element> SelectedElements { get; private set; } = new List<Element>();

        /// <summary>
        /// Raised only when the hovered element changes, not on every mouse move over the same
        /// element.
        /// </summary>
        public event EventHandler<ElementHittedEventArgs> ElementHitted;

        public event EventHandler<ElementHittedEventArgs> ElementClicked;

        public event EventHandler<ViewEventArgs> ViewClicked;

        /// <summary>
        /// Element currently under the mouse, or null; it is drawn last with highlight attributes
        /// and skipped in the selected pass.
        /// </summary>
        private Element hitElement;

        /// <summary>
        /// When null, selected overlays are drawn without color adjustment.
        /// </summary>
        protected ImageAttributes SelectedImageAttributes;

        protected ImageAttributes HighlightImageAttributes;

        private System.ComponentModel.IContainer components;

        private ToolTip toolTip1;

        public bool ShowTooltip { get => toolTip1.Active; set => toolTip1.Active = value; }

        public GraphicElementSelector()
        {
            InitializeComponent();
            // Each hover change invalidates the whole control, so double buffering keeps the
            // repaint from flickering.
            DoubleBuffered = true;
            Margin = new Padding(0);
            // Virtual call in the constructor: an override runs before the derived constructor
            // body, so it cannot rely on fields set there.
            BuildImageAttributes();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Destination rectangles depend on the client size, so a resize needs a full repaint.
            Invalidate();
        }

        protected virtual void BuildImageAttributes()
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            DrawTo(e.Graphics, ClientRectangle);
        }

        public virtual void DrawTo(Graphics g, Rectangle clientRectangle)
        {
            foreach (var view in Views)
            {
                Rectangle destRect = view.GetDestinationRect(clientRectangle);
                DrawViewTo(g, view, destRect);
            }
        }

        protected virtual void DrawViewTo(Graphics g, ShapesView view, Rectangle destRect)
        {
            // The view bitmap's size serves as the source rectangle for every overlay, so shape
            // bitmaps line up with the base image pixel for pixel.
            Size sourceSize = view.Bitmap.Size;
            g.DrawImage(view.Bitmap, destRect);

            // Iterate selected elements
            foreach (var item in SelectedElements)
            {
                // The hovered element is skipped here so it is drawn once, highlighted, below.
                if (item == hitElement) continue;
                // Iterate representations
                foreach (var rep in item.Representations)
                {
                    // Reference comparison: only representations that belong to the view being
                    // drawn are overlaid.
                    if (rep.view == view)
                    {
                        if (SelectedImageAttributes != null)
                        {
                            g.DrawImage(rep.shape.Bitmap, destRect, 0, 0, sourceSize.Width, sourceSize.Height, GraphicsUnit.Pixel, SelectedImageAttributes);
                        }
                        else
                        {
                            g.DrawImage(rep.shape.Bitmap, destRect);
                        }
                    }
                }
            }
            //Draw hit element
            if (hitElement != null)
            {
                // Draw highlighted
                foreach (var rep in hitElement.Representations)
                {
                    if (rep.view == view)
                    {
                        if (HighlightImageAttributes != null)
                        {
                            g.DrawImage(rep.shape.Bitmap, destRect, 0, 0, sourceSize.Width, sourceSize.Height, GraphicsUnit.Pixel, HighlightImageAttributes);
                        }
                        else
                        {
                            g.DrawImage(rep.shape.Bitmap, destRect);
                        }
                    }
                }

            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            ShapesView hitView;
            // This local shadows the hitElement field and is used only to choose the event.
            var hitElement = IsHittedElement(e.X, e.Y, out hitView);
            if (hitElement != null)
            {
                ElementClicked?.Invoke(this, new ElementHittedEventArgs() { ElementHitted = hitElement, ViewHitted = hitView });
            }
            else
            {
                // The view-area test runs only when no element was hit.
                var hitBitmapShapeView = IsHittedView(e.X, e.Y);
                if (hitBitmapShapeView != null)
                {
                    ViewClicked?.Invoke(this, new ViewEventArgs() { View = hitBitmapShapeView });
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // See if mouse cursor is over an element
            ShapesView hitView;
            var hitElement = IsHittedElement(e.X, e.Y, out hitView);
            if (hitElement != null)
            {
                // Repaint, cursor change and event happen only when hovering moves onto a
                // different element.
                if (this.hitElement != hitElement)
                {
                    this.hitElement = hitElement;
                    toolTip1.SetToolTip(this, hitElement.Name);
                    Invalidate();
                    Cursor = Cursors.Hand;
                    ElementHitted?.Invoke(this, new ElementHittedEventArgs() { ElementHitted = hitElement, ViewHitted = hitView });
                }
            }
            else
            {
                // No element is hitted
                if (this.hitElement != null)
                {
                    // Leaving all elements clears the tooltip and highlight and restores the
                    // default cursor.
                    toolTip1.SetToolTip(this, null);
                    this.hitElement = null;
                    Invalidate();
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// See if an elements is hitted
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Y"></param>
        /// <param name="hittedView"></param>
        /// <returns></returns>
        private Element IsHittedElement(int X, int Y, out ShapesView hittedView)
        {
            // Views are tested in list order and the first view reporting a hit wins.
            for (int i = 0; i < Views.Count; i++)
            {
                var element = Views[i].IsHittedElement(X, Y, ClientRectangle);
                if (element != null)
                {
                    hittedView = Views[i];
                    return element;
                }
            }
            hittedView = null;
            return null;
        }

        private ShapesView IsHittedView(int X, int Y)
        {
            // Converts to fractions of the control size, e.g. X = 50 on a width of 200 gives 0.25,
            // because Destination is compared in those units.
            float tx = (float)X / (float)Width;
            float ty = (float)Y / (float)Height;
            // Searched from the last view back, so the last matching view in the list wins.
            for (int i = Views.Count - 1; i >= 0 ; i--)
            {
                if (Views[i].Destination.Contains(new PointF(tx, ty)))
                {
                    return Views[i];
                }
            }
            return null;
        }

        #region Public Members

        /// <summary>
        /// Select an specific element
        /// </summary>
        /// <param name="element"></param>
        /// <param name="redrawNow"></param>
        public void SelectElement(Element element, bool redrawNow = true)
        {
            try
            {
                // Null elements, elements not in Elements and elements already selected are all
                // ignored, so SelectedElements holds no duplicates.
                if (element != null && Elements.Contains(element) && !SelectedElements.Contains(element))
                {
                    SelectedElements.Add(element);
                    // Passing false lets a caller select several elements and repaint once.
                    if (redrawNow) Invalidate();
                }
            }
            catch
            {
                // Nothing to do...
            }
        }

        /// <summary>
        /// Select an specific element
        /// </summary>
        /// <param name="elementName"></param>
        public void SelectElement(string elementName)
        {
            // Takes the first element with that name; when none matches, Find returns null, which
            // the overload above ignores.
            var element = Elements.Find(el => el.Name == elementName);
            SelectElement(element);
        }
        #endregion

        /// <summary>
        /// Disposing components also disposes the tooltip created with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new ToolTip(components);
            SuspendLayout();
            // 
            // BitmapShapeSelector
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "BitmapShapeSelector";
            ResumeLayout(false);
        }
    }
}
