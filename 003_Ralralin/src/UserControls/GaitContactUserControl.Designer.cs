using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;

namespace Ralralin.UserControls;

partial class GaitContactUserControl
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
        if (disposing
            && (components != null)
            )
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
        contactGroupBox = new System.Windows.Forms.GroupBox();
        variablesComboBox = new System.Windows.Forms.ComboBox();
        variablesLabel = new System.Windows.Forms.Label();
        initialContactLabel = new System.Windows.Forms.Label();
        initialContactTextBox = new System.Windows.Forms.TextBox();
        sideComboBox = new System.Windows.Forms.ComboBox();
        sideLabel = new System.Windows.Forms.Label();
        endContactLabel = new System.Windows.Forms.Label();
        endContactTextBox = new System.Windows.Forms.TextBox();
        endContactDetectionLabel = new System.Windows.Forms.Label();
        initialContactDetectionLabel = new System.Windows.Forms.Label();
        initialContactCheckBox = new System.Windows.Forms.CheckBox();
        endContactCheckBox = new System.Windows.Forms.CheckBox();
    }

    #endregion

    private System.Windows.Forms.GroupBox contactGroupBox;
    private System.Windows.Forms.ComboBox variablesComboBox;
    private System.Windows.Forms.Label variablesLabel;
    private System.Windows.Forms.Label initialContactLabel;
    private System.Windows.Forms.TextBox initialContactTextBox;
    private System.Windows.Forms.ComboBox sideComboBox;
    private System.Windows.Forms.Label sideLabel;
    private System.Windows.Forms.Label endContactLabel;
    private System.Windows.Forms.TextBox endContactTextBox;
    private System.Windows.Forms.Label endContactDetectionLabel;
    private System.Windows.Forms.Label initialContactDetectionLabel;
    private System.Windows.Forms.CheckBox initialContactCheckBox;
    private System.Windows.Forms.CheckBox endContactCheckBox;
}
