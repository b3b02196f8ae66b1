/*
 * Shows a front and a back body picture, each with a clickable overlay shape per muscle, and
 * reports clicks on muscles of a chosen body side through the PinSelected event. The constructor
 * builds both views and the muscle list, then subscribes to the base class's view and element
 * click events. A click on the small view swaps it with the main view. DrawTo can draw the two
 * views at equal size without changing the stored layout. ColorMode picks the color matrices
 * handed to the base class for selected and highlighted drawing, and changing it rebuilds them and
 * repaints.
 */
using System;                                                                                                   // For EventHandler<> class
using System.ComponentModel;                                                                                    // For IContainer interface
using System.Drawing;                                                                                           // For Color struct etc.
using System.Drawing.Imaging;                                                                                   // For ImageAttributes class
using System.Windows.Forms;                                                                                     // For various GUI items

namespace IxlaLix {                                                                                    // Open namespace: IxlaLix

    /// <summary>
    /// Extends GraphicElementSelector, whose Views and Elements lists, click events,
    /// image-attribute properties and two-argument DrawTo this class fills or uses but does not
    /// define.
    /// </summary>
    public class MuscleSelector : GraphicElementSelector {                                                      // Open class: MuscleSelector
        #region Fields
        /// <summary>
        /// Created in InitializeComponent and released in Dispose(bool).
        /// </summary>
        private IContainer components;                                                                          // Container for graphic elements

        /// <summary>
        /// Backing field for ColorMode, starting at Green; BuildImageAttributes reads it to choose
        /// which matrices to build.
        /// </summary>
        private ColorModes colorMode = ColorModes.Green;                                                        // Color mode
        #endregion

        #region Construction
        /// <summary>
        /// InitializeComponent runs first so components exists. Build then fills the views and
        /// elements before the click handlers are attached, so no handler can see half-built lists.
        /// </summary>
        public MuscleSelector() {
            InitializeComponent();
            // Default control size in pixels; the view Destination rectangles set in Build use
            // values from 0 to 1 instead of pixels.
            this.Size = new Size(300, 510);

            Build();

            // Both handlers are attached once per instance; nothing here detaches them.
            ViewClicked += new EventHandler<ViewEventArgs>(MuscleSelector_ViewClicked);
            ElementClicked += new EventHandler<ElementHittedEventArgs>(MuscleSelector_ElementClicked);
        } // Constructor
        #endregion

        #region EventHandling
        /// <summary>
        /// Makes the clicked view the main one by swapping it with Views[0], both in list position
        /// and in Destination rectangle.
        /// </summary>
        private void MuscleSelector_ViewClicked(object sender, ViewEventArgs e) {
            // Clicking the view that is already first does nothing, so there is no swap and no
            // repaint.
            if (ReferenceEquals(Views[0], e.View) == false) {
                // Worked swap with the layout from Build: Front is at index 0 with (0,0,1,1) and
                // Back is at index 1 with (0.7,0.7,0.3,0.3). Clicking Back gives Back (0,0,1,1)
                // and Front the inset corner rectangle.
                RectangleF rectangle = e.View.Destination;
                e.View.Destination = Views[0].Destination;
                Views[0].Destination = rectangle;
                // The clicked view's index is found before Views[0] is overwritten. After the two
                // assignments the list holds the same views with only their positions exchanged.
                int index = Views.IndexOf(e.View);
                Views[index] = Views[0];
                Views[0] = e.View;
                // Redraws at once so the swapped layout shows immediately.
                Refresh();
            } // if
        } // MuscleSelector_ViewClicked

        /// <summary>
        /// A click on a muscle of the chosen Side (names starting "Left" or "Right"; any muscle
        /// when Side is Both) selects it as the pin's muscle.
        /// </summary>
        private void MuscleSelector_ElementClicked(object sender, ElementHittedEventArgs e) {
            // A null element name is treated as empty, so StartsWith below cannot be called on
            // null.
            string name = e.ElementHitted.Name ?? "";
            // The Side value's enum name is compared as a case-insensitive prefix. With Side set
            // to Right, a name starting with "Right" passes and one starting with "Left" is
            // ignored. A name starting with neither side passes only when Side is Both.
            if (Side == nCondition.Both || name.StartsWith(Side.ToString(), StringComparison.OrdinalIgnoreCase)) {
                // Passes the base class's event arguments through unchanged, with this control as
                // sender. If no handler is attached, nothing happens.
                PinSelected?.Invoke(this, e);
            } // if
        } // MuscleSelector_ElementClicked
        #endregion

