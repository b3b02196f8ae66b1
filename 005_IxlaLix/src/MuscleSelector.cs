using System;                                                                                                   // For EventHandler<> class
using System.ComponentModel;                                                                                    // For IContainer interface
using System.Drawing;                                                                                           // For Color struct etc.
using System.Drawing.Imaging;                                                                                   // For ImageAttributes class
using System.Windows.Forms;                                                                                     // For various GUI items

namespace IxlaLix {                                                                                    // Open namespace: IxlaLix

    /// <summary>
    /// Muscle picker with a front and a back body view. Views[0] is the large main view and the
    /// other is a small inset. Each muscle is an element with overlay shapes in one or both views.
    /// </summary>
    public class MuscleSelector : GraphicElementSelector {                                                      // Open class: MuscleSelector
        #region Fields
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components;                                                                          // Container for graphic elements

        /// <summary>
        /// Green is the starting mode even though None is the enum's first value.
        /// </summary>
        private ColorModes colorMode = ColorModes.Green;                                                        // Color mode
        #endregion

        #region Construction
        public MuscleSelector() {
            InitializeComponent();
            // Default size is 300 by 510 pixels.
            this.Size = new Size(300, 510);

            Build();

            // The handler reads Views[0], which Build has filled by this point.
            ViewClicked += new EventHandler<ViewEventArgs>(MuscleSelector_ViewClicked);
        } // Constructor
        #endregion

        #region EventHandling
        /// <summary>
        /// Views[0] is the main view. Clicking any other view trades screen rectangles and list
        /// slots with it. After a click on the back inset, the back view fills (0, 0, 1, 1), the
        /// front view moves to (0.7, 0.7, 0.3, 0.3) and Views becomes [back, front].
        /// </summary>
        private void MuscleSelector_ViewClicked(object sender, ViewEventArgs e) {
            // This is an identity check, so a click on the current main view changes nothing and
            // causes no repaint.
            if (ReferenceEquals(Views[0], e.View) == false) {
                // The clicked view's rectangle is kept before it is overwritten. Without this copy
                // both views would end up with the main rectangle.
                RectangleF rectangle = e.View.Destination;
                e.View.Destination = Views[0].Destination;
                Views[0].Destination = rectangle;
                // The index is looked up after the rectangle swap. Only the list order changes
                // from here, and index 0 then holds the new main view.
                int index = Views.IndexOf(e.View);
                Views[index] = Views[0];
                Views[0] = e.View;
                // Repaints so the new layout shows at once.
                Refresh();
            } // if
        } // MuscleSelector_ViewClicked
        #endregion

        #region Views
        public ShapesView FrontView { get; private set; }
        public ShapesView BackView { get; private set; }
        #endregion

