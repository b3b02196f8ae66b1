/*
 * Event data naming the contact phase a detector signal was chosen for and that signal's name.
 */
using Ralralin.DocClasses.Gait;
using System;

namespace Ralralin.UserControls;

public class PSTsContactVarDetectorChangedEventArg : EventArgs
{
    private PSTsContactPhases contactPhase;

    /// <summary>
    /// This field is null or the validated text box content.
    /// </summary>
    public string ContactDetectorVarName;

    public PSTsContactPhases ContactPhase
    {
        get => contactPhase;
        set => contactPhase = value;
    }

    public PSTsContactVarDetectorChangedEventArg(PSTsContactPhases contactPhase, string contactDetectorVarName)
    {
        ContactPhase = contactPhase;
        ContactDetectorVarName = contactDetectorVarName;
    }
}