        #region Pin
        /// <summary>
        /// Raised when a muscle of the chosen Side is clicked.
        /// </summary>
        public event ElementHittedEventHandler PinSelected;

        /// <summary>
        /// Side of the body whose muscles can be picked.
        /// </summary>
        public nCondition Side { get; set; } = nCondition.Both;
        #endregion

        #region Views
        /// <summary>
        /// Both properties are assigned once in Build. They keep pointing at the same view objects
        /// even after a click reorders the Views list.
        /// </summary>
        public ShapesView FrontView { get; private set; }
        public ShapesView BackView { get; private set; }
        #endregion

        #region Building
        /// <summary>
        /// Creates the two views, registers them in Views, lists every muscle element with its
        /// overlay shapes, and numbers the elements. It is called only from the constructor.
        /// </summary>
        private void Build() {
            // The front view fills the whole destination area (0,0,1,1).
            FrontView = new ShapesView() {
                Name = "frontView",
                Bitmap = Resources.FullBodyFront,
                Destination = new RectangleF(0, 0, 1, 1)
            };

            // The back view takes the bottom-right inset: it starts at 70% across and 70% down and
            // spans the remaining 30% each way.
            BackView = new ShapesView() {
                Name = "backView",
                Bitmap = Resources.FullBodyBack,
                Destination = new RectangleF(0.7F, 0.7F, 0.3F, 0.3F)
            };

            // Front is added before Back, so Front starts at index 0, which is the main-view slot
            // that MuscleSelector_ViewClicked swaps into.
            Views.AddRange(new ShapesView[] { FrontView, BackView });

            // Each Element gets its name resource plus one or more (view, overlay shape) pairs. A
            // muscle seen from both sides, such as the gastrocnemius, deltoid or soleus, gets one
            // pair per view. Most muscles appear on only one view. Left and Right members are
            // listed in pairs.
            Elements.AddRange(new Element[] {
                                new Element(Resources.RectusAbdominis,           (FrontView, new OverlayShape(Resources.RectusAbdominisFront))),
                                new Element(Resources.LeftGastrocnemius,         (FrontView, new OverlayShape(Resources.LeftGastrocnemiusFront)),
                                                                                            (BackView, new OverlayShape(Resources.LeftGastrocnemiusBack))),
                                new Element(Resources.RightGastrocnemius,        (FrontView, new OverlayShape(Resources.RightGastrocnemiusFront)),
                                                                                            (BackView, new OverlayShape(Resources.RightGastrocnemiusBack))),
                                new Element(Resources.LeftVastusLateralis,       (FrontView, new OverlayShape(Resources.LeftVastusLateralisFront))),
                                new Element(Resources.RightVastusLateralis,      (FrontView, new OverlayShape(Resources.RightVastusLateralisFront))),
                                new Element(Resources.LeftRectusFemoris,         (FrontView, new OverlayShape(Resources.LeftRectusFemorisFront))),
                                new Element(Resources.RightRectusFemoris,        (FrontView, new OverlayShape(Resources.RightRectusFemorisFront))),
                                new Element(Resources.LeftVastusMedialis,        (FrontView, new OverlayShape(Resources.LeftVastusMedialisFront))),
                                new Element(Resources.RightVastusMedialis,       (FrontView, new OverlayShape(Resources.RightVastusMedialisFront))),
                                new Element(Resources.LeftSartorius,             (FrontView, new OverlayShape(Resources.LeftSartoriusFront))),
                                new Element(Resources.RightSartorius,            (FrontView, new OverlayShape(Resources.RightSartoriusFront))),
                                new Element(Resources.LeftAdductorLongus,        (FrontView, new OverlayShape(Resources.LeftAdductorLongusFront))),
                                new Element(Resources.RightAdductorLongus,       (FrontView, new OverlayShape(Resources.RightAdductorLongusFront))),
                                new Element(Resources.LeftGracilis,              (FrontView, new OverlayShape(Resources.LeftGracilisFront))),
                                new Element(Resources.RightGracilis,             (FrontView, new OverlayShape(Resources.RightGracilisFront))),
                                new Element(Resources.LeftTricepsBrachii,        (BackView, new OverlayShape(Resources.LeftTricepsBrachiiBack))),
                                new Element(Resources.RightTricepsBrachii,       (BackView, new OverlayShape(Resources.RightTricepsBrachiiBack))),
                                new Element(Resources.LeftAnconeus,              (BackView, new OverlayShape(Resources.LeftAnconeusBack))),
                                new Element(Resources.RightAnconeus,             (BackView, new OverlayShape(Resources.RightAnconeusBack))),
                                new Element(Resources.LeftExtensorCarpiUlnaris,  (BackView, new OverlayShape(Resources.LeftExtensorCarpiUlnarisBack))),
                                new Element(Resources.RightExtensorCarpiUlnaris, (BackView, new OverlayShape(Resources.RightExtensorCarpiUlnarisBack))),
                                new Element(Resources.LeftExtensorDigitMinimi,   (BackView, new OverlayShape(Resources.LeftExtensorDigitMinimiBack))),
                                new Element(Resources.RightExtensorDigitMinimi,  (BackView, new OverlayShape(Resources.RightExtensorDigitMinimiBack))),
                                new Element(Resources.LeftExtensorDigitorum,     (BackView, new OverlayShape(Resources.LeftExtensorDigitorumBack))),
                                new Element(Resources.RightExtensorDigitorum,    (BackView, new OverlayShape(Resources.RightExtensorDigitorumBack))),
                                new Element(Resources.LeftExtensorCarpiRadialisLongus,   (BackView, new OverlayShape(Resources.LeftExtensorCarpiRadialisLongusBack))),
                                new Element(Resources.RightExtensorCarpiRadialisLongus,  (BackView, new OverlayShape(Resources.RightExtensorCarpiRadialisLongusBack))),
                                new Element(Resources.LeftFlexorCarpiUlnaris,    (BackView, new OverlayShape(Resources.LeftFlexorCarpiUlnarisBack))),
                                new Element(Resources.RightFlexorCarpiUlnaris,   (BackView, new OverlayShape(Resources.RightFlexorCarpiUlnarisBack))),
                                new Element(Resources.LeftFlexorCarpiRadialis,   (FrontView, new OverlayShape(Resources.LeftFlexorCarpiRadialisFront))),
                                new Element(Resources.RightFlexorCarpiRadialis,  (FrontView, new OverlayShape(Resources.RightFlexorCarpiRadialisFront))),
                                new Element(Resources.LeftBrachioRadialis,       (FrontView, new OverlayShape(Resources.LeftBrachioRadialisFront))),
                                new Element(Resources.RightBrachioRadialis,      (FrontView, new OverlayShape(Resources.RightBrachioRadialisFront))),
                                new Element(Resources.LeftBicepsBrachii,         (FrontView, new OverlayShape(Resources.LeftBicepsBrachiiFront))),
                                new Element(Resources.RightBicepsBrachii,        (FrontView, new OverlayShape(Resources.RightBicepsBrachiiFront))),
                                new Element(Resources.LeftTrapezius,             (FrontView, new OverlayShape(Resources.LeftTrapeziusFront)),
                                                                                            (BackView, new OverlayShape(Resources.LeftTrapeziusBack))),
                                new Element(Resources.RightTrapezius,            (FrontView, new OverlayShape(Resources.RightTrapeziusFront)),
                                                                                            (BackView, new OverlayShape(Resources.RightTrapeziusBack))),
                                new Element(Resources.LeftPectoralisMajor,       (FrontView, new OverlayShape(Resources.LeftPectoralisMajorFront))),
                                new Element(Resources.RightPectoralisMajor,      (FrontView, new OverlayShape(Resources.RightPectoralisMajorFront))),
                                new Element(Resources.LeftDeltoid,               (FrontView, new OverlayShape(Resources.LeftDeltoidFront)),
                                                                                            (BackView, new OverlayShape(Resources.LeftDeltoidBack))),
                                new Element(Resources.RightDeltoid,              (FrontView, new OverlayShape(Resources.RightDeltoidFront)),
                                                                                            (BackView, new OverlayShape(Resources.RightDeltoidBack))),
                                new Element(Resources.LeftGluteusMaximus,        (BackView, new OverlayShape(Resources.LeftGluteusMaximusBack))),
                                new Element(Resources.RightGluteusMaximus,       (BackView, new OverlayShape(Resources.RightGluteusMaximusBack))),
                                new Element(Resources.LeftGluteusMedius,         (BackView, new OverlayShape(Resources.LeftGluteusMediusBack))),
                                new Element(Resources.RightGluteusMedius,        (BackView, new OverlayShape(Resources.RightGluteusMediusBack))),
                                new Element(Resources.LeftInternalOblique,       (BackView, new OverlayShape(Resources.LeftInternalObliqueBack))),
                                new Element(Resources.RightInternalOblique,      (BackView, new OverlayShape(Resources.RightInternalObliqueBack))),
                                new Element(Resources.LeftExternalOblique,       (FrontView, new OverlayShape(Resources.LeftExternalObliqueFront)),
                                                                                            (BackView, new OverlayShape(Resources.LeftExternalObliqueBack))),
                                new Element(Resources.RightExternalOblique,      (FrontView, new OverlayShape(Resources.RightExternalObliqueFront)),
                                                                                            (BackView, new OverlayShape(Resources.RightExternalObliqueBack))),
                                new Element(Resources.LeftLatissimusDorsi,       (FrontView, new OverlayShape(Resources.LeftLatissimusDorsiFront)),
                                                                                            (BackView, new OverlayShape(Resources.LeftLatissimusDorsiBack))),
                                new Element(Resources.RightLatissimusDorsi,      (FrontView, new OverlayShape(Resources.RightLatissimusDorsiFront)),
                                                                                            (BackView, new OverlayShape(Resources.RightLatissimusDorsiBack))),
                                new Element(Resources.LeftTeresMajor,            (BackView, new OverlayShape(Resources.LeftTeresMajorBack))),
                                new Element(Resources.RightTeresMajor,           (BackView, new OverlayShape(Resources.RightTeresMajorBack))),
                                new Element(Resources.LeftInfraSpinatus,         (BackView, new OverlayShape(Resources.LeftInfraSpinatusBack))),
                                new Element(Resources.RightInfraSpinatus,        (BackView, new OverlayShape(Resources.RightInfraSpinatusBack))),
                                new Element(Resources.LeftBicepsFemoris,         (BackView, new OverlayShape(Resources.LeftBicepsFemorisBack))),
                                new Element(Resources.RightBicepsFemoris,        (BackView, new OverlayShape(Resources.RightBicepsFemorisBack))),
                                new Element(Resources.LeftSemitendinosus,        (BackView, new OverlayShape(Resources.LeftSemitendinosusBack))),
                                new Element(Resources.RightSemitendinosus,       (BackView, new OverlayShape(Resources.RightSemitendinosusBack))),
                                new Element(Resources.LeftSemimembranosus,       (BackView, new OverlayShape(Resources.LeftSemimembranosusBack))),
                                new Element(Resources.RightSemimembranosus,      (BackView, new OverlayShape(Resources.RightSemimembranosusBack))),
                                new Element(Resources.LeftAdductorMagnus,        (BackView, new OverlayShape(Resources.LeftAdductorMagnusBack))),
                                new Element(Resources.RightAdductorMagnus,       (BackView, new OverlayShape(Resources.RightAdductorMagnusBack))),
                                new Element(Resources.LeftSoleus,                (FrontView, new OverlayShape(Resources.LeftSoleusFront)),
                                                                                            (BackView, new OverlayShape(Resources.LeftSoleusBack))),
                                new Element(Resources.RightSoleus,               (FrontView, new OverlayShape(Resources.RightSoleusFront)),
                                                                                            (BackView, new OverlayShape(Resources.RightSoleusBack))),
                                new Element(Resources.LeftTibialisAnterior,      (FrontView, new OverlayShape(Resources.LeftTibialisAnteriorFront))),
                                new Element(Resources.RightTibialisAnterior,     (FrontView, new OverlayShape(Resources.RightTibialisAnteriorFront))),
                                new Element(Resources.LeftPeroneusLongus,        (FrontView, new OverlayShape(Resources.LeftPeroneusLongusFront))),
                                new Element(Resources.RightPeroneusLongus,       (FrontView, new OverlayShape(Resources.RightPeroneusLongusFront)))
            });
            // Sets each element's ID to its position in Elements, so IDs run from 0 to Count - 1.
            // Inserting, removing or reordering entries in the list above changes the IDs of every
            // later element.
            for (int i = 0; i < Elements.Count; i++)
                Elements[i].ID = i;
        } // Build
        #endregion

