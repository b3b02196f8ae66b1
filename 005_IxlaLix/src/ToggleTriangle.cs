/*
 * A 16×16 control that shows one of two embedded icons depending on etat, flips etat on each
 * click, and adds the same translucent blue hover highlight as ToggleButton. Both icons are read
 * from the assembly's manifest resources in the constructor. Mouse handlers set the visual state
 * and invalidate, and OnPaint clears the background, draws the current icon and then the overlay.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;


namespace IxlaLix
{
    [ToolboxBitmapAttribute(typeof(ToggleTriangle), "OpenTriangle.ico")]
    public class ToggleTriangle : System.Windows.Forms.Control
	{
        public enum States
        {  
            Normal,
            MouseOver,
            Pushed
        }

        // ETAT LOGIQUE du bouton : GERER DANS LA CLASSE MERE !
        protected States state;
        /// <summary>
        /// True selects the icon loaded from "IxlaLix.OpenTriangle.ico", false the one from
        /// "IxlaLix.CloseTriangle.ico".
        /// </summary>
        protected bool etat;
        // BROSSES/PEN MAIN ?
        private System.Drawing.Brush BackMouseOverBrush;
        private System.Drawing.Pen FrameMouseOverPen;

        // ICONS
        // better load them as icons, otherwise, two pictures are to copy
        private System.Drawing.Icon trueStateIcon;
        private System.Drawing.Icon falseStateIcon;

		public ToggleTriangle()
		{
            etat = false;

            // The size matches a 16×16 icon drawn at (0,0).
            this.Width = this.Height = 16;


            // Resource names carry the namespace prefix, so they must match the names embedded in
            // this assembly exactly.
            this.trueStateIcon = new Icon(System.Reflection.Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("IxlaLix.OpenTriangle.ico"));
            this.falseStateIcon = new Icon(System.Reflection.Assembly.GetAssembly(this.GetType()).GetManifestResourceStream("IxlaLix.CloseTriangle.ico"));

            // COLORS
            System.Drawing.Color mouseOverColor = Color.FromArgb(120 , 170 , 230);
            BackMouseOverBrush  = new System.Drawing.SolidBrush(Color.FromArgb(130 , mouseOverColor));
            FrameMouseOverPen   = new System.Drawing.Pen(new System.Drawing.SolidBrush(Color.FromArgb(230 , mouseOverColor)));
		}


        public bool Etat
        {
            get { return etat; }
            // Setting etat here does not repaint; the icon changes only at the next paint.
            set { etat = value; }
        }

        // Returns true if the coordinate passed in are on the active portion of the image
        protected bool IsOnImage(int x, int y)
        {
			// Bounds are strict: x or y equal to 0 counts as outside.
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
            Invalidate();

            base.OnMouseMove (e);
        }


        protected override void OnMouseEnter(EventArgs e)
        {
            state = States.MouseOver;
            Invalidate();
            
            base.OnMouseEnter (e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            state = States.Normal;
            Invalidate();
            
            base.OnMouseLeave (e);
        }

        protected override void OnClick(EventArgs e)
        {
            // Click handlers run before etat flips, so they see the old value; Refresh then
            // repaints at once.
            base.OnClick (e);
            etat = !etat;
            this.Refresh();
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            System.Drawing.Icon currentIcon;
            if (etat) currentIcon = trueStateIcon;
            else currentIcon = falseStateIcon;

            // Clearing first is needed because the icon and the translucent overlay are drawn over
            // whatever was there.
            pe.Graphics.Clear(this.BackColor);
            if (currentIcon != null )
            {
                pe.Graphics.DrawIcon(currentIcon, 0 ,0);
            }

            // This class never sets Pushed, so only MouseOver adds the highlight.
            if ( this.state == States.MouseOver )
            {
                pe.Graphics.DrawRectangle(FrameMouseOverPen, 0, 0 , this.Width - 1, this.Height - 1);
                pe.Graphics.FillRectangle(BackMouseOverBrush, 1, 1 , this.Width - 2, this.Height - 2);
            }
        }
    }
}
