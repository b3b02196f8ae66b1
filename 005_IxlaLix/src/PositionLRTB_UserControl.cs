/*
 * A Windows Forms control that lets the user pick one of four corners with four image radio
 * buttons laid out as a 2x2 grid under a label, and exposes the choice as a Position value.
 */
namespace IxlaLix
{
   using System.Windows.Forms;

   public class PositionLRTB_UserControl : UserControl
   {
      private System.ComponentModel.IContainer components;
      private RadioButton positionBLRadioButton;
      private RadioButton positionBRRadioButton;
      private RadioButton positionTRRadioButton;
      private RadioButton positionTLRadioButton;
      private Label positionLabel;

      public PositionLRTB_UserControl()
      {
         this.InitializeComponent();
      }

      /// <summary>
      /// The getter tests top-left, top-right and bottom-right in turn and falls back to
      /// bottomLeft, so it returns bottomLeft when no button is checked. The setter likewise maps
      /// any other value to bottom-left.
      /// </summary>
      public Position Position
      {
         get
         {
            return this.positionTLRadioButton.Checked == true ? Position.topLeft
                  : this.positionTRRadioButton.Checked == true ? Position.topRight
                  : this.positionBRRadioButton.Checked == true ? Position.bottomRight
                  : Position.bottomLeft;
         }

         set
         {
            switch( value )
            {
               case Position.topLeft:
                  this.positionTLRadioButton.Checked = true;
                  break;

               case Position.topRight:
                  this.positionTRRadioButton.Checked = true;
                  break;

               case Position.bottomRight:
                  this.positionBRRadioButton.Checked = true;
                  break;

               default:
                  this.positionBLRadioButton.Checked = true;
                  break;
            }
         }
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing && (this.components != null) )
         {
            this.components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Top-left starts checked, so a new control reports topLeft.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( PositionLRTB_UserControl ) );
         this.positionBLRadioButton = new RadioButton();
         this.positionBRRadioButton = new RadioButton();
         this.positionTRRadioButton = new RadioButton();
         this.positionLabel = new Label();
         this.positionTLRadioButton = new RadioButton();
         this.SuspendLayout();
         //
         // positionBLRadioButton
         //
         resources.ApplyResources( this.positionBLRadioButton, "positionBLRadioButton" );
         this.positionBLRadioButton.Location = new System.Drawing.Point( 0, 40 );
         this.positionBLRadioButton.Size = new System.Drawing.Size( 56, 20 );
         this.positionBLRadioButton.Image = global::IxlaLix.Resources.positionBL;
         this.positionBLRadioButton.Name = "positionBLRadioButton";
         this.positionBLRadioButton.UseVisualStyleBackColor = true;
         //
         // positionBRRadioButton
         //
         resources.ApplyResources( this.positionBRRadioButton, "positionBRRadioButton" );
         this.positionBRRadioButton.Location = new System.Drawing.Point( 60, 40 );
         this.positionBRRadioButton.Size = new System.Drawing.Size( 56, 20 );
         this.positionBRRadioButton.Image = global::IxlaLix.Resources.positionBR;
         this.positionBRRadioButton.Name = "positionBRRadioButton";
         this.positionBRRadioButton.UseVisualStyleBackColor = true;
         //
         // positionTRRadioButton
         //
         resources.ApplyResources( this.positionTRRadioButton, "positionTRRadioButton" );
         this.positionTRRadioButton.Location = new System.Drawing.Point( 60, 18 );
         this.positionTRRadioButton.Size = new System.Drawing.Size( 56, 20 );
         this.positionTRRadioButton.Image = global::IxlaLix.Resources.positionTR;
         this.positionTRRadioButton.Name = "positionTRRadioButton";
         this.positionTRRadioButton.UseVisualStyleBackColor = true;
         //
         // positionLabel
         //
         resources.ApplyResources( this.positionLabel, "positionLabel" );
         this.positionLabel.Location = new System.Drawing.Point( 0, 0 );
         this.positionLabel.Size = new System.Drawing.Size( 120, 16 );
         this.positionLabel.Name = "positionLabel";
         //
         // positionTLRadioButton
         //
         resources.ApplyResources( this.positionTLRadioButton, "positionTLRadioButton" );
         this.positionTLRadioButton.Location = new System.Drawing.Point( 0, 18 );
         this.positionTLRadioButton.Size = new System.Drawing.Size( 56, 20 );
         this.positionTLRadioButton.Checked = true;
         this.positionTLRadioButton.Image = global::IxlaLix.Resources.positionTL;
         this.positionTLRadioButton.Name = "positionTLRadioButton";
         this.positionTLRadioButton.TabStop = true;
         this.positionTLRadioButton.UseVisualStyleBackColor = true;
         //
         // this
         //
         resources.ApplyResources( this, "$this" );
         this.AutoScaleMode = AutoScaleMode.Font;
         this.Controls.Add( this.positionBLRadioButton );
         this.Controls.Add( this.positionBRRadioButton );
         this.Controls.Add( this.positionTRRadioButton );
         this.Controls.Add( this.positionTLRadioButton );
         this.Controls.Add( this.positionLabel );
         this.Name = "PositionLRTB_UserControl";
         this.ResumeLayout( false );
         this.PerformLayout();
      }
   }
}