        #region Drawings
        /// <summary>
        /// Draws with a temporary equal-sized layout when a mode other than None is given, then
        /// puts the on-screen layout back.
        /// </summary>
        public void DrawTo(Graphics g, Rectangle clientRectangle, EqualizeViewModes equalizeViewMode) {
            // With None the current layout is drawn as is, including any main view chosen by a
            // click.
            if (equalizeViewMode == EqualizeViewModes.None) {
                DrawTo(g, clientRectangle);
            } else {
                // The current destinations are saved so the equalized layout does not leak into
                // the interactive control.
                RectangleF[] originRectangle = new RectangleF[2];
                originRectangle[0] = FrontView.Destination;
                originRectangle[1] = BackView.Destination;
                // Horizontally puts Front in the left half (x 0 to 0.5) and Back in the right
                // half. These properties are used rather than Views[0], so Front stays on the left
                // even after a click has made Back the main view.
                if (equalizeViewMode == EqualizeViewModes.Horizontally) {
                    FrontView.Destination = new RectangleF(0F, 0F, 0.5F, 1);
                    BackView.Destination = new RectangleF(0.5F, 0F, 0.5F, 1);
                } else {
                    // Vertically stacks them instead: Front fills the top half (y 0 to 0.5) and
                    // Back the bottom half.
                    FrontView.Destination = new RectangleF(0F, 0F, 1F, 0.5F);
                    BackView.Destination = new RectangleF(0F, 0.5F, 1F, 0.5F);
                }
                // The base drawing runs while the temporary destinations are in place.
                DrawTo(g, clientRectangle);
                // Restores the saved rectangles so later normal drawing and clicks use the earlier
                // layout.
                FrontView.Destination = originRectangle[0];
                BackView.Destination = originRectangle[1];
            }
        } // DrawTo
        #endregion

