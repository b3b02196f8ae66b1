/*
 * A PictureBox that acts as a two-image toggle: each click, or each change of LogicalState, swaps
 * the shown Image with the stored alternate image. Mouse handlers keep a visual state (Normal,
 * MouseOver or Pushed) and invalidate so OnPaint can redraw. When enabled, OnPaint lets the base
 * class draw the image and then adds a translucent blue frame and fill while hovering. When
 * disabled, it draws a greyed image instead, first scaling it to the control when SizeMode is
 * StretchImage. The pair of Image and altImage is the logical state, so both must always be
 * swapped together with the flag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace IxlaLix
{
    [ToolboxBitmapAttribute(typeof(ToggleButton), "ToggleButton.ico")]
    public class ToggleButton : System.Windows.Forms.PictureBox
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Only MouseOver changes what OnPaint draws; Pushed is set on a left press but paints the
        /// same as Normal.
        /// </summary>
        public enum States
        {  
            Normal,
            MouseOver,
            Pushed
        }

        // ETAT LOGIQUE du bouton : GERER DANS LA CLASSE MERE !
        protected States state;
        // ETAT Forcé : Gérer en interne
        protected bool logicalState;
        /// <summary>
        /// Alpha 0 makes this brush fully transparent; it clears the scaled bitmap before the image
        /// is drawn into it.
        /// </summary>
        private System.Drawing.Brush DisabledBackBrush;
        private System.Drawing.Brush BackMouseOverBrush;
        private System.Drawing.Pen FrameMouseOverPen;

        /// <summary>
        /// Holds whichever image is not currently shown; every toggle swaps it with Image.
        /// </summary>
        private System.Drawing.Image altImage;

		public ToggleButton()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            logicalState = false;

            // The hover fill uses alpha 130 so the image shows through, and the frame uses alpha
            // 230 so it stays nearly opaque, both in the same blue.
            DisabledBackBrush = new System.Drawing.SolidBrush(Color.FromArgb(0 , Color.White));
            System.Drawing.Color mouseOverColor = Color.FromArgb(120 , 170 , 230);
            BackMouseOverBrush  = new System.Drawing.SolidBrush(Color.FromArgb(130 , mouseOverColor));
            FrameMouseOverPen   = new System.Drawing.Pen(new System.Drawing.SolidBrush(Color.FromArgb(230 , mouseOverColor)));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public bool LogicalState
        {
            get { return this.logicalState; }
            set
            {
                // Swapping only on a real change keeps the images in step with the flag; setting
                // true twice must not swap twice.
                if ( logicalState != value )
                {
                    logicalState = value;
                    
                    Image myImage = this.Image;
                    this.Image = altImage;
                    altImage = myImage;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image AltImage
        {
            get { return altImage; }
            set 
            { 
                // Setting AltImage neither swaps images nor changes logicalState.
                altImage = value;
                this.Invalidate();
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        // Returns true if the coordinate passed in are on the active portion of the image
        protected bool IsOnImage(int x, int y)
        {
            // Bounds are strict, so the first row and column count as off the image; with Width
            // 16, only x from 1 to 15 is accepted.
            if ( x > 0 && y > 0 && x < this.Width && y < this.Height)
                return true;
            else
                return false;
        }


        // Responding to user input
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if( !IsOnImage( e.X, e.Y) )
            {
                state = States.Normal;
            }
            else
            {
                state = States.MouseOver;
            }
            this.Invalidate();

            base.OnMouseMove (e);
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            state = States.MouseOver;
            this.Invalidate();
            
            base.OnMouseEnter (e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            state = States.Normal;
            this.Invalidate();
            
            base.OnMouseLeave (e);
        }

        /// <summary>
        /// Flips the field directly rather than through LogicalState, so the swap below is done
        /// here and runs on every click.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // pas de true, automatique !
            logicalState = !logicalState;
            Image myImage = this.Image;
            this.Image = altImage;
            altImage = myImage;
            
            base.OnClick (e);
        }

        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            // Presses of other buttons return before base.OnMouseDown, so MouseDown handlers never
            // see them.
            if ( ( e.Button & MouseButtons.Left ) != MouseButtons.Left )
               return;

            if( IsOnImage( e.X, e.Y) )
            {
                state = States.Pushed;
                // Taking focus on a press lets the button receive keyboard focus like a normal
                // button.
                this.Focus();
            }
            else
            {
                state = States.Normal;
            }
            this.Invalidate();

            base.OnMouseDown (e);
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            // A left release resets to Normal even if the pointer is still inside; the next mouse
            // move sets MouseOver again.
            if ( ( e.Button & MouseButtons.Left ) == MouseButtons.Left )
                state = States.Normal;

            this.Invalidate();

            base.OnMouseUp (e);
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged (e);
            // Repaint so the switch between the greyed and the normal rendering shows at once.
            this.Invalidate();
        }


        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            // With no Image, OnPaint draws nothing, not even the base rendering or the hover
            // overlay.
            if ( Image != null )
            {
                if ( ! this.Enabled )
                {
                    // A stretched image is first scaled into a control-sized 32-bit ARGB bitmap,
                    // so the greyed rendering drawn at (0,0) has the same size as the enabled one.
                    if ( this.SizeMode == PictureBoxSizeMode.StretchImage )
                    {
                        // The clone is turned into a Bitmap and released at once; only srcBitmap
                        // is used for drawing.
                        Image desImg = (Image)this.Image.Clone();
                        Bitmap srcBitmap = new Bitmap(desImg);
                        desImg.Dispose();
                        Bitmap desBitmap = new Bitmap(this.Width , this.Height , System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(desBitmap);
                        graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graph.FillRectangle(DisabledBackBrush , 0 , 0 , desBitmap.Width , desBitmap.Height);
                        graph.DrawImage(srcBitmap, 0 , 0 , desBitmap.Width , desBitmap.Height);
                        graph.Dispose();
                        srcBitmap.Dispose();
                        desImg = desBitmap;
                        ControlPaint.DrawImageDisabled(pe.Graphics, desImg, 0, 0, this.BackColor);
                        desImg.Dispose();
                    }
                    else
                    {
                        // In other size modes the disabled image is drawn at (0,0) at its own
                        // size, whatever SizeMode says.
                        ControlPaint.DrawImageDisabled(pe.Graphics, this.Image, 0, 0, this.BackColor);
                    }

                }
                else
                {
                    // The base class draws the image according to SizeMode before the hover
                    // overlay is laid on top.
                    base.OnPaint (pe);

                    if ( this.state == States.MouseOver )
                    {
                        // Width - 1 and Height - 1 keep the right and bottom frame lines inside
                        // the control; the fill is inset by one pixel so it covers only the
                        // interior.
                        pe.Graphics.DrawRectangle(FrameMouseOverPen, 0, 0 , this.Width - 1, this.Height - 1);
                        pe.Graphics.FillRectangle(BackMouseOverBrush, 1, 1 , this.Width - 2, this.Height - 2);
                    }
                }
            }
        }
    }
}
