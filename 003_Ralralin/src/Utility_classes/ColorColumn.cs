/*
 * Makes a DataGridView column whose cell template setter throws InvalidCastException for any
 * non-null cell unless ColorCell can be assigned to that cell's type; null goes to the base.
 */
using System;
using System.Windows.Forms;

namespace Ralralin.Utility_classes
{
    public class ColorColumn : DataGridViewColumn
    {
        public override DataGridViewCell CellTemplate
        {
            get 
            {
                return base.CellTemplate; 
            }
            set
            {
                // Ensure that the cell used for the template is a ColorCell.
                if (value != null &&
                    !value.GetType().IsAssignableFrom(typeof(ColorCell)))
                {
                    throw new InvalidCastException("Must be a ColorCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