        #region Properties
        /// <summary>
        /// Color mode of graph
        /// </summary>
        public ColorModes ColorMode {
            get {
                return colorMode;
            }
            // Assigning the value the field already holds does nothing, so there is no rebuild and
            // no repaint. Because the field starts at Green, assigning Green before any other
            // change also does nothing.
            set {
                if (value != colorMode) {
                    colorMode = value;
                    // The attributes are rebuilt before Refresh so the repaint uses the new
                    // matrices.
                    BuildImageAttributes();
                    Refresh();
                }
            }
        } // ColorMode
        #endregion

        #region Proteceted
        /// <summary>
        /// Builds the GDI+ color matrices for the current mode. Each matrix maps a row vector (R,
        /// G, B, A, 1) with components from 0 to 1. Row i holds what input component i adds to each
        /// output column, the fifth row adds a constant, and results are clamped to the valid
        /// range.
        /// </summary>
        protected override void BuildImageAttributes() {
            // Fresh attribute objects are made on every call, replacing whatever the properties
            // held before.
            SelectedImageAttributes = new ImageAttributes();
            HighlightImageAttributes = new ImageAttributes();

            // With None both properties end up null, and the objects just created are dropped.
            if (colorMode == ColorModes.None) {
                // Clear
                SelectedImageAttributes = HighlightImageAttributes = null;

            } else if (ColorMode == ColorModes.Green) {
                // Identity except for 2 at green-to-green, so only the green channel is doubled.
                // For example, a green input of 0.4 becomes 0.8 and 0.6 clamps to 1.
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0,  2,  0,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // In Green mode only the highlight attributes get a matrix; the selected
                // attributes are left null.
                SelectedImageAttributes = null;
                ColorMatrix colorMatrix = new ColorMatrix(selectedColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.Grey) {
                // Only the green input row is non-zero, so each output channel becomes 1.5 × G and
                // red and blue input are discarded. For example, G = 0.4 gives grey 0.6. Alpha
                // passes through.
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {1.5F,  1.5F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // The same grey mapping plus 0.3 added to each color channel by the last row. For
                // example, G = 0.4 gives 0.9, and any G of 0.47 or more clamps to 1. Highlighted
                // muscles therefore look lighter than selected ones.
                float[][] highlightColorMatrix = new float[][] {
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {1.5F,  1.5F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0.3F,  0.3F,  0.3F,  0,   1}};
                ColorMatrix selectedColor = new ColorMatrix(selectedColorMatrix);
                // The selected matrix goes to SelectedImageAttributes and the lighter one to
                // HighlightImageAttributes. The modes below follow the same pattern.
                SelectedImageAttributes.SetColorMatrix(selectedColor, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                ColorMatrix colorMatrix = new ColorMatrix(highlightColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.SteelBlue) {
                // Red and blue pass through, and green input is spread as 0.25 to red, 0.75 to
                // green and 1.5 to blue. For example, pure green 0.4 becomes (0.1, 0.3, 0.6).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0.25F,  0.75F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // The same channel mapping with 0.4 added to red, green and blue. The pure green
                // 0.4 example becomes (0.5, 0.7, 1.0).
                float[][] highlightColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0.25F,  0.75F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0.4F,  0.4F,  0.4F,  0,   1}};
                ColorMatrix selectedColor = new ColorMatrix(selectedColorMatrix);
                SelectedImageAttributes.SetColorMatrix(selectedColor, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                ColorMatrix colorMatrix = new ColorMatrix(highlightColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.Mauve) {
                // Output red = R + G, output green = G + B, output blue = 2 × G. For example, pure
                // green 0.3 becomes (0.3, 0.3, 0.6).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {1,  1,  2,  0,   0},
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // The same mapping with 0.2 added to each color channel, so the pure green 0.3
                // example becomes (0.5, 0.5, 0.8).
                float[][] highlightColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {1,  1,  2,  0,   0},
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0.2F,  0.2F, 0.2F,  0,   1}};
                ColorMatrix selectedColor = new ColorMatrix(selectedColorMatrix);
                SelectedImageAttributes.SetColorMatrix(selectedColor, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                ColorMatrix colorMatrix = new ColorMatrix(highlightColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.Blue) {
                // Red passes through, blue input moves to the green output and green input doubles
                // into the blue output. For example, pure green 0.3 becomes (0, 0, 0.6).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0,  0,  2,  0,   0},
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // The same mapping with 0.2 added to red and green and 0.5 to blue, so the pure
                // green 0.3 example becomes (0.2, 0.2, 1.0) after clamping.
                float[][] highlightColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0,  0,  2,  0,   0},
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0.2F,  0.2F,  0.5F,  0,   1}};
                ColorMatrix selectedColor = new ColorMatrix(selectedColorMatrix);
                SelectedImageAttributes.SetColorMatrix(selectedColor, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                ColorMatrix colorMatrix = new ColorMatrix(highlightColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.Red) {
                // Green input becomes 1.5 × red output, red input moves to the green output, and
                // blue stays. For example, pure green 0.4 becomes (0.6, 0, 0).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {1.5F,  0,  0,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // The same mapping with 0.5 added to red and 0.2 to green and blue, so the pure
                // green 0.4 example becomes (1.0, 0.2, 0.2) after clamping.
                float[][] highlightColorMatrix = new float[][] {
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {1.5F,  0,  0,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0.5F,  0.2F,  0.2F,  0,   1}};
                ColorMatrix selectedColor = new ColorMatrix(selectedColorMatrix);
                SelectedImageAttributes.SetColorMatrix(selectedColor, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                ColorMatrix colorMatrix = new ColorMatrix(highlightColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            }
        } // BuildImageAttributes
        /// <summary>
        /// Disposes the components container only on explicit disposal, not from a finalizer, and
        /// then always lets the base class release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            } // if
            base.Dispose(disposing);
        } // Dispose
        #endregion

        #region TypeDefs
        /// <summary>
        /// The set of values ColorMode accepts. BuildImageAttributes has a branch for each one.
        /// </summary>
        public enum ColorModes {
            /// <summary>
            /// Leaves both image-attribute properties null.
            /// </summary>
            None, 
            Grey,
            Green,
            SteelBlue,
            Mauve,
            Blue, 
            Red
        } // ColorModes

        /// <summary>
        /// Layout choices for the three-argument DrawTo.
        /// </summary>
        public enum EqualizeViewModes {
            /// <summary>
            /// Draws the current layout unchanged.
            /// </summary>
            None,
            Horizontally,
            Vertically
        } // EqualizeViewModes
        #endregion

        #region Auto-generated code
        /// <summary>
        /// Creates the components container; the constructor calls it before anything else.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        } // InitializeComponent
        #endregion
    } // MuscleSelector
} // IxlaLix
