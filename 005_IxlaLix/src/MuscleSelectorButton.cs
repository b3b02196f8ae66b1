/*
 * A button that, on mouse down, opens a modal muscle-selection form at the cursor and forwards the
 * form's selector events as its own MuscleClicked and MuscleHitted events, with this button as
 * sender. A click closes the form unless MultiSelect is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace IxlaLix
{
    public class MuscleSelectorButton : Button
    {
        MuscleSelectorForm muscleSelectorForm;
        public event EventHandler<ElementHittedEventArgs> MuscleClicked;
        public event EventHandler<ElementHittedEventArgs> MuscleHitted;

        /// <summary>
        /// Copied into each new form's selector when it opens, so a change takes effect on the next
        /// press.
        /// </summary>
        public MuscleSelector.ColorModes ColorMode { get; set; } = MuscleSelector.ColorModes.Green;

        public MuscleSelectorButton()
        {
            this.FlatStyle = FlatStyle.Standard;
            this.Size = new Size(40, 40);
            this.Image = Resources.FullBody19x32;
            this.MouseDown += MuscleSelectorButton_MouseDown;
        }

        /// <summary>
        /// The getter always returns an empty string so no caption is drawn over the image, while
        /// the setter still stores the value in the base.
        /// </summary>
        public override string Text
        {
            get
            {
                return "";
            }
            set
            {
                base.Text = value;
            }
        }

        public bool MultiSelect { get; set; }

        private void MuscleSelectorButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The mouse position is converted to screen coordinates so the form opens where the
            // user pressed.
            muscleSelectorForm = new MuscleSelectorForm(PointToScreen(e.Location));
            muscleSelectorForm.MuscleSelector.ColorMode = ColorMode;
            muscleSelectorForm.MuscleSelector.ElementClicked += MuscleSelector_ElementClicked; ;
            muscleSelectorForm.MuscleSelector.ElementHitted += MuscleSelector_ElementHitted;
            // ShowDialog blocks until the form closes, so the field stays set for the whole time
            // the events can be raised.
            muscleSelectorForm.ShowDialog();
            muscleSelectorForm = null;
        }

        private void MuscleSelector_ElementHitted(object sender, ElementHittedEventArgs e)
        {
            MuscleHitted?.Invoke(this, e);
        }

        private void MuscleSelector_ElementClicked(object sender, ElementHittedEventArgs e)
        {
            MuscleClicked?.Invoke(this, e);
            // The field is null outside the dialog's lifetime, so the form is closed only while it
            // is shown.
            if (muscleSelectorForm!=null)
            {
                if (!MultiSelect)
                {
                    muscleSelectorForm.Close();
                }
            }
        }


    }
}
