/*
 * A PictureBox subclass that behaves as an image button: mouse enter, move, leave, down and up set
 * a three-value state and invalidate, and OnPaint uses that state to draw a translucent blue frame
 * and fill over the image. When disabled it draws a greyed image instead, and it can draw the "6"
 * character in the Marlett font at the right edge. A left press starts a timer, but only when
 * LongClick has handlers. If the timer ticks before release, the release raises LongClick instead
 * of running the base mouse-up handling. A right release raises RightClick when it is set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace IxlaLix
{
	[ToolboxBitmap(typeof(ImagButton), "ImagButton.ico")]
	public class ImagButton : PictureBox
	{
		/// <summary>
		/// OnPaint reads this only to add the MouseOver overlay; Pushed paints the same as Normal.
		/// </summary>
		protected States state;

		private System.ComponentModel.Container components;
		private bool dropDown;
		private Brush DisabledBackBrush;
		private Brush BackMouseOverBrush;
		private Pen FrameMouseOverPen;
		public System.EventHandler LongClick;
		public System.EventHandler RightClick;
		/// <summary>
		/// A new timer is created for each left press, and only while LongClick has handlers; its
		/// tick sets clickTimerRaised, which OnMouseUp reads and resets.
		/// </summary>
		private Timer clickTimer;
		private bool clickTimerRaised;
		/// <summary>
		/// Interval in milliseconds for clickTimer; only presses after a set pick up a new value.
		/// </summary>
		private int longClickDelay = 200;

		public ImagButton()
		{
			InitializeComponent();
			// Alpha 0 makes this fill leave the freshly created bitmap unchanged in the stretched
			// disabled path.
			DisabledBackBrush = new SolidBrush(Color.FromArgb(0, Color.White));

			Color clr = Color.FromArgb(120, 170, 230);
			// Alpha 130 of 255 lets the image show through the hover fill.
			BackMouseOverBrush = new SolidBrush(Color.FromArgb(130, clr));
			FrameMouseOverPen = new Pen(new SolidBrush(Color.FromArgb(230, clr)));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		[Description("Determines whether a small dropdown arrow will painted.")]
		[Category("Appearance")]
		[DefaultValue(false)]
		public bool DropDown
		{
			get { return dropDown; }
			set { dropDown = value; }
		}

		public int LongClickDelay
		{
			set { longClickDelay = value; }
		}

		private void clickTimer_Tick(object? sender, System.EventArgs e)
		{
			// Stopping here makes the flag fire once per press, however long the button is held.
			clickTimer.Stop();
			clickTimer.Enabled = false;
			clickTimerRaised = true;
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		/// <summary>
		/// Tests control bounds, not image bounds, with strict comparisons: for Width 32, x = 0 is
		/// off and x = 31 is on.
		/// </summary>
		protected bool IsOnImage(int x, int y)
		{
			// will be false if not on image
			if (x > 0 && y > 0 && x < Width && y < Height)
				return true;
			else
				return false;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (!IsOnImage(e.X, e.Y))
			{
				state = States.Normal;
			}
			else
			{
				state = States.MouseOver;
			}

			Invalidate();
			base.OnMouseMove(e);
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			state = States.MouseOver;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			state = States.Normal;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			//if the button isn't the left button then ignore it 
			//Caution: & operator must be used or it will return logical AND 
			if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
			{
				// Non-left presses return before base.OnMouseDown, so no MouseDown event fires and
				// no timer starts.
				return;
			}

			if (IsOnImage(e.X, e.Y))
			{
				state = States.Pushed;
				Focus();
			}
			else
			{
				state = States.Normal;
			}

			Invalidate();

			if (LongClick != null)
			{
				clickTimer = new System.Windows.Forms.Timer();
				clickTimer.Tick += new System.EventHandler(clickTimer_Tick);
				clickTimer.Interval = this.longClickDelay;
				clickTimerRaised = false;                
				clickTimer.Enabled = true;
			}
		
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			//Caution: & operator must be used or it will return logical AND 
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				state = States.Normal;
			}
			Invalidate();
			// When RightClick handles the release, base.OnMouseUp is skipped, so MouseUp
			// subscribers do not see it.
			if (e.Button == MouseButtons.Right && RightClick != null)
			{
				RightClick(this, e);
			}
			else if (LongClick != null)
			{
				// A long press raises LongClick in place of base.OnMouseUp; a short press stops
				// the timer and runs the normal mouse-up handling.
				if (clickTimerRaised)
				{
					LongClick(this, e);
					clickTimerRaised = false;
				}
				else
				{
					clickTimer?.Stop();
					base.OnMouseUp(e);
				}
				// The timer is disposed after every release while LongClick is set, so the next
				// press builds a fresh one.
				if (clickTimer != null)
				{
					clickTimer.Dispose();
					clickTimer = null;
				}
			}
			else
			{
				base.OnMouseUp(e);
			}
		}

		protected override void OnEnabledChanged(System.EventArgs e)
		{
			base.OnEnabledChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			if (Image != null)
			{
				if (!Enabled)
				{
					// The image is first scaled to control size so the greyed copy drawn at 0,0
					// matches the stretched layout; other size modes grey the unscaled image at
					// 0,0.
					if (SizeMode == PictureBoxSizeMode.StretchImage)
					{
						//On stretched images, we need the following bit, since the default DrawImageDisabled() method is too slow, 
						//Source of the workaround http://www.pinvoke.net/default.aspx/gdi32.bitblt
						Image tempImage = (Image)Image.Clone();
						Bitmap bmp_temp = new Bitmap(tempImage);
						Bitmap bmp_new = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
						Graphics g = Graphics.FromImage(bmp_new);
						g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
						g.FillRectangle(DisabledBackBrush, 0, 0, bmp_new.Width, bmp_new.Height);
						g.DrawImage(bmp_temp, 0, 0, bmp_new.Width, bmp_new.Height);
						g.Dispose();
						bmp_temp.Dispose();
						tempImage.Dispose();
						tempImage = bmp_new;
						ControlPaint.DrawImageDisabled(pe.Graphics, tempImage, 0, 0, BackColor);
						bmp_new.Dispose();
					}
					else
					{
						ControlPaint.DrawImageDisabled(pe.Graphics, Image, 0, 0, BackColor);
					}
				}
				else
				{
					base.OnPaint(pe);

					if (state == States.MouseOver)
					{
						// Width - 1 keeps the frame's right and bottom edges inside the client
						// area; the fill is inset by 1 pixel.
						pe.Graphics.DrawRectangle(FrameMouseOverPen, 0, 0, Width - 1, Height - 1);
						pe.Graphics.FillRectangle(BackMouseOverBrush, 1, 1, Width - 2, Height - 2);
					}
				}
			}
			// Drawn whether or not an Image is set or the control is enabled.
			if (dropDown)
			{
				Font font = new Font("Marlett", Font.Size);
				SizeF sz = pe.Graphics.MeasureString("6", font);
				var textBrush = (Enabled) ? (Brush)SystemBrushes.ControlText : new SolidBrush(SystemColors.GrayText);
				// Right-aligned and vertically centred: with Height 24 and a measured height of
				// 14, y = 5.
				pe.Graphics.DrawString("6", font, textBrush, (Width - sz.Width) - 0, (Height - sz.Height) / 2);
			}
		}

		

		
				
		public enum States
		{
            Normal,
            MouseOver,
            Pushed
        }
    }

	public class ImageListPopupEventArgs : EventArgs
	{
		public int SelectedItem;
		public ImageListPopupEventArgs(int selectedItem)
		{
			SelectedItem = selectedItem;
		}
	}
}
