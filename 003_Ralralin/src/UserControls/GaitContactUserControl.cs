/*
 * Lets the user pick which signal detects the start of foot contact and which detects its end on
 * one body side. When either text box is validated with a name, the name is checked against the
 * other box. A different name updates that box's label, with wording chosen by BodySide, and
 * raises PSTsContactVarDetectorChanged with the phase. A matching name clears the box and the
 * label prompts for a signal instead. The check boxes clear or disable the detector inputs, and
 * setting gaitSupportParam stores the settings and hands them to Init.
 */
using Ralralin.DocClasses.Gait;
using Ralralin.DocClasses.Variable_Classes;
using Microsoft.EntityFrameworkCore;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Ralralin.UserControls;

public partial class GaitContactUserControl : UserControl
{
    private CVarArray variables;
    private Side bodySide;
    private bool twoLevelsOneSignal;

    /// <summary>
    /// Raised only when a validated name differs from the other detector's name, carrying the phase
    /// (initial or end contact) and the typed name.
    /// </summary>
    public event EventHandler<PSTsContactVarDetectorChangedEventArg> PSTsContactVarDetectorChanged;

    public GaitContactUserControl()
    {
        InitializeComponent();
    }


    public bool TwoLevelsOneSignal
    {
        get { return true; }
        set { }
    }

    public Side BodySide
    {
        get { return bodySide; }
        set { bodySide = value; }
    }

    public CVarArray Variables
    {
        get { return variables; }
        set { variables = value; }
    }

    public CVariable InitialContactVariable
    {
        get => null;
    }

    public double InitialContactVariableLevel
    {
        get => 0;
    }

    public CVariable EndContactVariable
    {
        get => null;
    }

    public double EndContactVariableLevel
    {
        get => 0;
    }

    public bool OneCellOnly
    {
        get { return true;  }
        set { }
    }

    public bool SideEnabled
    {
        get { return true; }
        set { }
    }


    public GaitSupportParamFSR CollectSettings(GaitSupportParamFSR gaitContactParamFSR)
    {
        return null;
    }

    public void Init(GaitSupportParamFSR gaitContactParamFSR)
    {
    }

    /// <summary>The side's settings; setting them shows them on the panel.</summary>
    public GaitSupportParamFSR gaitSupportParam
    {
        get { return supportParam; }
        // The settings are stored before Init runs, so the getter returns the same object Init
        // received.
        set { supportParam = value; Init(value); }
    }
    private GaitSupportParamFSR supportParam;

    #region WIDGETS CALL-BACKS : Contact detection related stuff

    /// <summary>
    /// An empty text changes nothing. Both detectors may not share one signal: with "FSR1" typed in
    /// both boxes, the initial box is cleared and no event is raised.
    /// </summary>
    private void InitialContactTextBox_Validating(object sender, CancelEventArgs e)
    {
        if (!string.IsNullOrEmpty(initialContactTextBox.Text))
        {
            if (initialContactTextBox.Text != endContactTextBox.Text)
            {
                // For Left the label reads as initial-contact detection; for any other side it
                // reads as end-of-stance detection.
                initialContactDetectionLabel.Text = BodySide == Side.Left ?
                    "Détection initial contact : " + initialContactTextBox.Text :
                    "Détection fin de phase d'appui : " + initialContactTextBox.Text;

                // The null-conditional call skips raising the event when there are no subscribers.
                PSTsContactVarDetectorChanged?.Invoke(this,
                    new PSTsContactVarDetectorChangedEventArg(
                        PSTsContactPhases.GaitInitialContactPhase, initialContactTextBox.Text));
            }
            else
            {
                // Because no event is raised here, listeners keep whatever initial-contact
                // detector they last received.
                initialContactTextBox.Text = null;
                initialContactDetectionLabel.Text =
                BodySide == Side.Left ?
                     "Sélectionner un signal pour le détecteur de proue :" :
                     "Sélectionner un signal pour le détecteur de talon:";

            }
        }
    }

    /// <summary>
    /// Works like the initial-contact check with the two boxes swapped, raising GaitEndContactPhase
    /// on success.
    /// </summary>
    private void EndContactTextBox_Validating(object sender, CancelEventArgs e)
    {
        if (!string.IsNullOrEmpty(endContactTextBox.Text))
        {
            if (endContactTextBox.Text != initialContactTextBox.Text)
            {
                endContactDetectionLabel.Text = BodySide == Side.Left ?
                "Détection fin de phase d'appui : " + endContactTextBox.Text :
                                "Détection fin de contact : " + endContactTextBox.Text
                                ;

                PSTsContactVarDetectorChanged?.Invoke(this,
                    new PSTsContactVarDetectorChangedEventArg(
                     PSTsContactPhases.GaitEndContactPhase, endContactTextBox.Text));
            }
            else
            {
                endContactTextBox.Text = null;
                endContactDetectionLabel.Text = BodySide == Side.Left ?
                     "Sélectionner un signal pour le détecteur de talon" :
                     "Sélectionner un signal pour le détecteur de proue";

            }
        }
    }

    /// <summary>
    /// Hides the end-contact label and text box while the check box itself stays visible.
    /// </summary>
    private void HideEndContact_Click(object sender, EventArgs e)
    {
        endContactDetectionLabel.Visible =
            endContactTextBox.Visible =
             endContactTextBox.Visible = false;

    }

    private void ShowEndContact_Click(object sender, EventArgs e)
    {
        endContactDetectionLabel.Visible =
            endContactTextBox.Visible =
             endContactTextBox.Visible = true;


    }

    /// <summary>
    /// Checking empties both end-contact texts so no earlier name lingers. Unchecking re-enables
    /// the inputs but leaves them empty.
    /// </summary>
    private void EndContactCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (endContactCheckBox.CheckState == CheckState.Checked)
        {
            endContactTextBox.Enabled =
                endContactDetectionLabel.Enabled = false;
            endContactDetectionLabel.Text = null;
            endContactTextBox.Text = null;
        }
        else
        {
            endContactTextBox.Enabled =
                endContactDetectionLabel.Enabled = true;


        }
    }

    /// <summary>
    /// A checked box clears the initial-contact text and label. In either state, both are made
    /// visible.
    /// </summary>
    private void InitialContactCheckBox_CheckedChanged(object sender, EventArgs e)
    {
        if (initialContactCheckBox.CheckState == CheckState.Checked)
        {

            initialContactTextBox.Text =
                 initialContactDetectionLabel.Text = null;

        }
        initialContactDetectionLabel.Visible =
                initialContactTextBox.Visible =
                initialContactTextBox.Visible = true;
    }

    #endregion
}
