using System.Windows.Forms;

namespace Ralralin.UserControls;

partial class GaitProcessUserControl
{
    /// <summary> 
    /// Variable nécessaire au concepteur.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Nettoyage des ressources utilisées.
    /// </summary>
    /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
    protected override void Dispose(bool disposing)
    {
            if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Code généré par le Concepteur de composants

    /// <summary> 
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        useSecondMarkerCb = new System.Windows.Forms.CheckBox();
        leftMarkerCoB = new System.Windows.Forms.ComboBox();
        rightMarkerCoB = new System.Windows.Forms.ComboBox();
        rightSecondMarkerCoB = new System.Windows.Forms.ComboBox();
        leftSecondMarkerCoB = new System.Windows.Forms.ComboBox();
        leftMarkerLabel = new System.Windows.Forms.Label();
        rightMarkerLabel = new System.Windows.Forms.Label();
        leftSecondMarkerLabel = new System.Windows.Forms.Label();
        rightSecondMarkerLabel = new System.Windows.Forms.Label();
        label1 = new System.Windows.Forms.Label();
        travelAxisLabel = new System.Windows.Forms.Label();
        SuspendLayout();
        // 
        // useSecondMarkerCb
        // 
        useSecondMarkerCb.AutoSize = true;
        useSecondMarkerCb.Cursor = System.Windows.Forms.Cursors.Default;
        useSecondMarkerCb.Location = new System.Drawing.Point(6, 1);
        useSecondMarkerCb.Name = "useSecondMarkerCb";
        useSecondMarkerCb.CheckedChanged += UseSecondMarkerCb_CheckedChanged;
        useSecondMarkerCb.Size = new System.Drawing.Size(287, 21);
        useSecondMarkerCb.TabIndex = 19;
        useSecondMarkerCb.Text = "Utilise les marqueurs de phalanges supplémentaires";
        useSecondMarkerCb.UseVisualStyleBackColor = true;
        // 
        // leftMarkerCoB
        // 
        leftMarkerCoB.FormattingEnabled = true;
        leftMarkerCoB.Location = new System.Drawing.Point(6, 45);
        leftMarkerCoB.Name = "leftMarkerCoB";
        leftMarkerCoB.SelectedIndexChanged += LeftMarkerCoB_SelectedIndexChanged;
        leftMarkerCoB.Size = new System.Drawing.Size(287, 24);
        leftMarkerCoB.TabIndex = 21;
        // 
        // rightMarkerCoB
        // 
        rightMarkerCoB.FormattingEnabled = true;
        rightMarkerCoB.Location = new System.Drawing.Point(6, 105);
        rightMarkerCoB.Name = "rightMarkerCoB";
        rightMarkerCoB.SelectedIndexChanged += RightMarkerCoB_SelectedIndexChanged;
        rightMarkerCoB.Size = new System.Drawing.Size(288, 24);
        rightMarkerCoB.TabIndex = 23;
        // 
        // rightSecondMarkerCoB
        // 
        rightSecondMarkerCoB.FormattingEnabled = true;
        rightSecondMarkerCoB.Location = new System.Drawing.Point(6, 165);
        rightSecondMarkerCoB.Name = "rightSecondMarkerCoB";
        rightSecondMarkerCoB.SelectedIndexChanged += RightSecondMarkerCoB_SelectedIndexChanged;
        rightSecondMarkerCoB.Size = new System.Drawing.Size(287, 24);
        rightSecondMarkerCoB.TabIndex = 25;
        // 
        // leftSecondMarkerCoB
        // 
        leftSecondMarkerCoB.FormattingEnabled = true;
        leftSecondMarkerCoB.Location = new System.Drawing.Point(7, 224);
        leftSecondMarkerCoB.Name = "leftSecondMarkerCoB";
        leftSecondMarkerCoB.SelectedIndexChanged += LeftSecondMarkerCoB_SelectedIndexChanged;
        leftSecondMarkerCoB.Size = new System.Drawing.Size(286, 24);
        leftSecondMarkerCoB.TabIndex = 27;
        // 
        // leftMarkerLabel
        // 
        leftMarkerLabel.AutoSize = true;
        leftMarkerLabel.Location = new System.Drawing.Point(3, 25);
        leftMarkerLabel.Name = "leftMarkerLabel";
        leftMarkerLabel.Size = new System.Drawing.Size(137, 17);
        leftMarkerLabel.TabIndex = 20;
        leftMarkerLabel.Text = "marqueur cheville G.";
        // 
        // rightMarkerLabel
        // 
        rightMarkerLabel.AutoSize = true;
        rightMarkerLabel.Location = new System.Drawing.Point(3, 85);
        rightMarkerLabel.Name = "rightMarkerLabel";
        rightMarkerLabel.Size = new System.Drawing.Size(132, 17);
        rightMarkerLabel.TabIndex = 24;
        rightMarkerLabel.Text = "marqueur cheville D.";
        // 
        // leftSecondMarkerLabel
        // 
        leftSecondMarkerLabel.AutoSize = true;
        leftSecondMarkerLabel.Location = new System.Drawing.Point(4, 204);
        leftSecondMarkerLabel.Name = "leftSecondMarkerLabel";
        leftSecondMarkerLabel.Size = new System.Drawing.Size(159, 17);
        leftSecondMarkerLabel.TabIndex = 28;
        leftSecondMarkerLabel.Text = "marqueur articulation G.";
        // 
        // rightSecondMarkerLabel
        // 
        rightSecondMarkerLabel.AutoSize = true;
        rightSecondMarkerLabel.Location = new System.Drawing.Point(3, 145);
        rightSecondMarkerLabel.Name = "rightSecondMarkerLabel";
        rightSecondMarkerLabel.Size = new System.Drawing.Size(154, 17);
        rightSecondMarkerLabel.TabIndex = 26;
        rightSecondMarkerLabel.Text = "marqueur articulation D.";
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new System.Drawing.Point(2, 324);
        label1.Name = "label1";
        label1.Size = new System.Drawing.Size(0, 17);
        label1.TabIndex = 29;
        // 
        // TravelAxis
        // 
        travelAxisLabel.AutoSize = true;
        travelAxisLabel.Location = new System.Drawing.Point(6, 258);
        travelAxisLabel.Name = "TravelAxis";
        travelAxisLabel.Size = new System.Drawing.Size(106, 17);
        travelAxisLabel.TabIndex = 30;
        travelAxisLabel.Text = "Axe de déplacement";
        // 
        // GaitProcessUserControl
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        AutoSize = true;
        Controls.Add(travelAxisLabel);
        Controls.Add(label1);
        Controls.Add(leftSecondMarkerLabel);
        Controls.Add(rightSecondMarkerLabel);
        Controls.Add(rightMarkerLabel);
        Controls.Add(leftMarkerLabel);
        Controls.Add(leftSecondMarkerCoB);
        Controls.Add(rightSecondMarkerCoB);
        Controls.Add(rightMarkerCoB);
        Controls.Add(leftMarkerCoB);
        Controls.Add(useSecondMarkerCb);
        Margin = new System.Windows.Forms.Padding(4);
        Name = "GaitProcessUserControl";
        Size = new System.Drawing.Size(375, 357);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private CheckBox useSecondMarkerCb;
    private ComboBox leftMarkerCoB;
    private ComboBox rightMarkerCoB;
    private ComboBox rightSecondMarkerCoB;
    private ComboBox leftSecondMarkerCoB;
    private Label leftMarkerLabel;
    private Label rightMarkerLabel;
    private Label leftSecondMarkerLabel;
    private Label rightSecondMarkerLabel;
    private Label label1;
    private Label travelAxisLabel;
}
