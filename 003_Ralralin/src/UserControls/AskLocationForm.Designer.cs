namespace Ralralin.UserControls
{
	partial class AskLocationForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.cb_dontAskAgain = new System.Windows.Forms.CheckBox();
			this.rb_left = new System.Windows.Forms.RadioButton();
			this.rb_up = new System.Windows.Forms.RadioButton();
			this.rb_right = new System.Windows.Forms.RadioButton();
			this.lb_question = new System.Windows.Forms.Label();
			this.btn_ok = new System.Windows.Forms.Button();
			this.rb_down = new System.Windows.Forms.RadioButton();
			this.rb_nowhere = new System.Windows.Forms.RadioButton();
			this.SuspendLayout();
			// 
			// lb_question
			// 
			this.lb_question.Location = new System.Drawing.Point(12, 9);
			this.lb_question.Name = "lb_question";
			this.lb_question.Size = new System.Drawing.Size(300, 30);
			this.lb_question.TabIndex = 0;
			this.lb_question.Text = "Where do you want to place the {0} controls?";
			// 
			// rb_left
			// 
			this.rb_left.AutoSize = true;
			this.rb_left.Location = new System.Drawing.Point(15, 45);
			this.rb_left.Name = "rb_left";
			this.rb_left.Size = new System.Drawing.Size(43, 17);
			this.rb_left.TabIndex = 1;
			this.rb_left.Text = "Left";
			this.rb_left.UseVisualStyleBackColor = true;
			this.rb_left.CheckedChanged += new System.EventHandler(this.rb_left_CheckedChanged);
			// 
			// rb_up
			// 
			this.rb_up.AutoSize = true;
			this.rb_up.Location = new System.Drawing.Point(15, 68);
			this.rb_up.Name = "rb_up";
			this.rb_up.Size = new System.Drawing.Size(39, 17);
			this.rb_up.TabIndex = 2;
			this.rb_up.Text = "Up";
			this.rb_up.UseVisualStyleBackColor = true;
			this.rb_up.CheckedChanged += new System.EventHandler(this.rb_up_CheckedChanged);
			// 
			// rb_right
			// 
			this.rb_right.AutoSize = true;
			this.rb_right.Location = new System.Drawing.Point(15, 91);
			this.rb_right.Name = "rb_right";
			this.rb_right.Size = new System.Drawing.Size(50, 17);
			this.rb_right.TabIndex = 3;
			this.rb_right.Text = "Right";
			this.rb_right.UseVisualStyleBackColor = true;
			this.rb_right.CheckedChanged += new System.EventHandler(this.rb_right_CheckedChanged);
			// 
			// rb_down
			// 
			this.rb_down.AutoSize = true;
			this.rb_down.Location = new System.Drawing.Point(15, 114);
			this.rb_down.Name = "rb_down";
			this.rb_down.Size = new System.Drawing.Size(53, 17);
			this.rb_down.TabIndex = 4;
			this.rb_down.Text = "Down";
			this.rb_down.UseVisualStyleBackColor = true;
			this.rb_down.CheckedChanged += new System.EventHandler(this.rb_down_CheckedChanged);
			// 
			// rb_nowhere
			// 
			this.rb_nowhere.AutoSize = true;
			this.rb_nowhere.Location = new System.Drawing.Point(15, 137);
			this.rb_nowhere.Name = "rb_nowhere";
			this.rb_nowhere.Size = new System.Drawing.Size(67, 17);
			this.rb_nowhere.TabIndex = 5;
			this.rb_nowhere.Text = "Nowhere";
			this.rb_nowhere.UseVisualStyleBackColor = true;
			this.rb_nowhere.CheckedChanged += new System.EventHandler(this.rb_nowhere_CheckedChanged);
			// 
			// cb_dontAskAgain
			// 
			this.cb_dontAskAgain.AutoSize = true;
			this.cb_dontAskAgain.Location = new System.Drawing.Point(15, 168);
			this.cb_dontAskAgain.Name = "cb_dontAskAgain";
			this.cb_dontAskAgain.Size = new System.Drawing.Size(101, 17);
			this.cb_dontAskAgain.TabIndex = 6;
			this.cb_dontAskAgain.Text = "Don't ask again";
			this.cb_dontAskAgain.UseVisualStyleBackColor = true;
			// 
			// btn_ok
			// 
			this.btn_ok.Location = new System.Drawing.Point(237, 164);
			this.btn_ok.Name = "btn_ok";
			this.btn_ok.Size = new System.Drawing.Size(75, 23);
			this.btn_ok.TabIndex = 7;
			this.btn_ok.Text = "OK";
			this.btn_ok.UseVisualStyleBackColor = true;
			this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
			// 
			// AskLocationForm
			// 
			this.AcceptButton = this.btn_ok;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 199);
			this.Controls.Add(this.rb_nowhere);
			this.Controls.Add(this.rb_down);
			this.Controls.Add(this.btn_ok);
			this.Controls.Add(this.lb_question);
			this.Controls.Add(this.rb_right);
			this.Controls.Add(this.rb_up);
			this.Controls.Add(this.rb_left);
			this.Controls.Add(this.cb_dontAskAgain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AskLocationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Location";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.CheckBox cb_dontAskAgain;
		private System.Windows.Forms.RadioButton rb_left;
		private System.Windows.Forms.RadioButton rb_up;
		private System.Windows.Forms.RadioButton rb_right;
		private System.Windows.Forms.Label lb_question;
		private System.Windows.Forms.Button btn_ok;
		private System.Windows.Forms.RadioButton rb_down;
		private System.Windows.Forms.RadioButton rb_nowhere;
	}
}
