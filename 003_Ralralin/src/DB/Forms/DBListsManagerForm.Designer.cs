namespace Ralralin.DB.Forms
{
    partial class DBListsManagerForm
    {
        private System.Windows.Forms.Panel _item_panel;
        private System.Windows.Forms.TextBox _item_name_box;
        private System.Windows.Forms.TextBox _item_description_box;

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._tool_tip = new System.Windows.Forms.ToolTip(this.components);
            this._bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this._split_container = new System.Windows.Forms.SplitContainer();
            this.ListControl = new System.Windows.Forms.DataGridView();
            this._entities_label = new System.Windows.Forms.Label();
            this._entities_combo = new System.Windows.Forms.ComboBox();
            this._buttons_panel = new System.Windows.Forms.Panel();
            this._create_item_btn = new System.Windows.Forms.Button();
            this._edit_item_btn = new System.Windows.Forms.Button();
            this._remove_item_btn = new System.Windows.Forms.Button();
            this._merge_items_btn = new System.Windows.Forms.Button();
            this._save_item_btn = new System.Windows.Forms.Button();
            this._cancel_item_btn = new System.Windows.Forms.Button();
            this._item_panel = new System.Windows.Forms.Panel();
            this._item_name_box = new System.Windows.Forms.TextBox();
            this._item_description_box = new System.Windows.Forms.TextBox();
            this._split_container.Panel1.SuspendLayout();
            this._split_container.Panel2.SuspendLayout();
            this._split_container.SuspendLayout();
            this.SuspendLayout();
            //
            // _split_container
            //
            this._split_container.Dock = System.Windows.Forms.DockStyle.Fill;
            this._split_container.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this._split_container.Name = "_split_container";
            this._split_container.Size = new System.Drawing.Size(900, 720);
            this._split_container.SplitterDistance = 510;
            this._split_container.Panel1.Controls.Add(this.ListControl);
            this._split_container.Panel2.Controls.Add(this._entities_label);
            this._split_container.Panel2.Controls.Add(this._entities_combo);
            this._split_container.Panel2.Controls.Add(this._buttons_panel);
            this._split_container.Panel2.Controls.Add(this._item_panel);
            //
            // ListControl
            //
            this.ListControl.AllowUserToAddRows = true;
            this.ListControl.AllowUserToDeleteRows = false;
            this.ListControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListControl.MultiSelect = true;
            this.ListControl.Name = "ListControl";
            this.ListControl.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.ListControl.SelectionChanged += new System.EventHandler(this.OnListControlSelectionChanged);
            // A click on the entry already selected shows it too.
            this.ListControl.CellClick += (s, e) => this.OnListControlSelectionChanged(s, e);
            //
            // _entities_label
            //
            this._entities_label.Location = new System.Drawing.Point(2, 8);
            this._entities_label.Name = "_entities_label";
            this._entities_label.Size = new System.Drawing.Size(374, 18);
            this._entities_label.Text = "Справочник";
            //
            // _entities_combo
            //
            this._entities_combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._entities_combo.DisplayMember = "DbEntityName";
            this._entities_combo.Location = new System.Drawing.Point(2, 28);
            this._entities_combo.Name = "_entities_combo";
            this._entities_combo.Size = new System.Drawing.Size(374, 21);
            this._entities_combo.Items.AddRange(this._def_managers);
            this._entities_combo.SelectedIndexChanged += new System.EventHandler(this.OnEntityComboDataChanged);
            //
            // _buttons_panel
            //
            this._buttons_panel.Location = new System.Drawing.Point(2, 60);
            this._buttons_panel.Name = "_buttons_panel";
            this._buttons_panel.Size = new System.Drawing.Size(374, 116);
            this._buttons_panel.Controls.AddRange(new System.Windows.Forms.Control[] {
                this._create_item_btn, this._edit_item_btn, this._remove_item_btn,
                this._merge_items_btn, this._save_item_btn, this._cancel_item_btn });
            this._create_item_btn.Location = new System.Drawing.Point(0, 0);
            this._create_item_btn.Size = new System.Drawing.Size(120, 30);
            this._create_item_btn.Name = "_create_item_btn";
            this._create_item_btn.Text = "Создать";
            this._create_item_btn.Click += new System.EventHandler(this.OnItemCreationHandler);
            this._edit_item_btn.Location = new System.Drawing.Point(126, 0);
            this._edit_item_btn.Size = new System.Drawing.Size(120, 30);
            this._edit_item_btn.Name = "_edit_item_btn";
            this._edit_item_btn.Text = "Изменить";
            this._edit_item_btn.Click += new System.EventHandler(this.OnItemEditingHandler);
            this._remove_item_btn.Location = new System.Drawing.Point(252, 0);
            this._remove_item_btn.Size = new System.Drawing.Size(120, 30);
            this._remove_item_btn.Name = "_remove_item_btn";
            this._remove_item_btn.Text = "Удалить";
            this._remove_item_btn.Click += new System.EventHandler(this.OnItemRemovingHandler);
            this._merge_items_btn.Location = new System.Drawing.Point(0, 40);
            this._merge_items_btn.Size = new System.Drawing.Size(120, 30);
            this._merge_items_btn.Name = "_merge_items_btn";
            this._merge_items_btn.Text = "Объединить";
            this._merge_items_btn.Click += new System.EventHandler(this.OnItemMergeHandler);
            this._save_item_btn.Location = new System.Drawing.Point(126, 80);
            this._save_item_btn.Size = new System.Drawing.Size(120, 30);
            this._save_item_btn.Name = "_save_item_btn";
            this._save_item_btn.Text = "Сохранить";
            this._save_item_btn.Click += new System.EventHandler(this.OnItemSavingHandler);
            this._cancel_item_btn.Location = new System.Drawing.Point(252, 80);
            this._cancel_item_btn.Size = new System.Drawing.Size(120, 30);
            this._cancel_item_btn.Name = "_cancel_item_btn";
            this._cancel_item_btn.Text = "Отмена";
            this._cancel_item_btn.Click += new System.EventHandler(this.OnItemEditorCancelHandler);
            //
            // _item_panel
            //
            this._item_panel.Name = "_item_panel";
            this._item_panel.Controls.Add(this._item_name_box);
            this._item_panel.Controls.Add(this._item_description_box);
            this._item_name_box.Location = new System.Drawing.Point(0, 0);
            this._item_name_box.Size = new System.Drawing.Size(370, 21);
            this._item_name_box.Name = "_item_name_box";
            this._item_description_box.Location = new System.Drawing.Point(0, 30);
            this._item_description_box.Size = new System.Drawing.Size(370, 120);
            this._item_description_box.Multiline = true;
            this._item_description_box.Name = "_item_description_box";
            //
            // _bindingSource
            //
            this._bindingSource.CurrentItemChanged += new System.EventHandler(this.OnListControlSelectedRowChanged);
            //
            // DBListsManagerForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 720);
            this.Controls.Add(this._split_container);
            this.Name = "DBListsManagerForm";
            this.Text = "Справочники";
            this._split_container.Panel1.ResumeLayout(false);
            this._split_container.Panel2.ResumeLayout(false);
            this._split_container.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
