using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.Security;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Ralralin
{
    // Contrôle de saisie d'adresse IP
    public class IPAddressUsrCtrl : UserControl
    {
        private MaskedTextBox[] mtbAdrFields;   // Tableau des controles de zone d'adresse IP
        private string[] arrsOldValue;          // Tableau des valeur des champs d'adresse IP attribué pendant la frappe clavier
        private bool[] arrblIsValid;            // Tableau des valeurs de validité des champs de l'adresse IP
        private char cSep;

        public event EventHandler<FieldChangedEventArgs> FieldChangedEvent; // Evènement déclanché lors d'un changement de valeur dans les champs de saisie de l'adresse IP
        private System.ComponentModel.IContainer components;
        private MaskedTextBox maskedTextBox1;
        private Label label4;
        private MaskedTextBox Pos2;
        private MaskedTextBox Pos3;
        private MaskedTextBox Pos4;
        private Label label2;
        private Label label1;

        #region Constructeurs
        public IPAddressUsrCtrl()
        {
            this.InitializeComponent();
            mtbAdrFields = new MaskedTextBox[] { maskedTextBox1, Pos2, Pos3, Pos4 };
            cSep = '.';
        }
        #endregion

        #region Private Methodes

        // Effacement des champs
        public void Clear()
        {
            foreach (MaskedTextBox field in mtbAdrFields)
                field.Text = string.Empty;
        }

        // Encodage des données de l'adresse IP dans un tableau de byte
        public byte[] GetAddressBytes()
        {
            byte[] byteTab = new byte[4];

            for (int i = 0; i < byteTab.Length; i++)
                byte.TryParse(mtbAdrFields[i].Text.Trim(), out byteTab[i]);
            return byteTab;
        }

        // Decodage des données de l'adresse IP à partir d'un tableau de byte
        public void SetAddressBytes(byte[] bytes)
        {
            for (int i = 0; i < mtbAdrFields.Length; i++)
                mtbAdrFields[i].Text = bytes[i].ToString();
        }

        private void OldValueInit(string Value)
        {

        }


        #endregion

        #region Accesseurs

        // Bips en cas d'erreur de saisie
        public bool BeepOnError { set { } }

        // Couleur de fond de l'adresse IP
        public override Color BackColor { get { return base.BackColor; } set { base.BackColor = value; } }

        // Adresse IP
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Net.IPAddress IPAddress
        {
            get
            {
                return new System.Net.IPAddress(GetAddressBytes());
            }
            set
            {
                if (value == null)
                    Clear();
                else
                    SetAddressBytes(value.GetAddressBytes());
            }
        }

        [Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                // Before the fields exist (while the base control is built) the text is empty.
                if (mtbAdrFields == null)
                    return string.Empty;
                return string.Join(cSep.ToString(), Array.ConvertAll(mtbAdrFields, box => box.Text.Trim()));
            }
            set
            {
                if (mtbAdrFields == null)
                    return;
                string[] parts = (value ?? string.Empty).Split(cSep);
                for (int i = 0; i < mtbAdrFields.Length; i++)
                    mtbAdrFields[i].Text = i < parts.Length ? parts[i].Trim() : string.Empty;
            }
        }

        #endregion

        #region Methodes héritées

        // Disposing
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Pos2 = new System.Windows.Forms.MaskedTextBox();
            this.Pos3 = new System.Windows.Forms.MaskedTextBox();
            this.Pos4 = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // maskedTextBox1
            // 
            this.maskedTextBox1.AsciiOnly = true;
            this.maskedTextBox1.CausesValidation = false;
            this.maskedTextBox1.Location = new System.Drawing.Point(3, 3);
            this.maskedTextBox1.Mask = "099";
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.PromptChar = '_';
            this.maskedTextBox1.Size = new System.Drawing.Size(22, 20);
            this.maskedTextBox1.TabIndex = 0;
            this.maskedTextBox1.Text = "203";
            this.maskedTextBox1.TextChanged += new System.EventHandler(this.Value_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(160, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(13, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "1";
            // 
            // Pos2
            // 
            this.Pos2.AsciiOnly = true;
            this.Pos2.CausesValidation = false;
            this.Pos2.Location = new System.Drawing.Point(50, 3);
            this.Pos2.Mask = "099";
            this.Pos2.Name = "Pos2";
            this.Pos2.PromptChar = '_';
            this.Pos2.Size = new System.Drawing.Size(23, 20);
            this.Pos2.TabIndex = 2;
            this.Pos2.Text = "0";
            this.Pos2.TextChanged += new System.EventHandler(this.Value_TextChanged);
            // 
            // Pos3
            // 
            this.Pos3.AsciiOnly = true;
            this.Pos3.CausesValidation = false;
            this.Pos3.Location = new System.Drawing.Point(98, 3);
            this.Pos3.Mask = "099";
            this.Pos3.Name = "Pos3";
            this.Pos3.PromptChar = '_';
            this.Pos3.Size = new System.Drawing.Size(23, 20);
            this.Pos3.TabIndex = 4;
            this.Pos3.Text = "113";
            this.Pos3.TextChanged += new System.EventHandler(this.Value_TextChanged);
            // 
            // Pos4
            // 
            this.Pos4.AsciiOnly = true;
            this.Pos4.CausesValidation = false;
            this.Pos4.Location = new System.Drawing.Point(131, 3);
            this.Pos4.Mask = "099";
            this.Pos4.Name = "Pos4";
            this.Pos4.PromptChar = '_';
            this.Pos4.Size = new System.Drawing.Size(23, 20);
            this.Pos4.TabIndex = 6;
            this.Pos4.Text = "242";
            this.Pos4.TextChanged += new System.EventHandler(this.Value_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(79, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = ".";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(13, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = ".";
            // 
            // IPAddressUsrCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Pos2);
            this.Controls.Add(this.maskedTextBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.Pos3);
            this.Controls.Add(this.Pos4);
            this.Controls.Add(this.label4);
            this.Name = "IPAddressUsrCtrl";
            this.Size = new System.Drawing.Size(157, 27);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region FINAL!!!
        private void Value_TextChanged(object sender, EventArgs e)
        {
        }
        #endregion
    }
    //End Class

    // Classe d'arguments de l'évènement FieldChanged
    public class FieldChangedEventArgs : EventArgs
    {
        #region Properties (2) 

        // Index du champ dont le changement a provoqué l'évènement
        public int FieldIndex { get; set; }

        // Texte du champ
        public string Text { get; set; }

        #endregion Properties 
    }
    //End Class
}
