using System.Runtime.CompilerServices;
using System.Drawing;

namespace Ralralin.CaptureUserControls
{
    public class GaugeMessage
    {
        
        public string Text;
        public Font font;
        public Color color;
        public enum MessagePosition { center,left,right,top,bottom };
        public bool Blink = false;//true if blinks
        /// <summary>
        /// Starts false, so a blinking message is hidden on its first draw; it is drawn whenever
        /// Blink is false or BlinkOn is true.
        /// </summary>
        public bool BlinkOn = false;//if false , then does not put at the first value 
        public int blinkCounter = 0;

        public bool Visible = true;//if false does not display the message but continues counting the blink time 


        public MessagePosition HorizontalPosition=MessagePosition.left;
        public MessagePosition VerticalPosition=MessagePosition.center;

        /// <summary>
        /// Font defaults to null, so callers that measure or draw the text must supply one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public GaugeMessage(string text, Color color, Font font=null, bool blink=false)        
        {
            this.Text = text;
            this.color = color;
            this.font = font;
            this.Blink = blink;
        }
    }
}
