using System.Windows.Forms;

namespace Ralralin.UserControls
{
    /// <summary>
    /// The workspace grid: the tabs in the middle cell, and on each of the four sides a panel that
    /// shows the displayer of the selected tab page when the page puts it on that side.
    /// </summary>
    public class CustomTableLayoutPanel : TableLayoutPanel
    {
        public CustomTableLayoutPanel()
        {
            ColumnCount = 3;
            RowCount = 3;
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            RowStyles.Add(new RowStyle(SizeType.AutoSize));
            RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            RowStyles.Add(new RowStyle(SizeType.AutoSize));
            ControlLeft = new DisplayerPanel(ControlLayoutSide.left) { Name = "ControlLeft" };
            ControlUp = new DisplayerPanel(ControlLayoutSide.up) { Name = "ControlUp" };
            ControlRight = new DisplayerPanel(ControlLayoutSide.right) { Name = "ControlRight" };
            ControlDown = new DisplayerPanel(ControlLayoutSide.down) { Name = "ControlDown" };
            base.Controls.Add(ControlLeft, 0, 1);
            base.Controls.Add(ControlUp, 1, 0);
            base.Controls.Add(ControlRight, 2, 1);
            base.Controls.Add(ControlDown, 1, 2);
            ControlAdded += (s, e) =>
            {
                // Content added without a cell goes in the middle one.
                if (!(e.Control is DisplayerPanel) && GetCellPosition(e.Control).Column < 0)
                    SetCellPosition(e.Control, new TableLayoutPanelCellPosition(1, 1));
            };
        }

        public DisplayerPanel ControlLeft { get; private set; }
        public DisplayerPanel ControlUp { get; private set; }
        public DisplayerPanel ControlRight { get; private set; }
        public DisplayerPanel ControlDown { get; private set; }
    }

    /// <summary>
    /// One side of the workspace; it shows the displayer of the selected page of a tab control and
    /// hides itself when there is none.
    /// </summary>
    public class DisplayerPanel : Panel
    {
        public DisplayerPanel(ControlLayoutSide side)
        {
            Side = side;
            Visible = false;
            Margin = new Padding(0);
            Dock = DockStyle.Fill;
        }

        public ControlLayoutSide Side { get; private set; }

        public Control Displayer => Controls.Count > 0 ? Controls[0] : null;

        public void getDisplayer(TabControl tabs)
        {
            Control displayer = (tabs.SelectedTab as BioTabPage)?.Displayer;
            if (displayer == Displayer)
                return;
            Controls.Clear();
            if (displayer != null)
            {
                displayer.Dock = DockStyle.Fill;
                Controls.Add(displayer);
                if (Side == ControlLayoutSide.left || Side == ControlLayoutSide.right)
                    Width = displayer.Width;
                else
                    Height = displayer.Height;
            }
            Visible = displayer != null;
        }
    }
}
