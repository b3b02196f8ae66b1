/*
 * Carries a patient event kind and an optional Referent, both fixed once the object is built.
 */
using Ralralin.DB;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ralralin.UserControls
{
    //
    // Work with Patient
    //
    public class PatientEventArgs : EventArgs
    {
        #region Public fields and properties

        public Referent Referent { get; private set; }
        public PatientEventKind PatientEvent { get; private set; }

        #endregion Public fields and properties

        #region Ctor

        /// <summary>
        /// Referent is null when the caller omits it.
        /// </summary>
        public PatientEventArgs(PatientEventKind patientEvent, Referent referent = null)
        {
            Referent = referent;
            PatientEvent = patientEvent;
        }

        #endregion Ctor
    }
}