        #region Building
        /// <summary>
        /// Destinations are fractions of the drawing area. The front view starts as the whole area,
        /// and the back view as an inset covering the lower-right 30 % in each direction.
        /// </summary>
        private void Build() {
            FrontView = new ShapesView() {
                Name = "frontView",
                Bitmap = Properties.Resources.FullBodyFront,
                Destination = new RectangleF(0, 0, 1, 1)
            };

            BackView = new ShapesView() {
                Name = "backView",
                Bitmap = Properties.Resources.FullBodyBack,
                Destination = new RectangleF(0.7F, 0.7F, 0.3F, 0.3F)
            };

            // FrontView goes first so that it is Views[0], the main view the click handler swaps
            // against.
            Views.AddRange(new ShapesView[] { FrontView, BackView });

            // Each element pairs its resource with one overlay per view it appears in. Muscles
            // seen from both sides, such as the deltoids, carry both a front and a back overlay.
            // The views must exist before this list because each pair holds a reference to them.
            Elements.AddRange(new Element[] {
                                new Element(Properties.Resources.RectusAbdominis,           (FrontView, new OverlayShape(Properties.Resources.RectusAbdominisFront))),
                                new Element(Properties.Resources.LeftGastrocnemius,         (FrontView, new OverlayShape(Properties.Resources.LeftGastrocnemiusFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.LeftGastrocnemiusBack))),
                                new Element(Properties.Resources.RightGastrocnemius,        (FrontView, new OverlayShape(Properties.Resources.RightGastrocnemiusFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.RightGastrocnemiusBack))),
                                new Element(Properties.Resources.LeftVastusLateralis,       (FrontView, new OverlayShape(Properties.Resources.LeftVastusLateralisFront))),
                                new Element(Properties.Resources.RightVastusLateralis,      (FrontView, new OverlayShape(Properties.Resources.RightVastusLateralisFront))),
                                new Element(Properties.Resources.LeftRectusFemoris,         (FrontView, new OverlayShape(Properties.Resources.LeftRectusFemorisFront))),
                                new Element(Properties.Resources.RightRectusFemoris,        (FrontView, new OverlayShape(Properties.Resources.RightRectusFemorisFront))),
                                new Element(Properties.Resources.LeftVastusMedialis,        (FrontView, new OverlayShape(Properties.Resources.LeftVastusMedialisFront))),
                                new Element(Properties.Resources.RightVastusMedialis,       (FrontView, new OverlayShape(Properties.Resources.RightVastusMedialisFront))),
                                new Element(Properties.Resources.LeftSartorius,             (FrontView, new OverlayShape(Properties.Resources.LeftSartoriusFront))),
                                new Element(Properties.Resources.RightSartorius,            (FrontView, new OverlayShape(Properties.Resources.RightSartoriusFront))),
                                new Element(Properties.Resources.LeftAdductorLongus,        (FrontView, new OverlayShape(Properties.Resources.LeftAdductorLongusFront))),
                                new Element(Properties.Resources.RightAdductorLongus,       (FrontView, new OverlayShape(Properties.Resources.RightAdductorLongusFront))),
                                new Element(Properties.Resources.LeftGracilis,              (FrontView, new OverlayShape(Properties.Resources.LeftGracilisFront))),
                                new Element(Properties.Resources.RightGracilis,             (FrontView, new OverlayShape(Properties.Resources.RightGracilisFront))),
                                new Element(Properties.Resources.LeftTricepsBrachii,        (BackView, new OverlayShape(Properties.Resources.LeftTricepsBrachiiBack))),
                                new Element(Properties.Resources.RightTricepsBrachii,       (BackView, new OverlayShape(Properties.Resources.RightTricepsBrachiiBack))),
                                new Element(Properties.Resources.LeftAnconeus,              (BackView, new OverlayShape(Properties.Resources.LeftAnconeusBack))),
                                new Element(Properties.Resources.RightAnconeus,             (BackView, new OverlayShape(Properties.Resources.RightAnconeusBack))),
                                new Element(Properties.Resources.LeftExtensorCarpiUlnaris,  (BackView, new OverlayShape(Properties.Resources.LeftExtensorCarpiUlnarisBack))),
                                new Element(Properties.Resources.RightExtensorCarpiUlnaris, (BackView, new OverlayShape(Properties.Resources.RightExtensorCarpiUlnarisBack))),
                                new Element(Properties.Resources.LeftExtensorDigitMinimi,   (BackView, new OverlayShape(Properties.Resources.LeftExtensorDigitMinimiBack))),
                                new Element(Properties.Resources.RightExtensorDigitMinimi,  (BackView, new OverlayShape(Properties.Resources.RightExtensorDigitMinimiBack))),
                                new Element(Properties.Resources.LeftExtensorDigitorum,     (BackView, new OverlayShape(Properties.Resources.LeftExtensorDigitorumBack))),
                                new Element(Properties.Resources.RightExtensorDigitorum,    (BackView, new OverlayShape(Properties.Resources.RightExtensorDigitorumBack))),
                                new Element(Properties.Resources.LeftExtensorCarpiRadialisLongus,   (BackView, new OverlayShape(Properties.Resources.LeftExtensorCarpiRadialisLongusBack))),
                                new Element(Properties.Resources.RightExtensorCarpiRadialisLongus,  (BackView, new OverlayShape(Properties.Resources.RightExtensorCarpiRadialisLongusBack))),
                                new Element(Properties.Resources.LeftFlexorCarpiUlnaris,    (BackView, new OverlayShape(Properties.Resources.LeftFlexorCarpiUlnarisBack))),
                                new Element(Properties.Resources.RightFlexorCarpiUlnaris,   (BackView, new OverlayShape(Properties.Resources.RightFlexorCarpiUlnarisBack))),
                                new Element(Properties.Resources.LeftFlexorCarpiRadialis,   (FrontView, new OverlayShape(Properties.Resources.LeftFlexorCarpiRadialisFront))),
                                new Element(Properties.Resources.RightFlexorCarpiRadialis,  (FrontView, new OverlayShape(Properties.Resources.RightFlexorCarpiRadialisFront))),
                                new Element(Properties.Resources.LeftBrachioRadialis,       (FrontView, new OverlayShape(Properties.Resources.LeftBrachioRadialisFront))),
                                new Element(Properties.Resources.RightBrachioRadialis,      (FrontView, new OverlayShape(Properties.Resources.RightBrachioRadialisFront))),
                                new Element(Properties.Resources.LeftBicepsBrachii,         (FrontView, new OverlayShape(Properties.Resources.LeftBicepsBrachiiFront))),
                                new Element(Properties.Resources.RightBicepsBrachii,        (FrontView, new OverlayShape(Properties.Resources.RightBicepsBrachiiFront))),
                                new Element(Properties.Resources.LeftTrapezius,             (FrontView, new OverlayShape(Properties.Resources.LeftTrapeziusFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.LeftTrapeziusBack))),
                                new Element(Properties.Resources.RightTrapezius,            (FrontView, new OverlayShape(Properties.Resources.RightTrapeziusFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.RightTrapeziusBack))),
                                new Element(Properties.Resources.LeftPectoralisMajor,       (FrontView, new OverlayShape(Properties.Resources.LeftPectoralisMajorFront))),
                                new Element(Properties.Resources.RightPectoralisMajor,      (FrontView, new OverlayShape(Properties.Resources.RightPectoralisMajorFront))),
                                new Element(Properties.Resources.LeftDeltoid,               (FrontView, new OverlayShape(Properties.Resources.LeftDeltoidFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.LeftDeltoidBack))),
                                new Element(Properties.Resources.RightDeltoid,              (FrontView, new OverlayShape(Properties.Resources.RightDeltoidFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.RightDeltoidBack))),
                                new Element(Properties.Resources.LeftGluteusMaximus,        (BackView, new OverlayShape(Properties.Resources.LeftGluteusMaximusBack))),
                                new Element(Properties.Resources.RightGluteusMaximus,       (BackView, new OverlayShape(Properties.Resources.RightGluteusMaximusBack))),
                                new Element(Properties.Resources.LeftGluteusMedius,         (BackView, new OverlayShape(Properties.Resources.LeftGluteusMediusBack))),
                                new Element(Properties.Resources.RightGluteusMedius,        (BackView, new OverlayShape(Properties.Resources.RightGluteusMediusBack))),
                                new Element(Properties.Resources.LeftInternalOblique,       (BackView, new OverlayShape(Properties.Resources.LeftInternalObliqueBack))),
                                new Element(Properties.Resources.RightInternalOblique,      (BackView, new OverlayShape(Properties.Resources.RightInternalObliqueBack))),
                                new Element(Properties.Resources.LeftExternalOblique,       (FrontView, new OverlayShape(Properties.Resources.LeftExternalObliqueFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.LeftExternalObliqueBack))),
                                new Element(Properties.Resources.RightExternalOblique,      (FrontView, new OverlayShape(Properties.Resources.RightExternalObliqueFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.RightExternalObliqueBack))),
                                new Element(Properties.Resources.LeftLatissimusDorsi,       (FrontView, new OverlayShape(Properties.Resources.LeftLatissimusDorsiFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.LeftLatissimusDorsiBack))),
                                new Element(Properties.Resources.RightLatissimusDorsi,      (FrontView, new OverlayShape(Properties.Resources.RightLatissimusDorsiFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.RightLatissimusDorsiBack))),
                                new Element(Properties.Resources.LeftTeresMajor,            (BackView, new OverlayShape(Properties.Resources.LeftTeresMajorBack))),
                                new Element(Properties.Resources.RightTeresMajor,           (BackView, new OverlayShape(Properties.Resources.RightTeresMajorBack))),
                                new Element(Properties.Resources.LeftInfraSpinatus,         (BackView, new OverlayShape(Properties.Resources.LeftInfraSpinatusBack))),
                                new Element(Properties.Resources.RightInfraSpinatus,        (BackView, new OverlayShape(Properties.Resources.RightInfraSpinatusBack))),
                                new Element(Properties.Resources.LeftBicepsFemoris,         (BackView, new OverlayShape(Properties.Resources.LeftBicepsFemorisBack))),
                                new Element(Properties.Resources.RightBicepsFemoris,        (BackView, new OverlayShape(Properties.Resources.RightBicepsFemorisBack))),
                                new Element(Properties.Resources.LeftSemitendinosus,        (BackView, new OverlayShape(Properties.Resources.LeftSemitendinosusBack))),
                                new Element(Properties.Resources.RightSemitendinosus,       (BackView, new OverlayShape(Properties.Resources.RightSemitendinosusBack))),
                                new Element(Properties.Resources.LeftSemimembranosus,       (BackView, new OverlayShape(Properties.Resources.LeftSemimembranosusBack))),
                                new Element(Properties.Resources.RightSemimembranosus,      (BackView, new OverlayShape(Properties.Resources.RightSemimembranosusBack))),
                                new Element(Properties.Resources.LeftAdductorMagnus,        (BackView, new OverlayShape(Properties.Resources.LeftAdductorMagnusBack))),
                                new Element(Properties.Resources.RightAdductorMagnus,       (BackView, new OverlayShape(Properties.Resources.RightAdductorMagnusBack))),
                                new Element(Properties.Resources.LeftSoleus,                (FrontView, new OverlayShape(Properties.Resources.LeftSoleusFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.LeftSoleusBack))),
                                new Element(Properties.Resources.RightSoleus,               (FrontView, new OverlayShape(Properties.Resources.RightSoleusFront)),
                                                                                            (BackView, new OverlayShape(Properties.Resources.RightSoleusBack))),
                                new Element(Properties.Resources.LeftTibialisAnterior,      (FrontView, new OverlayShape(Properties.Resources.LeftTibialisAnteriorFront))),
                                new Element(Properties.Resources.RightTibialisAnterior,     (FrontView, new OverlayShape(Properties.Resources.RightTibialisAnteriorFront))),
                                new Element(Properties.Resources.LeftPeroneusLongus,        (FrontView, new OverlayShape(Properties.Resources.LeftPeroneusLongusFront))),
                                new Element(Properties.Resources.RightPeroneusLongus,       (FrontView, new OverlayShape(Properties.Resources.RightPeroneusLongusFront)))
            });
        } // Build
        #endregion

