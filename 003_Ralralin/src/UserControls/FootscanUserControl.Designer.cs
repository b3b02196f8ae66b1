namespace Ralralin.UserControls
{
    partial class FootscanUserControl
    {
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.eventsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.visibilitySplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.visibleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showTextButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.horizontalAxisButton = new System.Windows.Forms.ToolStripButton();
            this.horizontalValuesButton = new System.Windows.Forms.ToolStripButton();
            this.verticalAxisButton = new System.Windows.Forms.ToolStripButton();
            this.verticalValuesButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.eventsButton = new System.Windows.Forms.ToolStripButton();
            this.eventsLayoutSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.textButton = new System.Windows.Forms.ToolStripButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.eventsStatusLabel,
            this.progressBar,
            this.toolStripStatusLabel4});
            this.statusStrip1.Name = "statusStrip1";
            this.eventsStatusLabel.Name = "eventsStatusLabel";
            this.eventsStatusLabel.Visible = false;
            this.progressBar.Name = "progressBar";
            this.progressBar.Visible = false;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Enabled = false;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Detect events";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.detectEventsButton_Click);
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "Clear events";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.clearEventsButton_Click);
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Text = "Print preview";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.printPreviewMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visibilitySplitButton,
            this.showTextButton,
            this.toolStripSeparator1,
            this.horizontalAxisButton,
            this.horizontalValuesButton,
            this.verticalAxisButton,
            this.verticalValuesButton,
            this.toolStripSeparator2,
            this.eventsButton,
            this.eventsLayoutSplitButton,
            this.toolStripSeparator3});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Visible = false;
            this.visibilitySplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.visibleMenuItem});
            this.visibilitySplitButton.Name = "visibilitySplitButton";
            this.visibilitySplitButton.Text = "Visibility";
            this.visibleMenuItem.Name = "visibleMenuItem";
            this.visibleMenuItem.Text = "Visible";
            this.showTextButton.Name = "showTextButton";
            this.showTextButton.Text = "Text";
            this.showTextButton.Click += new System.EventHandler(this.textButton_Click);
            this.horizontalAxisButton.Name = "horizontalAxisButton";
            this.horizontalAxisButton.Text = "H axis";
            this.horizontalAxisButton.Click += new System.EventHandler(this.horizontalAxisButton_Click);
            this.horizontalValuesButton.Name = "horizontalValuesButton";
            this.horizontalValuesButton.Text = "H values";
            this.horizontalValuesButton.Click += new System.EventHandler(this.horizontalValuesButton_Click);
            this.verticalAxisButton.Name = "verticalAxisButton";
            this.verticalAxisButton.Text = "V axis";
            this.verticalAxisButton.Click += new System.EventHandler(this.verticalAxisButton_Click);
            this.verticalValuesButton.Name = "verticalValuesButton";
            this.verticalValuesButton.Text = "V values";
            this.verticalValuesButton.Click += (sender, e) => this.ToggleVerticalValues(null);
            this.eventsButton.Name = "eventsButton";
            this.eventsButton.Text = "Events";
            this.eventsButton.Click += new System.EventHandler(this.eventsButton_Click);
            this.eventsLayoutSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5});
            this.eventsLayoutSplitButton.Name = "eventsLayoutSplitButton";
            this.eventsLayoutSplitButton.Text = "Events layout";
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Text = "Horizontal";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.horizontalLayoutMenuItem_Click);
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Text = "Vertical";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.verticalLayoutMenuItem_Click);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textButton});
            this.toolStrip2.Name = "toolStrip2";
            this.textButton.Name = "textButton";
            this.textButton.Text = "Text";
            this.textButton.Click += new System.EventHandler(this.textButton_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.ContextMenuStrip = this.contextMenuStrip1;
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // FootscanUserControl
            // 
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "FootscanUserControl";
            this.Size = new System.Drawing.Size(480, 320);
            this.statusStrip1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
