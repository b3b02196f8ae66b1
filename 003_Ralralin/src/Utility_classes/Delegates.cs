using System.Drawing;

namespace Ralralin.Utility_classes
{
    /// <summary>Gives the image a column header draws, asked for at paint time.</summary>
    public delegate Image ImageProviderDlg(int columnIndex);

    /// <summary>Gives the colour of a grid cell.</summary>
    public delegate Color GetCellColorDlg(int rowIndex, int columnIndex);

    /// <summary>Called when the button of a grid cell is clicked.</summary>
    public delegate void DoOnButtonClickedDlg(int rowIndex, int columnIndex);
}

namespace Ralralin.Utility_classes
{
    public partial class OSUtilities
    {
        /// <summary>Tells whether a port's property value is the one looked for.</summary>
        public delegate bool PropertyCheckerDlg(string propertyValue);
    }
}