        #region Drawings
        /// <summary>
        /// Draws with a temporary layout and then puts the destinations back, so the main-and-inset
        /// layout is unchanged afterwards.
        /// </summary>
        public void DrawTo(Graphics g, Rectangle clientRectangle, EqualizeViewModes equalizeViewMode) {
            if (equalizeViewMode == EqualizeViewModes.None) {
                // None draws the current layout, including whichever view has become main through
                // clicks.
                DrawTo(g, clientRectangle);
            } else {
                // The rectangles are saved by view rather than by Views slot, so the restore is
                // correct even after the views have been swapped.
                RectangleF[] originRectangle = new RectangleF[2];
                originRectangle[0] = FrontView.Destination;
                originRectangle[1] = BackView.Destination;
                if (equalizeViewMode == EqualizeViewModes.Horizontally) {
                    // Side by side, with the front in the left half and the back in the right
                    // half, each full height.
                    FrontView.Destination = new RectangleF(0F, 0F, 0.5F, 1);
                    BackView.Destination = new RectangleF(0.5F, 0F, 0.5F, 1);
                } else {
                    // Stacked, with the front in the top half and the back in the bottom half,
                    // each full width.
                    FrontView.Destination = new RectangleF(0F, 0F, 1F, 0.5F);
                    BackView.Destination = new RectangleF(0F, 0.5F, 1F, 0.5F);
                }
                DrawTo(g, clientRectangle);
                // The restore must follow the draw. Skipping it would leave both views with the
                // equalised rectangles for every later drawing.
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
            set {
                // Setting the same mode again skips the rebuild and the repaint.
                if (value != colorMode) {
                    colorMode = value;
                    // The attributes are rebuilt before the repaint so the refresh uses the new
                    // tint.
                    BuildImageAttributes();
                    Refresh();
                }
            }
        } // ColorMode
        #endregion

        #region Proteceted
        protected override void BuildImageAttributes() {
            // Both attribute objects are replaced on every call, so a new mode never keeps a
            // matrix from the previous one.
            SelectedImageAttributes = new ImageAttributes();
            HighlightImageAttributes = new ImageAttributes();

            // No tint at all, so both attribute sets are null.
            if (colorMode == ColorModes.None) {
                // Clear
                SelectedImageAttributes = HighlightImageAttributes = null;

            } else if (ColorMode == ColorModes.Green) {
                // Green highlight. GDI+ multiplies the pixel (R, G, B, A, 1) by this matrix: row n
                // says where input channel n goes, and the last row is added. The alpha row keeps
                // transparency as it is. Only green is doubled, so (0.2, 0.4, 0.3) becomes (0.2,
                // 0.8, 0.3), and results above 1 are clamped.
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0,  2,  0,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // Selected attributes stay null in this mode, so only the highlight carries a
                // matrix.
                SelectedImageAttributes = null;
                ColorMatrix colorMatrix = new ColorMatrix(selectedColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.Grey) {
                // Grey selection drops red and blue input, and green alone feeds all three outputs
                // at 1.5 times. Green 0.4 gives (0.6, 0.6, 0.6) whatever red and blue were.
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {1.5F,  1.5F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // This is the selection matrix plus 0.3 on each colour channel, so green 0.4
                // highlights as (0.9, 0.9, 0.9). Any green above about 0.47 already clamps to
                // white.
                float[][] highlightColorMatrix = new float[][] {
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {1.5F,  1.5F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0.3F,  0.3F,  0.3F,  0,   1}};
                ColorMatrix selectedColor = new ColorMatrix(selectedColorMatrix);
                SelectedImageAttributes.SetColorMatrix(selectedColor, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                ColorMatrix colorMatrix = new ColorMatrix(highlightColorMatrix);
                HighlightImageAttributes.SetColorMatrix(colorMatrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            } else if (ColorMode == ColorModes.SteelBlue) {
                // SteelBlue selection spreads green input as 0.25 to red, 0.75 to green and 1.5 to
                // blue, on top of the unchanged red and blue. For example, (0.2, 0.4, 0.2) becomes
                // (0.3, 0.3, 0.8).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0.25F,  0.75F,  1.5F,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // Adds 0.4 to each colour channel over the selection matrix, so the example pixel
                // highlights as (0.7, 0.7, 1.0) after clamping.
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
                // In the Mauve selection, red out is red plus green, green out is green plus blue,
                // and blue out is twice the green. Blue input only feeds green. For example, (0.2,
                // 0.3, 0.1) becomes (0.5, 0.4, 0.6).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {1,  1,  2,  0,   0},
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // Adds 0.2 to each colour channel, giving (0.7, 0.6, 0.8) for the example pixel.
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
                // The Blue selection keeps red, doubles green input into blue and moves blue input
                // to green. For example, (0.2, 0.4, 0.1) becomes (0.2, 0.1, 0.8).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {1,  0,  0,  0,   0},
                                                    new float[] {0,  0,  2,  0,   0},
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // Adds 0.2 to red and green and 0.5 to blue, so the example becomes (0.4, 0.3,
                // 1.0) after clamping.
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
                // The Red selection moves red input to green, scales green input by 1.5 into red
                // and keeps blue. For example, (0.2, 0.4, 0.1) becomes (0.6, 0.2, 0.1).
                float[][] selectedColorMatrix = new float[][] {
                                                    new float[] {0,  1,  0,  0,   0},
                                                    new float[] {1.5F,  0,  0,  0,   0},
                                                    new float[] {0,  0,  1,  0,   0},
                                                    new float[] {0,  0,  0,  1,   0},
                                                    new float[] {0,  0,  0,  0,   1}};
                // Adds 0.5 to red and 0.2 to green and blue, giving (1.0, 0.4, 0.3) for the
                // example after clamping.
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
        /// Disposes the container made in InitializeComponent, then lets the base release its own
        /// resources.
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
        /// None is 0, so default(ColorModes) means no tint, unlike the field's initial Green.
        /// </summary>
        public enum ColorModes {
            None, 
            Grey,
            Green,
            SteelBlue,
            Mauve,
            Blue, 
            Red
        } // ColorModes

        /// <summary>
        /// Layouts for DrawTo(Graphics, Rectangle, EqualizeViewModes). None keeps the current
        /// layout.
        /// </summary>
        public enum EqualizeViewModes {
            None,
            Horizontally,
            Vertically
        } // EqualizeViewModes
        #endregion

        #region Auto-generated code
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        } // InitializeComponent
        #endregion
    } // MuscleSelector
} // IxlaLix
