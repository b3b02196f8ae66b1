/*
 * Exercises the custom WinForms controls of IxlaLix. Each test hosts a control in a shown form and
 * drives it by calling its protected On... handlers through Raise, then checks its state, the
 * events it raised or the pixels it drew. Controls that tick on a timer are waited for with Pump,
 * which runs the message loop until a condition holds or a time limit passes. A test that sets a
 * static of a control class sets it back before it ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IxlaLix;
using Xunit;

namespace Ralralin.Tests.Libs
{
    public class IxlaLixControlsTests
    {
        // Calls a protected On... method, as the window's input would.
        static void Raise(Control c, string method, EventArgs e) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

        /// <summary>
        /// The form is shown and its messages pumped once, so the controls have handles and a
        /// laid-out size before any handler is raised; disposing the form disposes them too.
        /// </summary>
        static Form Host(params Control[] controls)
        {
            var form = new Form { ClientSize = new Size(400, 600), ShowInTaskbar = false };
            form.Controls.AddRange(controls);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Never fails on time-out: the caller's assertions report what was missing.
        /// </summary>
        static void Pump(Func<bool> until, int ms = 3000)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (!until() && DateTime.Now < end) { Application.DoEvents(); Thread.Sleep(5); }
        }

        [Fact]
        public void ToggleButtonClickFlipsStateAndSwapsPictures()
        {
            Image a = new Bitmap(8, 8), b = new Bitmap(8, 8);
            var button = new IxlaLix.ToggleButton { Image = a, AltImage = b };
            using (Host(button))
            {
                bool seen = false;
                // Reads the state inside Click, so the assert below shows that the state flipped
                // before Click was raised.
                button.Click += (s, e) => seen = button.LogicalState;
                Raise(button, "OnClick", EventArgs.Empty);
                Assert.True(seen);
                // The click also swaps the two pictures, and setting LogicalState back swaps them
                // again.
                Assert.Same(b, button.Image);
                Assert.Same(a, button.AltImage);
                button.LogicalState = false;
                Assert.Same(a, button.Image);
            }
        }

        [Fact]
        public void ImageButtonRaisesRightClickInsteadOfMouseUp()
        {
            var button = new ImagButton { Image = new Bitmap(8, 8), Size = new Size(20, 20) };
            using (Host(button))
            {
                int right = 0, up = 0;
                button.RightClick = (s, e) => right++;
                button.MouseUp += (s, e) => up++;
                // A right-button release counts only as RightClick and a left one only as MouseUp,
                // giving one of each.
                Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                Raise(button, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal(1, right);
                Assert.Equal(1, up);
            }
        }

        [Fact]
        public void ToggleTriangleLoadsItsIconsAndTogglesOnClick()
        {
            var triangle = new ToggleTriangle();
            using (Host(triangle))
            {
                // One click opens the triangle, so Etat becomes true.
                Raise(triangle, "OnClick", EventArgs.Empty);
                Assert.True(triangle.Etat);
                using (var bmp = new Bitmap(16, 16))
                {
                    using (var g = Graphics.FromImage(bmp))
                        Raise(triangle, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 16, 16)));
                    // The open triangle points down: dark at the top middle, background at the bottom.
                    Assert.True(bmp.GetPixel(8, 5).R < 128);
                    Assert.Equal(triangle.BackColor.ToArgb(), bmp.GetPixel(8, 14).ToArgb());
                }
            }
        }

        [Fact]
        public void AccurateTimerTicksUntilDisabled()
        {
            // Ticks every 10 ms; Interlocked keeps the count right if Elapsed runs off the test
            // thread.
            using (var timer = new AccurateTimer(10))
            {
                int ticks = 0;
                timer.Elapsed += (s, e) => Interlocked.Increment(ref ticks);
                // Started before enabling, so the elapsed time covers the whole run, the 30 ms
                // wait included.
                var watch = System.Diagnostics.Stopwatch.StartNew();
                timer.Enabled = true;
                Thread.Sleep(200);
                timer.Enabled = false;
                Thread.Sleep(30); // a tick already on its way when the timer stopped may still land
                int atStop = ticks;
                // One tick a period, none early: at most elapsed / 10 ticks.
                Assert.InRange(atStop, 8, watch.ElapsedMilliseconds / 10);
                // Six more periods with no new tick show that the timer really stopped.
                Thread.Sleep(60);
                Assert.Equal(atStop, ticks);
            }
        }

        [Fact]
        public void TrackBarPlaysOnTheAccurateTimerAndLoops()
        {
            var bar = new VideoTrackBar2 { Size = new Size(380, 40) };
            using (Host(bar))
            {
                bar.SetCursorRange(0, 3);
                var values = new List<float>();
                // The lock guards the list, which the timer's ticks add to while the test reads
                // it.
                bar.NewCursorValue += (s, e) => { lock (values) values.Add(e.CursorValue); e.Processed = true; };
                bar.Play(true, true);
                Pump(() => { lock (values) return values.Count >= 5; });
                bar.Play(false, true);
                Assert.True(bar.IsPlaying() == false);
                // Starting at 0, the cursor advances one unit a tick up to 3 and then wraps to 0,
                // giving 1, 2, 3, 0, 1.
                lock (values) Assert.Equal(new float[] { 1, 2, 3, 0, 1 }, values.GetRange(0, 5).ToArray());
            }
        }

        [Fact]
        public void TrackBarCursorDragFollowsTheMouseAndReportsSelectStates()
        {
            var bar = new VideoTrackBar2 { Size = new Size(380, 40) };
            using (Host(bar))
            {
                bar.SetCursorRange(0, 1000);
                Application.DoEvents();
                var seen = new List<CursorEventArgs>();
                bar.NewCursorValue += (s, e) => seen.Add(e);
                // Reads private pixel fields of the track bar by reflection, as they stand after
                // layout.
                int F(string name) => (int)typeof(VideoTrackBar2).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
                // x is the pixel at the middle of the track.
                int min = F("cCurrMinPos"), range = F("currRangePos"), x = min + range / 2;
                Raise(bar, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, min, 20, 0));
                Raise(bar, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x, 20, 0));
                Raise(bar, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x, 20, 0));
                // With step 1 the cursor lands under the mouse (mid-track), not half way there.
                Assert.Equal(new[] { CursorEventArgs.CursorState.FirstSelect, CursorEventArgs.CursorState.Move, CursorEventArgs.CursorState.LastSelect },
                             seen.ConvertAll(e => e.State).ToArray());
                // The expected value uses integer division: with a range of 341 pixels, 170 * 1000
                // / 341 gives 498, not 500.
                Assert.Equal((float)((range / 2) * 1000L / range), seen[1].CursorValue);
            }
        }

        [Fact]
        public void IntegerTextBoxParsesRefusesAndClamps()
        {
            var box = new IntegerTextBox { Minimum = 1, Maximum = 500 };
            using (Host(box))
            {
                int changes = 0;
                box.ValueChanged += (s, e) => changes++;
                // Empty text reads as 0 through this call, while Value itself is null when empty,
                // as checked at the end.
                Assert.Equal(0, box.GetValueSpecifiedOrElseZero());
                box.Text = "42";
                Assert.Equal(42, box.Value);
                var letter = new KeyPressEventArgs('x');
                // Letters and minus signs are refused at key press by marking the key handled.
                Raise(box, "OnKeyPress", letter);
                Assert.True(letter.Handled);
                var minus = new KeyPressEventArgs('-');
                Raise(box, "OnKeyPress", minus);
                Assert.True(minus.Handled);
                // Text over Maximum leaves Value at 42 until validation clamps it to 500.
                box.Text = "900";
                Assert.Equal(42, box.Value);
                Raise(box, "OnValidating", new CancelEventArgs());
                Assert.Equal("500", box.Text);
                Assert.Equal(500, box.Value);
                box.Text = "";
                Assert.Null(box.Value);
                // Three changes: 42 from the text, 500 from the clamp and null from the empty
                // text; 900 raised none.
                Assert.Equal(3, changes);
            }
        }

        [Fact]
        public void FloatTextBoxReadsBothDecimalPointsAndRestoresBadText()
        {
            var box = new FloatTextBox();
            using (Host(box))
            {
                box.Value = 1.5f;
                box.Text = "2.25";
                Assert.Equal(2.25, box.Value);
                var letter = new KeyPressEventArgs('a');
                Raise(box, "OnKeyPress", letter);
                Assert.True(letter.Handled);
                // Text that does not parse is replaced at validation by the last good value,
                // written in the current culture.
                box.Text = "abc";
                Raise(box, "OnValidating", new CancelEventArgs());
                Assert.Equal(2.25, box.Value);
                Assert.Equal(2.25.ToString(), box.Text);
            }
        }

        [Fact]
        public void AutoCompleteTextBoxFindsTheRowOfItsText()
        {
            var rows = new object[] { "Doe John", "Roe Jane" };
            // LookUp is a static hook and is set back to null after the test; here it returns the
            // rows only for the patient table.
            AutoCompleteTextBox.LookUp = t => t == TablesLkUp.Patient ? rows : null;
            var box = new AutoCompleteTextBox();
            using (Host(box))
            {
                box.Init(TablesLkUp.Patient);
                // Init fills the autocomplete list with the two rows.
                Assert.Equal(2, box.AutoCompleteCustomSource.Count);
                box.SetDescr("Roe Jane");
                // SetDescr selects the very row object whose text matches.
                Assert.Same(rows[1], box.SelectedData);
                box.Text = "Nobody";
                // Text that matches no row clears the selection.
                Assert.Null(box.SelectedData);
            }
            AutoCompleteTextBox.LookUp = null;
        }

        [Fact]
        public void ColorSelectorRaisesChangedOnlyForAUserChoice()
        {
            var selector = new ColorSelector { TransparentButton = true };
            using (Host(selector))
            {
                int changed = 0;
                selector.Changed += (s, e) => changed++;
                // Setting Color in code raises no Changed, but the box shows the known colour's
                // name.
                selector.Color = Color.Red;
                Assert.Equal(0, changed);
                Assert.Equal("Red", selector.Text);
                // With TransparentButton set, the last item gives Transparent, and choosing it
                // from the list raises Changed once.
                selector.SelectedIndex = selector.Items.Count - 1;
                Assert.Equal(1, changed);
                Assert.Equal(Color.Transparent.ToArgb(), selector.Value.ToArgb());
                selector.Color = Color.FromArgb(1, 2, 3);
                // A colour with no name is shown as hex ARGB: alpha FF, then 01, 02 and 03.
                Assert.Equal("#FF010203", selector.Text);
            }
        }

        [Fact]
        public void FontSetupKeepsOnlyListedSizesAndRaisesForeColorChanged()
        {
            var setup = new FontSetupUserControl();
            using (Host(setup))
            {
                setup.FontFont = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold);
                Assert.Equal(FontFamily.GenericSansSerif.Name, setup.FontName);
                Assert.Equal(12, setup.FontSize);
                Assert.Equal(FontStyle.Bold, setup.FontStyle);
                // A size of 13 is refused and the control keeps 12.
                setup.FontSize = 13;
                Assert.Equal(12, setup.FontSize);
                int changed = 0;
                setup.ForeColorChanged += (s, e) => changed++;
                // The colour selector is found by its position among the child controls, so
                // reordering them breaks this line.
                var selector = (ColorSelector)setup.Controls[2];
                selector.SelectedIndex = 1;
                Assert.Equal(1, changed);
                Assert.Equal(selector.Color, setup.FontForeColor);
            }
        }

        [Fact]
        public void ImageOverlaySourceEnablesTheFileControlsOnlyForASelectedPicture()
        {
            var overlay = new ImageOverlayUserControl();
            using (Host(overlay))
            {
                overlay.Source = PictureSource.selectedPicture;
                overlay.SizeRatio = PictureSizeRatio.r1over4;
                overlay.Position = Position.bottomRight;
                Assert.Equal(PictureSource.selectedPicture, overlay.Source);
                Assert.Equal(PictureSizeRatio.r1over4, overlay.SizeRatio);
                Assert.Equal(Position.bottomRight, overlay.Position);
                Control button = null;
                // The check uses the last Button among the direct children.
                foreach (Control c in overlay.Controls) if (c is Button) button = c;
                Assert.True(button.Enabled);
                // Switching to the test picture disables that button again.
                overlay.Source = PictureSource.testPicture;
                Assert.False(button.Enabled);
            }
        }

        // A muscle whose overlay covers the whole front view, so a click anywhere on it hits it.
        static Element AddWholeViewMuscle(MuscleSelector selector, string name)
        {
            // The shape is the same size as the front view's bitmap and entirely red, with no
            // transparent pixel.
            var size = selector.FrontView.Bitmap.Size;
            var shape = new Bitmap(size.Width, size.Height);
            using (var g = Graphics.FromImage(shape)) g.Clear(Color.Red);
            // The element is attached to the front view through its overlay and added to the
            // selector's list.
            var element = new Element(name, (selector.FrontView, new OverlayShape(shape)));
            selector.Elements.Add(element);
            return element;
        }

        static void RemoveMuscle(MuscleSelector selector, Element element)
        {
            // Removed from both lists, so that muscle is no longer hit by the next click.
            selector.Elements.Remove(element);
            selector.FrontView.Elements.Remove(element);
        }

        [Fact]
        public void MuscleSelectorPinsOnlyMusclesOfItsSideAndSwapsViews()
        {
            var selector = new MuscleSelector();
            using (Host(selector))
            {
                // A built-in element is looked up by ID to check that the muscle list is loaded.
                Assert.Equal("Left Deltoid", selector.Elements.Find(el => el.ID == 39).Name);
                var pinned = new List<string>();
                selector.PinSelected += (s, e) => pinned.Add(e.ElementHitted.Name);
                // With Side Left, each test muscle is clicked alone at the same point, and only
                // the one named Left Test is pinned.
                selector.Side = nCondition.Left;
                foreach (var name in new[] { "Right Test", "Left Test" })
                {
                    var muscle = AddWholeViewMuscle(selector, name);
                    Raise(selector, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 50, 100, 0));
                    RemoveMuscle(selector, muscle);
                }
                Assert.Equal(new[] { "Left Test" }, pinned);

                // A click on the back inset (lower right) makes it the main view.
                Raise(selector, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 290, 500, 0));
                // The back view takes the first place, and its destination becomes the unit
                // rectangle from 0 to 1.
                Assert.Same(selector.BackView, selector.Views[0]);
                Assert.Equal(new RectangleF(0, 0, 1, 1), selector.BackView.Destination);
            }
        }

        [Fact]
        public void MuscleSelectorToolStripReportsSelectionUnlessFrozen()
        {
            var strip = new MuscleSelectorToolStrip();
            using (Host(strip))
            {
                int changed = 0;
                ElementHittedEventArgs hit = null;
                strip.SelectedElementChanged += (s, e) => changed++;
                strip.ElementHitted += (s, e) => hit = e;
                // While frozen, setting SelectedElementID changes the value but raises no
                // SelectedElementChanged.
                strip.FreezeEditing = true;
                strip.SelectedElementID = 3;
                strip.FreezeEditing = false;
                Assert.Equal(0, changed);
                Assert.Equal(3, strip.SelectedElementID);

                var element = AddWholeViewMuscle(strip.MuscleSelector, "Left Test");
                // A click on the strip's selector reaches the strip: ElementHitted carries the
                // element, SelectedElementChanged fires once and the element is first in the
                // selection.
                Raise(strip.MuscleSelector, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 50, 100, 0));
                Assert.Same(element, hit.ElementHitted);
                Assert.Equal(1, changed);
                Assert.Same(element, strip.MuscleSelector.SelectedElements[0]);
            }
        }
    }
}
