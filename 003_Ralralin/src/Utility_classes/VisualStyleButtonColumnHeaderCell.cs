using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Ralralin.Utility_classes
{
    /// <summary>
    /// a column header cell witch looks like a button
    /// </summary>
    public class VisualStyleButtonColumnHeaderCell : DataGridViewColumnHeaderCell
    {
        /// <summary>
        /// Picks which visual style element is drawn in the header.
        /// </summary>
        public enum ButtonKind
        {
            ExpandCollapse,
            CheckBox,
            RadioButton
        }

        /// <summary>
        /// Two renderers are kept so painting only selects one by isChecked instead of building a
        /// renderer each time.
        /// </summary>
        private VisualStyleRenderer checkedRenderer;

        private VisualStyleRenderer uncheckedRenderer;

        /// <summary>
        /// Calibration of the channel whose column this header heads: its voltage limits, its offset,
        /// and whether they changed since they were last stored.
        /// </summary>
        public double m_MinVoltage, m_MaxVoltage;
        public short m_VoltageOffset;
        public bool m_IsDirty;

        /// <summary>
        /// Area of the button inside the cell, kept from painting so a mouse click can be tested
        /// against the part actually drawn.
        /// </summary>
        private Rectangle buttonBounds;

        /// <summary>
        /// Backing delegate for the CheckUncheck event, whose add and remove accessors are written
        /// out.
        /// </summary>
        private EventHandler checkUncheck;

        private bool isChecked;

        public event EventHandler CheckUncheck
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            add
            {
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            remove
            {
            }
        }

        public bool Checked
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {

                return true;
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// constructor of a column with header which looks like a button
        /// </summary>
        /// <param name="buttonKind">the kind of button displayed in the header</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public VisualStyleButtonColumnHeaderCell(ButtonKind buttonKind)
        {
        }

        /// <summary>
        /// paint the button
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="clipBounds"></param>
        /// <param name="cellBounds"></param>
        /// <param name="rowIndex"></param>
        /// <param name="dataGridViewElementState"></param>
        /// <param name="value"></param>
        /// <param name="formattedValue"></param>
        /// <param name="errorText"></param>
        /// <param name="cellStyle"></param>
        /// <param name="advancedBorderStyle"></param>
        /// <param name="paintParts"></param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates dataGridViewElementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
        }

        /// <summary>
        /// Clicks are handled here, in the cell, because a header cell gets its own mouse events
        /// from the grid.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
        {
        }
    }
}
