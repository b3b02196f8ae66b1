/*
 * Gives document-bound forms a common toolbar of Update, Preview, Print, Load and Save buttons,
 * with the print choices in a drop-down under the print button. The toolbar is built in the
 * constructor, and InitializeComponent is left empty. Each click handler only routes to a
 * protected virtual hook. Most of those hooks are empty here, so subclasses supply the real
 * loading, saving and printing by overriding them. The Load and Save menus are refreshed from
 * overridable queries each time they open. Preview and print hand this form to the main
 * application as its own printable contents.
 */
using System.Drawing;
using Ralralin.DocClasses;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Ralralin.Document_Forms
{
    public class DocDependantTBForm : DocDependantForm, IPrintableContents
    {

        /// <summary>
        /// Set to SendTo.printer by DoSendTo just before the print call, and read back through
        /// WhereToSend.
        /// </summary>
        protected SendTo whereToSend;

        #region Toolbar (and components)
        /// <summary>
        /// Holds the print context menu, so disposing it in Dispose also releases that menu.
        /// </summary>
        private System.ComponentModel.IContainer components=null;
        protected System.Windows.Forms.ToolStripContainer toolStripContainer1;
        protected System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.ToolStripButton updateToolStripButton;
        protected System.Windows.Forms.ToolStripButton previewToolStripButton;
        protected System.Windows.Forms.ToolStripSplitButton printToolStripSplitButton;
        private System.Windows.Forms.ContextMenuStrip printContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printSetupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendToFileToolStripMenuItem;
        /// <summary>
        /// Item index 4 on toolStrip1; HideLoadSaveButtons reaches this button by that position
        /// rather than by name.
        /// </summary>
        protected System.Windows.Forms.ToolStripDropDownButton loadToolStripDropDownButton;
		protected System.Windows.Forms.ToolStripMenuItem dbLoadToolStripMenuItem;
        protected System.Windows.Forms.ToolStripMenuItem diskLoadToolStripMenuItem;
        protected System.Windows.Forms.ToolStripDropDownButton saveToolStripDropDownButton;
		protected System.Windows.Forms.ToolStripMenuItem saveToDatabaseToolStripMenuItem;
		protected System.Windows.Forms.ToolStripMenuItem saveToFileToolStripMenuItem;
        protected System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        #endregion

        #region Constructor, Destroy...
        /// <summary>
        /// Creates and wires every toolbar control here; the empty InitializeComponent contributes
        /// nothing.
        /// </summary>
        public DocDependantTBForm()
        {

            //
            // Required for Windows Form Designer support
            //
            components = new System.ComponentModel.Container();

            // Images are looked up under keys of the form "controlName.Image" in the resources
            // tied to this type, so renaming a control means renaming its resource key too.
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DocDependantTBForm));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.updateToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.previewToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.loadToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.dbLoadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.diskLoadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.saveToDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            // Passing components makes the context menu part of the container that Dispose
            // releases.
            this.printContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sendToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            // Layout stays suspended on the container, its top panel, the strip, the menu and the
            // form until the matching ResumeLayout calls at the end of the constructor, so the
            // controls are laid out only once.
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.printContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.AutoScroll = true;
            // The content panel is 12 by 44 pixels smaller than the 1012 by 667 container, leaving
            // room for the toolbar panel above it.
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(1000, 623);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(1012, 667);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            // The order of this array fixes item indexes 0 to 5: update, preview, print,
            // separator, load, save; HideLoadSaveButtons depends on index 4 being the Load button.
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.updateToolStripButton,
            this.previewToolStripButton,
            this.printToolStripSplitButton,
            this.toolStripSeparator1,
            this.loadToolStripDropDownButton,
            this.saveToolStripDropDownButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(153, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // updateToolStripButton
            // 
            this.updateToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            // The update button shows text only, so this image does not appear unless DisplayStyle
            // changes.
            this.updateToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("updateToolStripButton.Image")));
            this.updateToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.updateToolStripButton.Name = "updateToolStripButton";
            this.updateToolStripButton.Size = new System.Drawing.Size(55, 22);
            this.updateToolStripButton.ToolTipText = "Redo this page analysis";
            this.updateToolStripButton.Click += new System.EventHandler(this.updateToolStripButton_Click);
            // 
            // previewToolStripButton
            // 
            this.previewToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.previewToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("previewToolStripButton.Image")));
            this.previewToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.previewToolStripButton.Name = "previewToolStripButton";
            this.previewToolStripButton.Size = new System.Drawing.Size(53, 22);
            this.previewToolStripButton.Text = "Preview";
            this.previewToolStripButton.ToolTipText = "Preview this page";
            // The preview button is wired to the handler named for a menu item; that handler only
            // calls DoPreview.
            this.previewToolStripButton.Click += new System.EventHandler(this.previewToolStripMenuItem_Click);
            // 
            // printToolStripSplitButton
            // 
            this.printToolStripSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            // These three items are added again to printContextMenuStrip further down, and that
            // strip then becomes this button's drop-down, so they end up listed under the print
            // button.
            this.printToolStripSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.sendToFileToolStripMenuItem});
            this.printToolStripSplitButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripSplitButton.Image")));
            this.printToolStripSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripSplitButton.Name = "printToolStripSplitButton";
            this.printToolStripSplitButton.Size = new System.Drawing.Size(32, 22);
            this.printToolStripSplitButton.Text = "Print this page";
            // ButtonClick fires only for the main part of the split button; the arrow part opens
            // the drop-down instead.
            this.printToolStripSplitButton.ButtonClick += new System.EventHandler(this.printToolStripSplitButton_ButtonClick);
            // 
            //  loadToolStripDropDownButton
            // 
            this.loadToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.loadToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.dbLoadToolStripMenuItem,
			this.diskLoadToolStripMenuItem});
            this.loadToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadToolStripDropDownButton.Name = "loadToolStripDropDownButton";
            // With no drop-down arrow the Load button looks like a plain text button, but clicking
            // it still opens its menu.
            this.loadToolStripDropDownButton.ShowDropDownArrow = false;
            this.loadToolStripDropDownButton.Size = new System.Drawing.Size(42, 22);
            this.loadToolStripDropDownButton.Text = "Load";
            // Hooked to DropDownOpening so the stored-learning list is rebuilt each time the menu
            // is about to appear.
            this.loadToolStripDropDownButton.DropDownOpening += this.LoadToolStripDropDownButton_DropDownOpening;
			// 
			// dbLoadToolStripMenuItem
			// 
			this.dbLoadToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
			this.dbLoadToolStripMenuItem.Name = "dbLoadToolStripMenuItem";
			this.dbLoadToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
			this.dbLoadToolStripMenuItem.Text = "From Stored Learning";
			// Clicking the parent item only opens its submenu; loading starts from the per-name
			// items added when the Load menu opens.
			this.dbLoadToolStripMenuItem.Click += new System.EventHandler(this.dbLoadToolStripMenuItem_Click);
			// 
			// diskLoadToolStripMenuItem
			// 
			this.diskLoadToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
            this.diskLoadToolStripMenuItem.Name = "diskLoadToolStripMenuItem";
            this.diskLoadToolStripMenuItem.Size = new System.Drawing.Size(162, 22);
            this.diskLoadToolStripMenuItem.Text = "From a File (also...)";
            this.diskLoadToolStripMenuItem.Click += new System.EventHandler(this.diskLoadToolStripMenuItem_Click);
            // 
            // saveToolStripDropDownButton
            // 
            this.saveToolStripDropDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.saveToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.saveToDatabaseToolStripMenuItem,
			this.saveToFileToolStripMenuItem});
			this.saveToolStripDropDownButton.Image = ((System.Drawing.Image)(resources.GetObject("saveToolStripDropDownButton.Image")));
            this.saveToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripDropDownButton.Name = "saveToolStripDropDownButton";
            this.saveToolStripDropDownButton.ShowDropDownArrow = false;
            this.saveToolStripDropDownButton.Size = new System.Drawing.Size(42, 22);
            this.saveToolStripDropDownButton.Text = "Save";
            // Re-reads SaveEnabled each time the Save menu opens, so the item states follow the
            // subclass's current answer.
            this.saveToolStripDropDownButton.DropDownOpening += this.saveToolStripDropDownButton_DropDownOpening;
			// 
			// saveToDatabaseToolStripMenuItem
			// 
			this.saveToDatabaseToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
			this.saveToDatabaseToolStripMenuItem.Name = "saveToDatabaseToolStripMenuItem";
			this.saveToDatabaseToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.saveToDatabaseToolStripMenuItem.Text = "In Stored Learning";
			this.saveToDatabaseToolStripMenuItem.Click += new System.EventHandler(this.saveToDatabaseToolStripMenuItem_Click);
			// 
			// saveToFileToolStripMenuItem
			// 
			this.saveToFileToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
			this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
			this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
			this.saveToFileToolStripMenuItem.Text = "To a File (also...)";
			this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.saveToFileToolStripMenuItem_Click);
			// 
			// toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // printContextMenuStrip
            // 
            this.printContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printToolStripMenuItem,
            this.printSetupToolStripMenuItem,
            this.sendToFileToolStripMenuItem});
            this.printContextMenuStrip.Name = "printContextMenuStrip";
            this.printContextMenuStrip.Size = new System.Drawing.Size(144, 70);
            // Makes the context menu this split button's drop-down, so print, print setup and send
            // to file open under the button.
            this.printToolStripSplitButton.DropDown = this.printContextMenuStrip;
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
            this.printToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripMenuItem.Image")));
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.printToolStripMenuItem.Text = "&Print ...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // printSetupToolStripMenuItem
            // 
            this.printSetupToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
            this.printSetupToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printSetupToolStripMenuItem.Image")));
            this.printSetupToolStripMenuItem.Name = "printSetupToolStripMenuItem";
            this.printSetupToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.printSetupToolStripMenuItem.Text = "Print Setup ...";
            this.printSetupToolStripMenuItem.Click += new System.EventHandler(this.printSetupToolStripMenuItem_Click);
            // 
            // sendToFileToolStripMenuItem
            // 
            this.sendToFileToolStripMenuItem.DropDownDirection = System.Windows.Forms.ToolStripDropDownDirection.Left;
            this.sendToFileToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("sendToFileToolStripMenuItem.Image")));
            this.sendToFileToolStripMenuItem.Name = "sendToFileToolStripMenuItem";
            this.sendToFileToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.sendToFileToolStripMenuItem.Text = "Send to File ...";
            this.sendToFileToolStripMenuItem.Click += new System.EventHandler(this.sendToFileToolStripMenuItem_Click);
            // 
            // DocDependantTBForm
            // 
            this.ClientSize = new System.Drawing.Size(1012, 667);
            // Keeps the form at least 500 by 400 pixels, whatever the subclass content.
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "DocDependantTBForm";
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.printContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Left empty; all designer-style setup happens in the constructor.
        /// </summary>
        private void InitializeComponent()
        {

        }

        /// <summary>
        /// Hides the file and stored-learning entries of both menus; with the default alsoUpdate of
        /// true the Update button is hidden as well.
        /// </summary>
        protected void HideLoadSaveButtons(bool alsoUpdate=true)
        {
            diskLoadToolStripMenuItem.Visible=false;
			dbLoadToolStripMenuItem.Visible =false;
            if(alsoUpdate)
				updateToolStripButton.Visible = false;
            saveToFileToolStripMenuItem.Visible =false;
			saveToDatabaseToolStripMenuItem.Visible =false;
			// When Update and the Save drop-down are still visible, the item at index 4 of the
			// toolbar, the Load drop-down, is hidden too.
			if (updateToolStripButton.Visible && saveToolStripDropDownButton.Visible)
                ((ToolStripDropDownButton)toolStrip1.Items[4]).Visible=false;

		}

        /// <summary>
        /// Releases the component container, and with it the print context menu, only on an
        /// explicit dispose before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
		#endregion

		#region Load/Save DB/File Buttons
		/// <summary>
		/// Method called just before a load menu is expanded, so that we may dynamically change its content
		/// </summary>
		protected void LoadToolStripDropDownButton_DropDownOpening(
			object sender, System.EventArgs e)
		{
            // Clears the submenu first so names from an earlier opening do not pile up.
            dbLoadToolStripMenuItem.DropDownItems.Clear();
            string[] names = GetDBLoadableElementNames();
            // A null result leaves the submenu empty, which the last line turns into a disabled
            // item.
            if (names != null)
                foreach (string name in names)
                    dbLoadToolStripMenuItem.DropDownItems.Add(name, null, dbLoadElementToolStripMenuItem_Click);
            // Example: with no names the count is 0 and the item is greyed out; with two names it
            // is enabled and shows both.
            dbLoadToolStripMenuItem.Enabled = dbLoadToolStripMenuItem.DropDownItems.Count > 0;
		}

        private void dbLoadElementToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The sender is one of the items built from GetDBLoadableElementNames, so its Text is
            // the element name to load.
            LoadFromDatabase(((ToolStripItem)sender).Text);
        }

		/// <summary>
		/// Default returns null, which keeps the stored-learning load entry disabled unless a
		/// subclass overrides it.
		/// </summary>
		protected virtual string[] GetDBLoadableElementNames()
        {
            return null;
        }

		/// <summary>
		/// Empty by default; overrides receive the chosen item's text as elementName.
		/// </summary>
		protected virtual void LoadFromDatabase(string elementName)
        {
        }

        private void dbLoadToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            dbLoadToolStripMenuItem.ShowDropDown();
        }

        protected virtual void LoadFromFile()
        {
        }

        private void diskLoadToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            LoadFromFile();
        }

        /// <summary>
        /// Default true keeps both save entries enabled; overrides can disable them, and the value
        /// is checked only when the Save menu opens.
        /// </summary>
        protected virtual bool SaveEnabled
        {
            get
            {
                return true;
            }
        }

        private void saveToolStripDropDownButton_DropDownOpening(object sender, System.EventArgs e)
        {
            saveToDatabaseToolStripMenuItem.Enabled = saveToFileToolStripMenuItem.Enabled = SaveEnabled;
        }

        /// <summary>
        /// A null question, the default, lets the database save run without any confirmation box.
        /// </summary>
        protected virtual string SaveDBQuestion
        {
            get{ return null;}
        }

        protected virtual string SaveDBTitle
        {
            get{ return null;}
        }

        /// <summary>
        /// Empty by default; the click handler passes the form's window text as referenceName.
        /// </summary>
        protected virtual void SaveToDatabase(string referenceName)
        {
        }

        private void saveToDatabaseToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The save runs when no question is set, or when the user answers OK; Cancel or
            // closing the box skips it. The form's Text is used as the reference name.
            if (SaveDBQuestion == null || MessageBox.Show(this, SaveDBQuestion, SaveDBTitle, MessageBoxButtons.OKCancel) == DialogResult.OK)
                SaveToDatabase(Text);
        }

        protected virtual void SaveToFile()
        {
        }

        private void saveToFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            SaveToFile();
        }

        #endregion

        #region HandleMenus
        /// <summary>
        /// The variables' computed values are cleared before the views are refreshed, so the
        /// refresh cannot reuse old results.
        /// </summary>
        protected virtual void DoUpdateSession()
        {
            // thisDoc and its Variables come from the base form, so a document must be registered
            // before Update is pressed.
            foreach (var variable in thisDoc.Variables)
                variable.OnNewDataCaptured();
            thisDoc.Repaint();
        }

        protected virtual void DoPreview()
        {
            // This form is passed in both argument positions, as the calling window and as its own
            // IPrintableContents.
            Program.MainApplication.DoPreview(this, this);
        }

        /// <summary>
        /// Reports the target chosen by the last DoSendTo, so the main application can read where
        /// the pages are to go.
        /// </summary>
        public SendTo WhereToSend
        {
            get { return whereToSend; }
        }

        /// <summary>
        /// Both the Print and the Send to File menu items end here, and the main application's
        /// print dialog is left to choose the target.
        /// </summary>
        protected virtual void DoSendTo()
        {
            // The print dialog of the main window lets the user send the pages to the printer or
            // to a file.
            whereToSend = SendTo.printer;
            // The form passes itself as the printable contents, so the main application draws the
            // pages through the IPrintableContents members below.
            Program.MainApplication.DoPrint(this, whereToSend, this);
        }

        #endregion
        #region <<< Event handlers
        private void printSetupToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Page setup is handled entirely by the main application; nothing on this form
            // changes.
            Program.MainApplication.DoPageSetup();
        }
        private void printToolStripSplitButton_ButtonClick(object sender, System.EventArgs e)
        {
            // Forwards a click on the main part of the print button to the Print menu item's path,
            // ending in DoSendTo.
            printToolStripMenuItem_Click(this, e);
        }
        private void updateToolStripButton_Click(object sender, System.EventArgs e)
        {
            DoUpdateSession();
        }
        private void previewToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DoPreview();
        }
        private void printToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DoSendTo();
        }
        /// <summary>
        /// Runs the same DoSendTo as Print, so both items reach the same print call.
        /// </summary>
        private void sendToFileToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            DoSendTo();
        }

        #endregion

        #region IPrintableContents Members

        /// <summary>
        /// Zero by default; subclasses report their printable width here.
        /// </summary>
        public virtual int GetWidth()
        {
            return 0;
        }

        /// <summary>
        /// Zero by default; subclasses report their printable height here.
        /// </summary>
        public virtual int GetHeight()
        {
            return 0;
        }

        /// <summary>
        /// Empty by default, so printing prints nothing until overridden; vOffset is the vertical
        /// offset the caller passes for the page being drawn.
        /// </summary>
        public virtual void PrintContents(PrintPageEventArgs e, Graphics g, int vOffset)
        {
        }

        /// <summary>
        /// Returns zero pages until a subclass overrides it.
        /// </summary>
        public virtual int GetNbPages()
        {
            return 0;
        }

        #endregion
    }
}
